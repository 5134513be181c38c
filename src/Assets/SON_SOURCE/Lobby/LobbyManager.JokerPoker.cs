public partial class LobbyManager
{
    /// <summary>
    /// 离开房间 (cmd 32) 的应答: 回大厅; 从 Joker Poker 回来时打开它的机台列表
    /// </summary>
    private void RspRoomBackLobby(ShadowInfo info)
    {
        ClientProto.SC_CMD_RESULT res = info.Parse<ClientProto.SC_CMD_RESULT>();
        if (!res.body.result)
        {
            MLPanelMgr.Close(MLPanelMgr.Loading);
            GameManager.ShowMessage(res.body.errmsg, GameManager.en.enType_Tip);
            return;
        }
        mCurGameId = null;
        mCurRoomId = null;
        MainRoot.ChangeCtrl("CStateHome", false);
        if (GameManager.GetInstance().GetCurFunc() == GameFunc.enFunc_5Joker)
        {
            MLPanelMgr.Show(MLPanelMgr.RoomFive, false);
        }
    }
}
