using System;

namespace Big2Proto
{
    /// <summary>
    /// 轮到某座位出牌: 倒计时 (毫秒), 要压的上家牌 (牌型与牌, 没有时为自由出), 必须带的牌 (首轮)
    /// </summary>
    [Serializable]
    public class SC_SUBS_TURN
    {
        public int chair;
        /// <summary>
        /// total and remain are milliseconds; empty lastCards means a free lead.
        /// </summary>
        public int total;
        public int remain;
        public int lastType;
        public int[] lastCards;
        public int mustCard;
    }
}
