using System;

namespace JokerPokerProto
{
    /// <summary>
    /// Gamble 开始 (子命令 12): 押的钱, 开过的牌
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAMBLE_SELECT_START
    {
        public int logicSeq;
        public long GambleAmount;
        public int[] cardHistory;
    }
}
