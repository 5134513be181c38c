/*
 * Body Parse reads for SUBS_GAME_SMALLGAME_SELECT_DRAGON: chosen wild name, remaining picks,
 * free-spin counts, bet and pay lines, gamble flag and the four pool scores.
 */
using System;

namespace Dragons5Proto
{
    [Serializable]
    public class SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON
    {
        public int logicSeq;
        public string SelectWildName;
        public int rmaindSelectDragonTimes;
        public int PayLineNum;
        public int iBet;
        public int curFreeTimes;
        public int curTotalFreeTimes;
        public bool bOpenGamble;
        public long GrandScore;
        public long MajorScore;
        public long MinorScore;
        public long MiniScore;
    }
}
