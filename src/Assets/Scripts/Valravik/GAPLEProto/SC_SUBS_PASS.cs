/*
 * Pass message read by GapleGameMessage.Parse; notHaveDice defaults to empty.
 */
using System;

namespace GAPLEProto
{
    /// <summary>
    /// 一个座位过牌, 以及它已知没有的点数
    /// </summary>
    [Serializable]
    public class SC_SUBS_PASS
    {
        public int logicSeq;
        public int chair;
        public int[] notHaveDice = new int[0];
    }
}
