using System;

namespace LotteryProto
{
    /// <summary>
    /// 开奖详情 (子命令 3 的应答)
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_LOTTERY_DETAIL
    {
        public UILotteryDetailsPage.LotteryDetailInfo[] detailList;
    }
}
