using System;

namespace LotteryProto
{
    /// <summary>
    /// 一注: 国家 (开奖的公司), 房间类型, 投注类型, 号码, 金额, 第二类型
    /// </summary>
    [Serializable]
    public class oneBet
    {
        public int countryType;
        public int roomType;
        public int betType;
        public string betNumber;
        public long betJetton;
        public int betType_2;
    }
}
