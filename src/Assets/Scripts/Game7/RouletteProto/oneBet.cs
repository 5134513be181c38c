using System;

namespace RouletteProto
{
    /// <summary>
    /// 一注: 押注类型 (enOddsType), 押注起始号, 金额
    /// </summary>
    [Serializable]
    public class oneBet
    {
        public int betType;
        public int betStart;
        public long betCount;
    }
}
