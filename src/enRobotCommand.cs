/// <summary>
/// 多米诺 (游戏 5) 游戏消息的子命令
/// </summary>
public enum enRobotCommand
{
    /// <summary>
    /// These numbers are sent as they are, gaps included, so never renumber them.
    /// </summary>
    SEND_HAND_CARD = 1,
    NOTICE_BET = 3,
    SEND_BET = 4,
    COMP_CARDS_RES = 5,
    ADD_CHIPS = 6,
    SHOW_LAST_CARD = 16,
    BUY_JACKPOT = 17,
    QUERY_HISTORY = 18,
}
