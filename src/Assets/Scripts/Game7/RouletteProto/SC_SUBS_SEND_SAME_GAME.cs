/*
 * Serializable reply with the player's new bet list after repeating the last round, plus an error
 * message text.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 重复上一局的注 (子命令 5)
    /// </summary>
    [Serializable]
    public class SC_SUBS_SEND_SAME_GAME
    {
        public int logicSeq;
        public string playerid;
        public string errorMsg;
        public oneBet[] newBetLists;
    }
}
