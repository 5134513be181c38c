using System;

namespace LotteryProto
{
    /// <summary>
    /// 投注记录 (子命令 2 的应答): 每期的统计与该期的注
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_BET_HISTORY
    {
        public UIGame40HisBetList.GuessHistoryInfo[] historyList;
    }
}
