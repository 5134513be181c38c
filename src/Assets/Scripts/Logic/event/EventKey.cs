/// <summary>
/// 全局事件号
/// </summary>
public static class EventKey
{
    /// <summary>帐号信息 (名字, 头像, 金币) 变化</summary>
    public const int USERINFO_CHANGE = 3;

    /// <summary>切换语言</summary>
    public const int LANGUAGE_CHANGE = 5;

    /// <summary>房间成员变化: 有人坐下 (SC_CMD_ROOM_SITDOWN_body), 房间按 LobbyManager.GetRoomEnterBody() 刷新座位</summary>
    public const int ROOM_DATA_CHANGE = 6;

    /// <summary>游戏消息 (GameEventData)</summary>
    public const int GAME_MESSAGE = 9;

    /// <summary>房间里的聊天 (SC_CMD_CHAT)</summary>
    public const int CHAT = 10;

    /// <summary>彩金池的金额 (long)</summary>
    public const int JACKPOT_POOL = 12;

    /// <summary>已开着的房间又收到进房应答 (断线重连, 回到房间): 房间按 LobbyManager.GetRoomEnterBody() 刷新</summary>
    public const int ROOM_ENTER = 14;

    /// <summary>彩金中奖名单 (GCRspQueryJackpotWinList)</summary>
    public const int JACKPOT_WINLIST = 15;

    /// <summary>自己的金币变化</summary>
    public const int COIN_CHANGE = 18;

    /// <summary>快速入座的选项</summary>
    public const int QUICKSEAT_INFO = 19;
    // bank
    /// <summary>银行查询结果 (QueryGroupResult)</summary>
    public const int BANK_QUERY = 20;

    /// <summary>绑卡, 存款, 取款结果 (InsertGroupResult)</summary>
    public const int BANK_INSERT = 21;

    /// <summary>银行规则 (BankRuleResult)</summary>
    public const int BANK_RULE = 28;

    /// <summary>存取记录明细 (SC_CMD_QUERY_BANK_RECORD_DETAIL)</summary>
    public const int BANK_RECORD_DETAIL = 29;
    // roulette (game 7)
    /// <summary>轮盘的桌子列表 (Game7.NotifyGameMessage, 子命令 100)</summary>
    public const int ROULETTE_LIST_INFO = 30;

    /// <summary>离开数字游戏大厅的结果 (SC_SUBS_LEAVE_NUMBERGAME_LOBBY)</summary>
    public const int LEAVE_NUMBERGAME = 31;
    // seven poker (game 6)
    /// <summary>七张扑克的机台列表 (cs_update_lobby)</summary>
    public const int EVENT_BROADCAST_CS_SUBS_ROOM_LIST_POKER7 = 60;

    /// <summary>七张扑克机台列表的大厅公告 (string)</summary>
    public const int EVENT_BROADCAST_SC_SUBS_QUERYONEROOMID = 61;

    /// <summary>房间列表页收到了列表</summary>
    public const int EVENT_LOBBY_REQUEST = 62;

    /// <summary>七张扑克机台的历史 (Poker7Proto.QueryHistoryArg)</summary>
    public const int QUERY_GAME_HISTORY = 63;
    // Gaple (42)
    /// <summary>加扎普的桌子列表 (GAPLEProto.SubsQueryRoomListData)</summary>
    public const int GAPLE_ROOMLIST = 4201;

    /// <summary>桌子列表的提示语 (ClientProto.SC_CMD_LOBBY_WORD_GAME_body)</summary>
    public const int GAPLE_WORD = 4202;

    /// <summary>加扎普的桌子列表已刷新</summary>
    public const int GAPLE_GROUP_SEND = 4203;
    // slot hall
    /// <summary>老虎机游戏列表 (SC_CMD_QUERY_SOLT_GAMELIST_body)</summary>
    public const int SLOT_GAME_LIST = 35;
}
