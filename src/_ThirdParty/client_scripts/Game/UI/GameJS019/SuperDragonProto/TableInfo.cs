/*
 * Serializable table snapshot: a float room type, bet levels with their count, the odds list, held
 * reels, player state, and scene and last-message data kept as raw strings.
 */
using System;

namespace SuperDragonProto
{
    [Serializable]
    public class TableInfo
    {
        public int logicSeq;
        public float roomType;
        public int betCnt;
        public int[] betArry;
        public long curTimestamp;
        public long gameUniqueId;
        public GameOddsUnit[] gameOddsList;
        public int[] haveHoldReelList;
        public int playerState;
        public string sceneInfo;
        public string lastSubMessage;
    }
}
