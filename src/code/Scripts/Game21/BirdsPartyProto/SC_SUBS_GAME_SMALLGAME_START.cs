/*
 * Serializable small-game result: used and total free counts, whether more were added, the stage
 * with its symbol count fields, the full board, scored symbol groups, total win and balance.
 */
using System;

namespace BirdsPartyProto
{
    [Serializable]
    public class SC_SUBS_GAME_SMALLGAME_START
    {
        public int logicSeq;
        public int curUseFreeTimes;
        public int curTotalFreeTimes;
        public bool bAddSmallGame;
        public int curStage;
        public int curStageSymbol;
        public int curStageSymbolCnt;
        public int curStageSymbolTotal;
        public int freeGameOverride;
        public SymbolInfo[] allSymbol;
        public DelSymbolList[] delInfo;
        public long iTotalWinScore;
        public long curJetton;
    }
}
