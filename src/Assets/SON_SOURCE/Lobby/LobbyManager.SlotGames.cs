public partial class LobbyManager
{
    /// <summary>
    /// 老虎机大厅的超级龙 (19), 鸟派对 (21), Nostrum Gems (25): 大厅按游戏号打开的页面, 进房后打开的页面, 游戏消息的解析
    /// </summary>
    private void RegisterSlotGames()
    {
        // Super Dragon is registered by numeric game type for the room and rule pages, and by
        // string id for the root page and parser.
        MLPanelMgr.AddGamePage((int)GameType.SuperDragon, MLPanelMgr.PageKind.RoomPage, MLPanelMgr.Game19);
        MLPanelMgr.AddGamePage((int)GameType.SuperDragon, MLPanelMgr.PageKind.RulePage, MLPanelMgr.Game19Rule);
        AddGameRootPage(UIRoomSlotMachine.GameSuperDragonId, MLPanelMgr.Game19);
        WsNetMgr.RegisterGameMessageParser(UIRoomSlotMachine.GameSuperDragonId, Game19.SuperDragonMsg.Parse);

        MLPanelMgr.AddGamePage((int)GameType.BirdsParty, MLPanelMgr.PageKind.RoomPage, MLPanelMgr.Game21);
        AddGameRootPage(((int)GameType.BirdsParty).ToString(), MLPanelMgr.Game21);
        WsNetMgr.RegisterGameMessageParser(((int)GameType.BirdsParty).ToString(), Game21.GameProtoMessage.Parse);

        // Nostrum Gems gets no message parser here, and its room page (Room25) differs from its
        // root page (Game25).
        MLPanelMgr.AddGamePage((int)GameType.NostrumGems, MLPanelMgr.PageKind.RoomPage, MLPanelMgr.Room25);
        AddGameRootPage(UIRoomSlotMachine.GameNostrumGemsID, MLPanelMgr.Game25);
    }

    /// <summary>
    /// 老虎机大厅打开了一个游戏的页面: 已在这个游戏的房间里就 true (页面开始游戏). 否则大厅收起页面回到游戏列表;
    /// 刚点开的游戏再进房 (进房应答重开页面), 从这个游戏出来 (当前功能还是它, 大厅重开了它) 就停在列表.
    /// 给了 rootPage (五龙的两版同是服务器的游戏 17): 进房应答打开这一页, 从游戏出来也再进房 (五龙的刷新)
    /// </summary>
    public bool EnterSlotGameRoom(string gameId, GameFunc gameFunc, string rootPage = null)
    {
        // All three must hold: game state CStateGame, an entry reply in mRoomEnterBody, and its
        // gameid equal to gameId; a reply for another game falls through to the list.
        if (MainRoot.GetCurGameState() == "CStateGame" && mRoomEnterBody != null && mRoomEnterBody.gameid == gameId)
        {
            return true;
        }
        // With a rootPage this is always false, so a room enter is always sent.
        bool backFromGame = rootPage == null && GameManager.GetInstance().GetCurFunc() == gameFunc;
        if (UIRoomSlotMachine.GetInstance() != null)
        {
            UIRoomSlotMachine.GetInstance().ReturnToGameList();
        }
        if (rootPage != null)
        {
            AddGameRootPage(gameId, rootPage);
        }
        if (!backFromGame)
        {
            SendRoomEnter(gameId, string.Empty, 0L);
        }
        return false;
    }
}
