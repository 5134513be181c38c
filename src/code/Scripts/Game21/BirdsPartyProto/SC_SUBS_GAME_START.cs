/*
 * Serializable spin result: period, bet, previous and current stage with the same symbol count
 * fields StageInfo has, a small-game flag, the full board, scored groups, total win and balance.
 */
using System;

namespace BirdsPartyProto
{
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public long periode;
        public int iBet;
        public int lastStage;
        public int curStage;
        public int curStageSymbol;
        public int curStageSymbolCnt;
        public int curStageSymbolTotal;
        public bool bHaveSmallGame;
        public int freeGameOverride;
        public SymbolInfo[] allSymbol;
        public DelSymbolList[] delInfo;
        public long iTotalWinScore;
        public long curJetton;
    }
}
