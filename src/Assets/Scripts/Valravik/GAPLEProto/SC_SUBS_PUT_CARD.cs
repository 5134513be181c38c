using System;

namespace GAPLEProto
{
    /// <summary>
    /// 一个座位出了牌: 放的那一边, 这张牌, 出牌后的牌桌 (第一张, 左边, 右边), 这个座位剩余的牌数
    /// </summary>
    [Serializable]
    public class SC_SUBS_PUT_CARD
    {
        public int logicSeq;
        public int chair;
        public int side;
        public cardPutInTable put;
        public cardPutInTable firstCard;
        public cardPutInTable[] leftCards = new cardPutInTable[0];
        public cardPutInTable[] rightCards = new cardPutInTable[0];
        public int cardCount;
    }
}
