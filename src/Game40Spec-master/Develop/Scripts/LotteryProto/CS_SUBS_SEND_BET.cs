using System;

namespace LotteryProto
{
    /// <summary>
    /// 下注 (子命令 1): 各行的注
    /// </summary>
    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public oneBet[] betList;
    }
}
