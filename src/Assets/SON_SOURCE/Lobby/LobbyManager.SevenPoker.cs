/*
 * Registers Seven Poker (game 6) lobby listeners; its page and parser are registered in
 * RegisterGames. The room list arrives as a game message whose JSON body is wrapped in
 * cs_update_lobby and broadcast. The lobby word is broadcast as a plain string, and the game
 * history reply is parsed and broadcast as QUERY_GAME_HISTORY.
 */
using UnityEngine;

public partial class LobbyManager
{
    // 七张扑克 (Seven Poker) 的游戏号
    private const string SevenPokerGameId = "6";

    /// <summary>
    /// 七张扑克: 机台列表 (游戏消息子命令 100), 大厅公告 (cmd 93), 机台历史
    /// </summary>
    private void RegisterSevenPokerCmd()
    {
        WsNetMgr.RegisterLogicTypeResponseListener(SevenPokerGameId, SUBS_QUERY_ROOMLIST, RspSevenPokerRoomList);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_LOBBY_WORD_7POKER, RspSevenPokerLobbyWord);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_QUERY_GAMEHISTORY_POKER7, RspSevenPokerGameHistory);
    }

    private void RspSevenPokerRoomList(ShadowInfo info)
    {
        ClientProto.SC_CMD_GAME_MESSAGE msg = info.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
        cs_update_lobby data = new cs_update_lobby();
        data.po = JsonUtility.FromJson<Poker7Proto.SC_SUBS_QUERY_ROOMLIST>(msg.body.privatedata);
        GlobalEventNotify.GetInstance().Notify(EventKey.EVENT_BROADCAST_CS_SUBS_ROOM_LIST_POKER7, data);
    }

    private void RspSevenPokerLobbyWord(ShadowInfo info)
    {
        ClientProto.SC_CMD_LOBBY_WORD_GAME res = info.Parse<ClientProto.SC_CMD_LOBBY_WORD_GAME>();
        // A reply without a body raises no event.
        if (res.body != null)
        {
            // Only the word string goes out, under the EVENT_BROADCAST_SC_SUBS_QUERYONEROOMID key.
            GlobalEventNotify.GetInstance().Notify(EventKey.EVENT_BROADCAST_SC_SUBS_QUERYONEROOMID, res.body.word);
        }
    }

    private void RspSevenPokerGameHistory(ShadowInfo info)
    {
        GlobalEventNotify.GetInstance().Notify(EventKey.QUERY_GAME_HISTORY, info.Parse<Poker7Proto.QueryHistoryArg>());
    }
}
