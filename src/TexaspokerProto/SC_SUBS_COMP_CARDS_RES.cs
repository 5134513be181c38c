using System;

namespace TexaspokerProto
{
    /// <summary>
    /// 子命令 5: 比牌结果, 每个底池的赢家和所有人的牌
    /// </summary>
    [Serializable]
    public class SC_SUBS_COMP_CARDS_RES
    {
        public int logicSeq;
        /// <summary>
        /// There is one entry per pot. AllPlayerCmpRes carries every player's cards and totals
        /// separately.
        /// </summary>
        public PotCmpRes[] GameResult;
        public CmpPlayer[] AllPlayerCmpRes;
    }

    /// <summary>
    /// 一个底池的结果: winNoticeType 0 为别人都弃牌, 其它为比牌
    /// </summary>
    [Serializable]
    public class PotCmpRes
    {
        /// <summary>
        /// When this is 0, everyone else folded, so the pot is won without comparing hands.
        /// </summary>
        public int winNoticeType;
        public CmpPlayer[] CmpPlayerList;
    }

    /// <summary>
    /// 一个玩家的比牌: 手牌, 组成牌型的牌, 牌型 (1 高牌 ... 10 皇家同花顺), 赢的, 台费, 结算后的筹码
    /// </summary>
    [Serializable]
    public class CmpPlayer
    {
        public int CharId;
        public string playerid;
        public string nickName;
        public int[] holeCards;
        public int[] cardList;
        public int cardType;
        public long winJetton;
        public long feeJetton;
        public long totalJetton;
        public long allPacketJetton;
        public bool directOver;
    }
}
