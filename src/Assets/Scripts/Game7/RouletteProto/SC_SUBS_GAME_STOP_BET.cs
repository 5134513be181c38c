/*
 * Serializable end-of-betting message carrying the sequence number, the game state and the round
 * id.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 停止下注 (子命令 9)
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_STOP_BET
    {
        public int logicSeq;
        public Game7.enGameState gameStatus;
        public string gameUniqueId;
    }
}
