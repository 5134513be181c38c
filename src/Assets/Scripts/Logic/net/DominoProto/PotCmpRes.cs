/*
 * Holds a GameWinNoticeType and the CmpPlayer entries compared for one pot.
 */
using System;

namespace DominoProto
{
    /// <summary>
    /// 一个彩池的比牌
    /// </summary>
    [Serializable]
    public class PotCmpRes
    {
        public GameWinNoticeType winNoticeType;
        public CmpPlayer[] CmpPlayerList;
    }
}
