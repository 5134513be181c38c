/*
 * Keeps the per-session room state that the LobbyManager parts share: the logic sequence, the
 * current game and room ids, and the back-lobby reason. Init resets the sequence and registers the
 * reply handlers. SendRoomEnter starts the enter flow that RspRoomEnter completes. The back-lobby
 * reply clears the ids, switches to "CStateHome", and for one game function reopens its room list.
 */
using UnityEngine;

public partial class LobbyManager
{
    /// <summary>
    /// -1 means no sequence has been received yet. Init resets it, and UpdateLogicSeq overwrites it
    /// with no comparison.
    /// </summary>
    private int mLogicSeq = -1;

    // 当前所在房间 (大厅中为空)
    private string mCurGameId;
    /// <summary>
    /// Set alongside mCurGameId by RspRoomEnter and cleared alongside it everywhere.
    /// </summary>
    private string mCurRoomId;

    // 离开房间回大厅的原因, 大厅显示一次
    private string mBackLobbyReason = string.Empty;

    /// <summary>
    /// The sequence is reset before any handlers are registered.
    /// </summary>
    public void Init()
    {
        mLogicSeq = -1;
        RegisterProfileCmd();
        RegisterLobbyCmd();
        RegisterBankCmd();
        RegisterChatCmd();
        RegisterGames();
    }

    public void UpdateLogicSeq(int logicSeq)
    {
        mLogicSeq = logicSeq;
    }

    public int GetLogicSeq()
    {
        return mLogicSeq;
    }

    /// <summary>
    /// 热重启时所在的房间游戏号, 不在房间时为 null
    /// </summary>
    public string IsHotRestart()
    {
        // Returns the same field as GameName. A non-null value means the client still counts
        // itself as inside a room.
        return mCurGameId;
    }

    public string GetCurrentLobby()
    {
        return mCurGameId;
    }

    /// <summary>
    /// 回到大厅: 不在房间里了
    /// </summary>
    public void ClearCurrentRoom()
    {
        mCurGameId = null;
        mCurRoomId = null;
    }

    /// <summary>
    /// The reason stays until it is overwritten, since GetBackLobbyReason does not reset it.
    /// </summary>
    public void SetBackLobbyReason(string reason)
    {
        mBackLobbyReason = reason;
    }

    public string GetBackLobbyReason()
    {
        return mBackLobbyReason;
    }

    /// <summary>
    /// 进入房间请求
    /// </summary>
    public void SendRoomEnter(string gameId, string roomId, long takeInJetton)
    {
        // RspRoomEnter handles the reply. takeInJetton is sent as given.
        ClientProto.CS_CMD_ROOM_ENTER req = new ClientProto.CS_CMD_ROOM_ENTER();
        req.cmd = (int)ProtoIndexes.CMD_ROOM_ENTER;
        req.body = new ClientProto.CS_CMD_ROOM_ENTER_body();
        req.body.gameid = gameId;
        req.body.roomid = roomId;
        req.body.takeInJetton = takeInJetton;
        WsNetMgr.Send(JsonUtility.ToJson(req));
    }

    /// <summary>
    /// 广告页: url 为空时关闭
    /// </summary>
    public void ShowAdPage(string url)
    {
        // A null or empty url closes the ads panel instead of opening it.
        if (string.IsNullOrEmpty(url))
        {
            MLPanelMgr.Close(MLPanelMgr.UrlAds);
            return;
        }
        GameObject go = MLPanelMgr.Show(MLPanelMgr.UrlAds, false);
        // If Show returns null, the url is ignored.
        if (go != null)
        {
            go.GetComponent<UIUrlAds>().MShowURLAds(url);
        }
    }

    /// <summary>
    /// 离开房间 (cmd 32) 的应答: 回大厅; 有机台/桌子列表的游戏再打开它的列表
    /// </summary>
    private void RspRoomBackLobby(ShadowInfo info)
    {
        ClientProto.SC_CMD_RESULT res = info.Parse<ClientProto.SC_CMD_RESULT>();
        // On failure the Loading panel is closed and the server's message is shown as a tip. The
        // room ids are left as they were.
        if (!res.body.result)
        {
            MLPanelMgr.Close(MLPanelMgr.Loading);
            GameManager.ShowMessage(res.body.errmsg, GameManager.MessageType.enType_Tip);
            return;
        }
        mCurGameId = null;
        mCurRoomId = null;
        MainRoot.ChangeCtrl("CStateHome", false);
        // Only the 5Joker function reopens a list page (RoomFive). Every other function just lands
        // on home.
        if (GameManager.GetInstance().GetCurFunc() == GameFunc.enFunc_5Joker)
        {
            MLPanelMgr.Show(MLPanelMgr.RoomFive, false);
        }
    }
}
