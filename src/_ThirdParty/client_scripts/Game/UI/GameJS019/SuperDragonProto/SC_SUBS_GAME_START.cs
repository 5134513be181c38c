/*
 * Serializable result of one game start: sequence and time fields, the bet, rows of reel symbols,
 * payline data, win type, total win, balance and auto count.
 */
using System;

namespace SuperDragonProto
{
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public long timestamp;
        public long periode;
        public int iBet;
        public SymbolList[] iLineBolck;
        public int[] winPayLineInfo;
        public int winType;
        public long iTotalWinScore;
        public long curJetton;
        public int autoTimes;
    }
}
