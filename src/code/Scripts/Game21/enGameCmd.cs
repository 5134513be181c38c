/*
 * Numbers the game's message sub-commands. Every value is set explicitly and the set has gaps, so
 * a new member needs its own number.
 */
namespace Game21
{
    /// <summary>
    /// 鸟派对的游戏消息子命令 (开始 1, 免费游戏 2, 改押注 10 是代码给的; 其余在这里选定)
    /// </summary>
    internal enum enGameCmd
    {
        SUBS_GAME_START = 1,
        SUBS_GAME_SMALLGAME_START = 2,
        SUBS_LEAVE = 8,
        SUBS_IS_ONLINE = 9,
        SUBS_BROAD_CHANGE_BET = 10,
        SUBS_SET_AUTO_TIMES = 15,
        SUBS_GM_MESSAGE = 16,
        SUBS_QUERY_ROOM_HISTROY_DETAIL = 17,
        SUBS_REFRESH_BALANCE = 18,
        SUBS_STOP_SHOWRESULT = 19,
    }
}
