using System;

namespace Game13
{
    /// <summary>
    /// 路单上的一格: 行, 列, 点数
    /// </summary>
    [Serializable]
    public class RecordBall
    {
        /// <summary>
        /// Row 0 to 5 and column 0 to 15, used directly as grid indices.
        /// </summary>
        public int row;
        public int column;
        public int ball;
    }
}
