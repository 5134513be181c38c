/*
 * Serializable phase change carrying the sequence number, the new game state and the round's
 * string id.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 开球中 (子命令 10)
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_DEALING
    {
        public int logicSeq;
        public Game7.enGameState gameStatus;
        public string gameUniqueId;
    }
}
