/*
 * Serializable bet request: the odds type as an enum, the starting number and a long amount.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 下注 (子命令 1)
    /// </summary>
    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public Game7.enOddsType betType;
        public int betStart;
        public long betCount;
    }
}
