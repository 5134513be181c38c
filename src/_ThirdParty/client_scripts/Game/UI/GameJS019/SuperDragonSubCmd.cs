/*
 * Sub-command numbers for this game's messages; the values have gaps, so consecutive numbering
 * cannot be assumed.
 */
namespace Game19
{
    /// <summary>
    /// 超级龙的游戏消息子命令 (代码里没有数值, 在这里选定)
    /// </summary>
    internal enum SuperDragonSubCmd
    {
        SUBS_GAME_START = 1,
        SUBS_LEAVE = 8,
        SUBS_BROAD_CHANGE_BET = 10,
        SUBS_SET_AUTO_TIMES = 15,
        SUBS_REFRESH_BALANCE = 18,
        SUBS_HOLD_REEL = 20,
    }
}
