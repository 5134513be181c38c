/*
 * Table state: bet and betList, line count, playerState, four pool scores, and sceneJson, a nested
 * scene kept as JSON text.
 */
using System;

namespace Dragons5Proto
{
    [Serializable]
    public class TableInfo
    {
        public int logicSeq;
        public int iBet;
        public int[] betList;
        public int iLineCount;
        public int playerState;
        public string sceneJson;
        public long GrandScore;
        public long MajorScore;
        public long MinorScore;
        public long MiniScore;
    }
}
