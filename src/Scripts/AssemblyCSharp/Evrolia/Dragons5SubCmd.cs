/*
 * Sub-command numbers of five-dragon messages; Dragons5Message.Parse casts the raw int to this
 * enum and switches on it.
 */
namespace Evrolia
{
    /// <summary>
    /// 五龙的游戏消息子命令
    /// </summary>
    internal enum Dragons5SubCmd
    {
        SUBS_GAME_START = 1,
        SUBS_GAME_SMALLGAME_START = 2,
        SUBS_UPDATE_JACKPOT_POOL = 3,
        SUBS_GAME_START_JACKPOT = 4,
        SUBS_GAME_JACKPOT_TURNOVER_DRAGON = 5,
        SUBS_GAME_SMALLGAME_SELECT_DRAGON = 6,
        SUBS_LEAVE = 8,
        SUBS_BROAD_CHANGE_BET = 10,
        /// <summary>
        /// Parse has no case for this value, so a message carrying it parses to null.
        /// </summary>
        SUBS_BROAD_CHANGE_LINE = 11,
        SUBS_GAMBLE_SELECT_START = 12,
        SUBS_GAMBLE_SELECT = 13,
        SUBS_GAMBLE_SELECT_CLOSE_WINDOW = 14,
        SUBS_SET_AUTO_TIMES = 15,
        SUBS_REFRESH_BALANCE = 18,
        SUBS_QUERY_JACKPOT_POOL = 19,
    }
}
