using System;

namespace Big2Proto
{
    /// <summary>
    /// 出牌 (没有牌为过)
    /// </summary>
    [Serializable]
    public class CS_SUBS_PLAY_CARD
    {
        /// <summary>
        /// No cards means pass; the field name is the wire name.
        /// </summary>
        public int[] cards;
    }
}
