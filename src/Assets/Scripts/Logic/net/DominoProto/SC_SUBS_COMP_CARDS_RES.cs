/*
 * Carries logicSeq, one PotCmpRes per pot in GameResult, and CmpPlayer entries in AllPlayerCmpRes.
 */
using System;

namespace DominoProto
{
    /// <summary>
    /// 比牌结果 (子命令 5)
    /// </summary>
    [Serializable]
    public class SC_SUBS_COMP_CARDS_RES
    {
        public int logicSeq;
        public PotCmpRes[] GameResult;
        public CmpPlayer[] AllPlayerCmpRes;
    }
}
