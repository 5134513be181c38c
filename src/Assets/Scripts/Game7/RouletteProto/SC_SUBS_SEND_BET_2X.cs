/*
 * Serializable reply with the player's new bet list after doubling, plus an error message text.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 未确认的注加倍 (子命令 6)
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_BET_2X
    {
        public int logicSeq;
        public string playerid;
        public string errorMsg;
        public oneBet[] newBetLists;
    }
}
