/*
 * Serializable player totals at settlement: bet, confirmed bet, chip total and the win or loss
 * amount.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 结算时的自己
    /// </summary>
    [Serializable]
    public class resultPlayer
    {
        public string playerid;
        public string nickName;
        public long bet;
        public long confirmBet;
        public long totalJetton;
        public long winLose;
    }
}
