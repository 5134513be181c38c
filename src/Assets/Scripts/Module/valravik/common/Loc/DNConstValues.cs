/*
 * Numeric text ids for rows of the Language_gaple table. Each value must equal the row's mID,
 * since the number itself is the lookup key. Values 7 to 10 are game-14 move-history texts kept in
 * the same table.
 */
namespace Valravik
{
    /// <summary>
    /// 加扎普的常量
    /// </summary>
    public static class DNConstValues
    {
        /// <summary>
        /// Language_gaple 表的文本编号 (mID)
        /// </summary>
        public enum LangKey
        {
            KEY_VALRAVIK_MOVEHISTORY_SITDOWN = 1,
            KEY_VALRAVIK_MOVEHISTORY_GAME_START = 2,
            KEY_VALRAVIK_MOVEHISTORY_STANDUP = 3,
            KEY_VALRAVIK_MOVEHISTORY_PLAY = 4,
            KEY_VALRAVIK_MOVEHISTORY_PASS = 5,
            KEY_VALRAVIK_MOVEHISTORY_WIN = 6,
            KEY_GAME14_MOVEHISTORY_STANDUPNEW = 7,
            KEY_GAME14_MOVEHISTORY_SITDOWNNEW = 8,
            KEY_GAME14_MOVEHISTORY_GAME_STARTNEW = 9,
            KEY_GAME14_MOVEHISTORY_WINNEW = 10,
        }
    }
}
