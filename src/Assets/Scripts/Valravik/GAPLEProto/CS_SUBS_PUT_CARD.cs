using System;

namespace GAPLEProto
{
    /// <summary>
    /// 出牌: 放在牌链的哪一边 (UIGame42CardTable.PutSide 的值) 和这张牌
    /// </summary>
    [Serializable]
    public class CS_SUBS_PUT_CARD
    {
        public int side;
        public cardPutInTable put;
    }
}
