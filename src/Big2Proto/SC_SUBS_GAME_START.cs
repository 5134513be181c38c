using System;

namespace Big2Proto
{
    /// <summary>
    /// 开局发牌: 自己的 13 张
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        /// <summary>
        /// Only this client's own cards; other seats are known by count.
        /// </summary>
        public int[] cards;
    }
}
