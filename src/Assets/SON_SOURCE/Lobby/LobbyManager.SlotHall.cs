/*
 * Serves the slot hall. It queries the slot game list and forwards the reply body as a
 * SLOT_GAME_LIST event. It also opens the hall page and asks that page to restore its last game.
 * When the player returns to the lobby, the current game function decides whether the hall
 * reopens. Leaving a game page clears the same room ids that room enter sets.
 */
using UnityEngine;

public partial class LobbyManager
{
    private void RegisterSlotHall()
    {
        // Maps the slot game list reply to RspSlotGameList.
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_QUERY_SOLT_GAMELIST, RspSlotGameList);
    }

    /// <summary>
    /// 老虎机大厅的游戏列表 (人数, 奖池); 大厅开着时定时查询
    /// </summary>
    public void QuerySlotGameList()
    {
        ClientProto.CS_CMD_QUERY_SOLT_GAMELIST req = new ClientProto.CS_CMD_QUERY_SOLT_GAMELIST();
        req.cmd = (int)ProtoIndexes.CMD_QUERY_SOLT_GAMELIST;
        WsNetMgr.Send(JsonUtility.ToJson(req));
    }

    private void RspSlotGameList(ShadowInfo info)
    {
        ClientProto.SC_CMD_QUERY_SOLT_GAMELIST res = info.Parse<ClientProto.SC_CMD_QUERY_SOLT_GAMELIST>();
        // A reply with a null body produces no event.
        if (res.body != null)
        {
            GlobalEventNotify.GetInstance().Notify(EventKey.SLOT_GAME_LIST, res.body);
        }
    }

    /// <summary>
    /// 打开老虎机大厅: 从它的游戏回来时大厅按当前功能重开那个游戏
    /// </summary>
    public void OpenSlotHall()
    {
        GameObject page = MLPanelMgr.Show(MLPanelMgr.SlotMachine, false);
        // If Show returns null, RestoreLastGame is skipped.
        if (page != null)
        {
            page.GetComponent<UIRoomSlotMachine>().RestoreLastGame();
        }
    }

    /// <summary>
    /// 回到大厅时: 当前功能是老虎机大厅或它的游戏就回到老虎机大厅
    /// </summary>
    public void ReturnToSlotHall()
    {
        // For example, enFunc_BirdParty reopens the hall, while any function not listed here does
        // nothing.
        switch (GameManager.GetInstance().GetCurFunc())
        {
            case GameFunc.enFunc_SlotMachine:
            case GameFunc.enFunc_FiveDragon:
            case GameFunc.enFunc_FiveDragonNew:
            case GameFunc.enFunc_CashCove:
            case GameFunc.enFunc_SuperDragon:
            case GameFunc.enFunc_SDDeluxe:
            case GameFunc.enFunc_BirdParty:
            case GameFunc.enFunc_NostrumGems:
                OpenSlotHall();
                break;
        }
    }

    /// <summary>
    /// 老虎机大厅关了游戏页回到游戏列表: 不在任何游戏里了
    /// </summary>
    public void LeaveGamePage()
    {
        // Does the same as ClearCurrentRoom. GameName becomes null.
        mCurGameId = null;
        mCurRoomId = null;
    }

    /// <summary>
    /// 被请出或离开房间回到大厅后, 显示服务器给的原因
    /// </summary>
    public void ShowLeaveRoomReason(string reason)
    {
        // A null or empty reason shows nothing.
        if (!string.IsNullOrEmpty(reason))
        {
            GameManager.ShowMessage(reason, GameManager.MessageType.enType_Tip);
        }
    }
}
