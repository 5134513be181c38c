/*
 * Serializable round start carrying the round id, a wait time and a video address string.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 开局, 开始下注 (子命令 8)
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public string gameUniqueId;
        public int waitTime;
        public string vedioAddress;
    }
}
