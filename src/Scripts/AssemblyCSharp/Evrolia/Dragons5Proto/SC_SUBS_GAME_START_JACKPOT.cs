/*
 * Body Parse reads for SUBS_GAME_START_JACKPOT: the jackpot score and logicSeq.
 */
using System;

namespace Dragons5Proto
{
    [Serializable]
    public class SC_SUBS_GAME_START_JACKPOT
    {
        public int logicSeq;
        public long jackPotScore;
    }
}
