/*
 * Body Parse reads for SUBS_GAME_SMALLGAME_START. It shares the spin fields of SC_SUBS_GAME_START,
 * but bHaveJackPot is an int here, and it adds free-spin counters, bAddSmallGame, PayLineNum and
 * four pool scores.
 */
using System;

namespace Dragons5Proto
{
    [Serializable]
    public class SC_SUBS_GAME_SMALLGAME_START
    {
        public int logicSeq;
        public long timestamp;
        public int[] iLineBolck;
        public WinPayLineInfo[] winPayLineInfo;
        public long iTotalWinScore;
        public long curJetton;
        public int curUseFreeTimes;
        public int curTotalFreeTimes;
        public int rmaindSelectDragonTimes;
        public int RedEnvelopeTimes;
        public bool bAddSmallGame;
        public int bHaveJackPot;
        public bool bOpenGamble;
        public int PayLineNum;
        public long GrandScore;
        public long MajorScore;
        public long MinorScore;
        public long MiniScore;
    }
}
