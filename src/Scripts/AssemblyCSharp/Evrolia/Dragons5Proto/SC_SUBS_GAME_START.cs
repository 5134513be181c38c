/*
 * Body Parse reads for SUBS_GAME_START: symbol grid, winning lines, total win, balance, and flags
 * for small game, jackpot and gamble.
 */
using System;

namespace Dragons5Proto
{
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public long timestamp;
        public int[] iLineBolck;
        public WinPayLineInfo[] winPayLineInfo;
        public long iTotalWinScore;
        public long curJetton;
        public bool bHaveSmallGame;
        public bool bHaveJackPot;
        public bool bOpenGamble;
        public int RedEnvelopeTimes;
        public int rmaindSelectDragonTimes;
    }
}
