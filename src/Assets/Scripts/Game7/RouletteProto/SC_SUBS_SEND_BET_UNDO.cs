/*
 * Serializable reply carrying the player's bet list that remains after the undo.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 撤销上一注 (子命令 3)
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_BET_UNDO
    {
        public int logicSeq;
        public string playerid;
        public oneBet[] newBetLists;
    }
}
