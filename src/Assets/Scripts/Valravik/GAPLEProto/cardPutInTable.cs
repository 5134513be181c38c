using System;

namespace GAPLEProto
{
    /// <summary>
    /// 桌上的一张牌: 牌值, 连接方式, 出牌的座位
    /// </summary>
    [Serializable]
    public class cardPutInTable
    {
        public int card;
        public CardConnectType connectType;
        public int chairId;
    }
}
