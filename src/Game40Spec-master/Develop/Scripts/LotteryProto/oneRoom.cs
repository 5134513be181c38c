using System;

namespace LotteryProto
{
    /// <summary>
    /// 一个房间: 房间类型, 金额的倍数, 折扣, 各投注类型的赔率, 特别号码的赔率
    /// </summary>
    [Serializable]
    public class oneRoom
    {
        public int roomType;
        public int multiple;
        public roomDisc disc;
        public roomOdds[] odds;
        public roomSpecailOdds[] specailOdds;
    }
}
