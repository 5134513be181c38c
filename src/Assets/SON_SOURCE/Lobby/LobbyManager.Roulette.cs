/*
 * Registers roulette (game 7) lobby listeners: the room list arrives as a game message parsed with
 * the roulette parser and is broadcast as ROULETTE_LIST_INFO, and leaving the number-game lobby is
 * broadcast as LEAVE_NUMBERGAME. It also holds the cached game messages, which
 * GetCacheGameMessages returns as the live list rather than a copy, and the reason for going back
 * to the lobby, which starts empty.
 */
using System.Collections.Generic;

public partial class LobbyManager
{
    // 轮盘的游戏号
    private const string RouletteGameId = "7";

    private List<object> mCacheGameMessages = new List<object>();
    private string mStartBackRef = string.Empty;

    /// <summary>
    /// 服务器给的平衡提示: 进入轮盘大厅时显示
    /// </summary>
    public string BalancedMsg;

    private void RegisterRouletteCmd()
    {
        WsNetMgr.RegisterLogicTypeResponseListener(RouletteGameId, SUBS_QUERY_ROOMLIST, RspRouletteRoomList);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_LEAVE_NUMBERGAME_LOBBY, RspLeaveNumberGameLobby);
    }

    private void RspRouletteRoomList(ShadowInfo info)
    {
        ClientProto.SC_CMD_GAME_MESSAGE msg = info.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
        // The subcommand is passed along, so Parse picks the body type by it.
        GlobalEventNotify.GetInstance().Notify(EventKey.ROULETTE_LIST_INFO, Game7.NotifyGameMessage.Parse(msg.subcmd, msg.body.privatedata));
    }

    private void RspLeaveNumberGameLobby(ShadowInfo info)
    {
        GlobalEventNotify.GetInstance().Notify(EventKey.LEAVE_NUMBERGAME, info.Parse<ClientProto.SC_SUBS_LEAVE_NUMBERGAME_LOBBY>());
    }

    /// <summary>
    /// 房间开好前收到的游戏消息 (房间按进房应答刷新, 打开时清掉)
    /// </summary>
    public List<object> GetCacheGameMessages()
    {
        return mCacheGameMessages;
    }

    /// <summary>
    /// 从房间回到大厅的原因
    /// </summary>
    public void SetStartBackRef(string reason)
    {
        mStartBackRef = reason;
    }

    public string GetStartBackRef()
    {
        return mStartBackRef;
    }
}
