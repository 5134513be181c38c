using System;

namespace Big2Proto
{
    /// <summary>
    /// 一个座位的状态: 是否在这局里, 是否已出过 (出的牌, 没有牌为过), 剩几张
    /// </summary>
    [Serializable]
    public class ChairStatus
    {
        public bool isPlaying;
        public int playerAction;
        /// <summary>
        /// No cards here means the seat passed.
        /// </summary>
        public int[] playCardList;
        public int cardCount;
    }
}
