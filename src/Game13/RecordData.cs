using System;

namespace Game13
{
    /// <summary>
    /// 路单 (子命令 13 的应答): 单双与大小两张格子图上的点数 (三颗骰子之和) 与格子位置
    /// </summary>
    [Serializable]
    public class RecordData
    {
        public int logicSeq;
        /// <summary>
        /// ShowRecord iterates both lists without a null check.
        /// </summary>
        public RecordBall[] oddEvenList;
        public RecordBall[] bigSmallList;
    }
}
