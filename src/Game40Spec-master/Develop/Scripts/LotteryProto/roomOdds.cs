using System;

namespace LotteryProto
{
    /// <summary>
    /// 一种投注类型的赔率 (万分之一)
    /// </summary>
    [Serializable]
    public class roomOdds
    {
        public int betType;
        public int odds;
    }
}
