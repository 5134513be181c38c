/*
 * Serializable pair of an odds type and the chips won on it.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 一注的赢钱
    /// </summary>
    [Serializable]
    public class oneWinBet
    {
        public Game7.enOddsType betType;
        public long winJetton;
    }
}
