/*
 * Serializable reply for one placed bet: sequence number, player id, the bet itself and the chip
 * total.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 下注应答 (子命令 1)
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int logicSeq;
        public string playerid;
        public oneBet bet;
        public long totalJetton;
    }
}
