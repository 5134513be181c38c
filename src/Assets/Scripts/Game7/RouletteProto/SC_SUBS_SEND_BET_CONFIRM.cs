/*
 * Serializable reply listing the player's confirmed bets, together with a sequence number.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 确认下注 (子命令 2)
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_BET_CONFIRM
    {
        public int logicSeq;
        public string playerid;
        public oneBet[] betConfirm;
    }
}
