/*
 * Bet turn notice: logicSeq, the seat iCharId, left and total time ints, check and bet visibility
 * flags, and long call and all-in values.
 */
using System;

namespace DominoProto
{
    /// <summary>
    /// 轮到某座位下注
    /// </summary>
    [Serializable]
    public class SC_SUBS_NOTICE_BET
    {
        public int logicSeq;
        public int iCharId;
        public int leftTime;
        public int totalTime;
        public bool bShowCheck;
        public bool bShowBet;
        public long callValue;
        public long iAllInVal;
    }
}
