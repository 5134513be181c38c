public partial class LobbyManager
{
    /// <summary>
    /// 各游戏: 进房后打开的房间页 (AddGameRootPage), 游戏消息转成的消息体 (WsNetMgr.RegisterGameMessageParser)
    /// </summary>
    private void RegisterGames()
    {
        AddGameRootPage(SevenPokerGameId, MLPanelMgr.Game6Root);
        WsNetMgr.RegisterGameMessageParser(SevenPokerGameId, Game6.Game6Message.Parse);
        RegisterSevenPokerCmd();
    }
}
