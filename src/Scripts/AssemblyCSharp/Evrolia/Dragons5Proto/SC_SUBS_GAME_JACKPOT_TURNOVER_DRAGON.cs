/*
 * Body Parse reads for SUBS_GAME_JACKPOT_TURNOVER_DRAGON: revealed position, turn index and
 * dragon, award flag, jackpot dragon, win, jackpot and balance scores.
 */
using System;

namespace Dragons5Proto
{
    [Serializable]
    public class SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON
    {
        public int logicSeq;
        public int posX;
        public int dragonSeqIndex;
        public int dragon;
        public bool bAward;
        public int JackPotDragon;
        public long totalWin;
        public long jackPotScore;
        public long curJetton;
        public bool bOpenGamble;
    }
}
