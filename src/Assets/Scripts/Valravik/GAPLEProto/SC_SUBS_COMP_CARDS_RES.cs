using System;

namespace GAPLEProto
{
    /// <summary>
    /// 比牌结果: 赢家座位, 输赢的筹码, 赢的倍数 (1 起), 结果页停留的毫秒
    /// </summary>
    [Serializable]
    public class SC_SUBS_COMP_CARDS_RES
    {
        public int logicSeq;
        public int winChair;
        public long winJetton;
        public long loseJetton;
        public int winMultiple;
        public int stepNeedTime;
        public CmpPlayer[] AllPlayerCmpRes;
    }
}
