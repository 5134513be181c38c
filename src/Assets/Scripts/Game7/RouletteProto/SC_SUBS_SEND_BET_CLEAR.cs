/*
 * Serializable notice carrying only a sequence number and the id of the player whose bets were
 * cleared.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 清除未确认的注 (子命令 4)
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_BET_CLEAR
    {
        public int logicSeq;
        public string playerid;
    }
}
