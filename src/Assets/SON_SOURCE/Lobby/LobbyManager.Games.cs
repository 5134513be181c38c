public partial class LobbyManager
{
    /// <summary>
    /// 各游戏: 进房后打开的房间页 (AddGameRootPage), 游戏消息转成的消息体 (WsNetMgr.RegisterGameMessageParser)
    /// </summary>
    private void RegisterGames()
    {
        // Joker Poker (30)
        AddGameRootPage("30", MLPanelMgr.Game30);
        // Each id gets the page opened after entering one of its rooms and a parser that turns its
        // game messages into objects; ids 12, 13 and 40 below register a page only.
        WsNetMgr.RegisterGameMessageParser("30", GameBaseEvent.Parse);
        // Roulette (7)
        AddGameRootPage("7", MLPanelMgr.Game7Root);
        WsNetMgr.RegisterGameMessageParser("7", Game7.NotifyGameMessage.Parse);
        RegisterRouletteCmd();
        // Texas (4)
        RegisterTexas();
        // Big Two (14)
        AddGameRootPage(UIGame14Root.GameId, MLPanelMgr.Game14Root);
        WsNetMgr.RegisterGameMessageParser(UIGame14Root.GameId, UIGame14Root.ParseGameMessage);
        // number games: 12, Sicbo (13), Lottery (40)
        AddGameRootPage("12", MLPanelMgr.Game12);
        AddGameRootPage("13", MLPanelMgr.Game13);
        AddGameRootPage("40", MLPanelMgr.Game40);
        // 多米诺: VIP 房间是 3D 牌桌, 其它档次是 2D 牌桌
        AddGameRootPage(DominoGameId, MLPanelMgr.Game5);
        // This overload adds the room type to the key for the same id, next to the id-only page
        // from the line above.
        AddGameRootPage(DominoGameId, (int)RoomType.enRoomType_VIP, MLPanelMgr.PointGame);
        WsNetMgr.RegisterGameMessageParser(DominoGameId, ParseDominoMessage);
        AddGameRootPage(SevenPokerGameId, MLPanelMgr.Game6Root);
        WsNetMgr.RegisterGameMessageParser(SevenPokerGameId, Game6.Game6Message.Parse);
        // Seven Poker and Gaple add their lobby response listeners in these methods; Gaple also
        // registers its page and parser there.
        RegisterSevenPokerCmd();
        RegisterGapleCmd();
        RegisterSlotHall();
        RegisterFiveDragons();
        RegisterSlotGames();
    }
}
