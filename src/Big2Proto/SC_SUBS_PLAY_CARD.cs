using System;

namespace Big2Proto
{
    /// <summary>
    /// 某座位出的牌 (没有牌为过) 和剩下的张数
    /// </summary>
    [Serializable]
    public class SC_SUBS_PLAY_CARD
    {
        public int chair;
        public int[] cards;
        /// <summary>
        /// cardCount is what the seat holds after this play.
        /// </summary>
        public int cardCount;
    }
}
