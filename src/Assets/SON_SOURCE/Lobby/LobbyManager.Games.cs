public partial class LobbyManager
{
    /// <summary>
    /// 各游戏: 进房后打开的房间页 (AddGameRootPage), 游戏消息转成的消息体 (WsNetMgr.RegisterGameMessageParser)
    /// </summary>
    private void RegisterGames()
    {
        // 多米诺: VIP 房间是 3D 牌桌, 其它档次是 2D 牌桌
        AddGameRootPage(DominoGameId, MLPanelMgr.Game5);
        AddGameRootPage(DominoGameId, (int)RoomType.enRoomType_VIP, MLPanelMgr.PointGame);
        WsNetMgr.RegisterGameMessageParser(DominoGameId, ParseDominoMessage);
    }
}
