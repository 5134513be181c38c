public partial class LobbyManager
{
    /// <summary>
    /// 各游戏: 进房后打开的房间页 (AddGameRootPage), 游戏消息转成的消息体 (WsNetMgr.RegisterGameMessageParser)
    /// </summary>
    private void RegisterGames()
    {
        RegisterSlotHall();
        RegisterFiveDragons();
    }
}
