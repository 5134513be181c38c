/*
 * Carries logicSeq, the seat iCharId and its shown cards as ints.
 */
using System;

namespace DominoProto
{
    /// <summary>
    /// 亮出的最后一张牌 (子命令 16)
    /// </summary>
    [Serializable]
    public class SC_SUBS_SHOW_LAST_CARD
    {
        public int logicSeq;
        public int iCharId;
        public int[] cards;
    }
}
