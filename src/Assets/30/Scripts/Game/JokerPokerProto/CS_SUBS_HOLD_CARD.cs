using System;

namespace JokerPokerProto
{
    /// <summary>
    /// 换牌 (子命令 2): 留下的牌的位置 (0-4)
    /// </summary>
    [Serializable]
    public class CS_SUBS_HOLD_CARD
    {
        public int[] holdCardIndexList;
    }
}
