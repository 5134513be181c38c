using System;

namespace ClientProto
{
    /// <summary>
    /// 彩票的一注记录: 投注类型, 号码, 金额, 中奖
    /// </summary>
    [Serializable]
    public class oneBetHistory_Lottery
    {
        public int betType;
        public string betNumber;
        public long betJetton;
        public long reward;
    }
}
