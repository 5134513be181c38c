/*
 * Registers the Gaple (game 42) room page, message parser and two lobby listeners, and handles
 * going to and coming back from its tables. Room-list and lobby-word replies are turned into
 * GAPLE_ROOMLIST and GAPLE_WORD global events for the UI. BackFromGapleRoom clears mCurGameId and
 * mCurRoomId, books the chips carried back and returns to the home state. When the current func is
 * still Gaple, it also reopens the table list at the same tier through ShowGapleRoomList.
 */
using UnityEngine;

public partial class LobbyManager
{
    // 加扎普 (Gaple) 的游戏号
    private const string GapleGameId = "42";

    /// <summary>
    /// 菜单里换桌 (快速入座) 时置 -1: 不指定桌子
    /// </summary>
    public int QuickJoinRoom { get; set; }

    private void RegisterGapleCmd()
    {
        AddGameRootPage(GapleGameId, MLPanelMgr.Game42Root);
        WsNetMgr.RegisterGameMessageParser(GapleGameId, Valravik.GapleGameMessage.Parse);
        // The room list arrives as a game message for this id with subcommand SUBS_QUERY_ROOMLIST,
        // not as its own command.
        WsNetMgr.RegisterLogicTypeResponseListener(GapleGameId, SUBS_QUERY_ROOMLIST, RspGapleRoomList);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_LOBBY_WORD_GAME, RspLobbyWordGame);
    }

    /// <summary>
    /// 打开加扎普的桌子列表 (roomTypeIndex: 0 为最小的档次)
    /// </summary>
    public void ShowGapleRoomList(int roomTypeIndex)
    {
        GameObject page = MLPanelMgr.Show(MLPanelMgr.GapleRoomList, false);
        if (page != null)
        {
            page.GetComponent<Valravik.UIRoomGaplePage>().ShowGapleGameUI(GapleGameId, roomTypeIndex);
        }
    }

    /// <summary>
    /// 离开了加扎普的牌桌: 带回的筹码记到帐号, 回大厅; 从菜单选了回桌子列表时再打开它
    /// </summary>
    public void BackFromGapleRoom(long jetton)
    {
        mCurGameId = null;
        mCurRoomId = null;
        // A jetton of -999999999 or less skips the coin update and leaves the account value as it
        // was.
        if (jetton > -999999999L)
        {
            LoginManager.GetInstance().SetTwoCoin(jetton);
        }
        MainRoot.ChangeCtrl("CStateHome", false);
        GameManager gameManager = GameManager.GetInstance();
        if (gameManager.GetCurFunc() == GameFunc.enFunc_Gaple)
        {
            // The func is reset before reopening, so a later return with the default func goes
            // straight home.
            gameManager.SetCurFunc(GameFunc.enFunc_Default);
            // The index counts from the smallest tier: the smallest room type gives 0, one above
            // it gives 1.
            ShowGapleRoomList(gameManager.GetCurRoomType() - (int)RoomType.enRoomType_Smallest);
        }
    }

    private void RspGapleRoomList(ShadowInfo info)
    {
        ClientProto.SC_CMD_GAME_MESSAGE msg = info.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
        GAPLEProto.SubsQueryRoomListData data = new GAPLEProto.SubsQueryRoomListData();
        // The room list sits as a JSON string in privatedata and is wrapped in
        // SubsQueryRoomListData as allRoom.
        data.allRoom = JsonUtility.FromJson<GAPLEProto.SC_SUBS_QUERY_ROOMLIST>(msg.body.privatedata);
        GlobalEventNotify.GetInstance().Notify(EventKey.GAPLE_ROOMLIST, data);
    }

    private void RspLobbyWordGame(ShadowInfo info)
    {
        GlobalEventNotify.GetInstance().Notify(EventKey.GAPLE_WORD, info.Parse<ClientProto.SC_CMD_LOBBY_WORD_GAME>().body);
    }
}
