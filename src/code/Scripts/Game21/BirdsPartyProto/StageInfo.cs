/*
 * Serializable stage progress: stage number with its symbol, count and total fields.
 */
using System;

namespace BirdsPartyProto
{
    [Serializable]
    public class StageInfo
    {
        public int curStage;
        public int curStageSymbol;
        public int curStageSymbolCnt;
        public int curStageSymbolTotal;
    }
}
