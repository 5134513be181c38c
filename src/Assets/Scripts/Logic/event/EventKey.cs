/// <summary>
/// 全局事件号
/// </summary>
public static class EventKey
{
    /// <summary>帐号信息 (名字, 头像, 金币) 变化</summary>
    public const int USERINFO_CHANGE = 3;

    /// <summary>切换语言</summary>
    public const int LANGUAGE_CHANGE = 5;

    /// <summary>游戏消息 (GameEventData)</summary>
    public const int GAME_MESSAGE = 9;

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
    // slot hall
    /// <summary>老虎机游戏列表 (SC_CMD_QUERY_SOLT_GAMELIST_body)</summary>
    public const int SLOT_GAME_LIST = 35;
}
