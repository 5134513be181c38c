public partial class LobbyManager
{
    /// <summary>
    /// 五龙 (17) 和新版五龙 (1017, 服务器上也是游戏 17): 游戏消息的解析, 老虎机大厅按游戏号打开的页面;
    /// 进房后打开的页面由要进房的那一页登记 (UIGame17Root / UIGame17NewRoot)
    /// </summary>
    private void RegisterFiveDragons()
    {
        // Game 17's room page and message parser are registered under
        // UIRoomSlotMachine.GameDragonId.
        AddGameRootPage(UIRoomSlotMachine.GameDragonId, MLPanelMgr.Game17);
        WsNetMgr.RegisterGameMessageParser(UIRoomSlotMachine.GameDragonId, Evrolia.Dragons5Message.Parse);
        // The new version is registered under FiveDragonNew's number for three page kinds: room,
        // rule and extra, the extra being dragon selection.
        MLPanelMgr.AddGamePage((int)GameType.FiveDragonNew, MLPanelMgr.PageKind.RoomPage, MLPanelMgr.Game17New);
        MLPanelMgr.AddGamePage((int)GameType.FiveDragonNew, MLPanelMgr.PageKind.RulePage, MLPanelMgr.Game17NewRule);
        MLPanelMgr.AddGamePage((int)GameType.FiveDragonNew, MLPanelMgr.PageKind.ExtraPage, MLPanelMgr.Game17NewSelectDragon);
    }
}
