using System;

namespace JokerPokerProto
{
    /// <summary>
    /// 换牌结果 (子命令 2): 五张牌, 牌型 (0 没中), 赢的钱, 算上赢钱后的钱, Gamble 可用的按钮 (GambleStatus)
    /// </summary>
    [Serializable]
    public class SC_SUBS_HOLD_CARD
    {
        public int logicSeq;
        public int[] cardList;
        public int cardType;
        public long winCoin;
        public long allJetton;
        public int[] gambleButton;
    }
}
