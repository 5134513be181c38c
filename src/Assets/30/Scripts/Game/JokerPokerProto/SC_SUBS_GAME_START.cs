using System;

namespace JokerPokerProto
{
    /// <summary>
    /// 发牌 (子命令 1): 五张牌 (花色 * 16 + 点数, 66 为王), 扣注后的钱
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public int[] cardList;
        public long allJetton;
    }
}
