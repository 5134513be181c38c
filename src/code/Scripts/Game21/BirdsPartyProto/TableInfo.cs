/*
 * Serializable table snapshot for this game: room type, bet levels, stage progress, game state,
 * player state, unique id, and raw scene and last-message strings.
 */
using System;

namespace BirdsPartyProto
{
    [Serializable]
    public class TableInfo
    {
        public int logicSeq;
        public long roomType;
        public int betCnt;
        public int[] betArry;
        public StageInfo stageInfo;
        public GameStates gameStatus;
        public int playerState;
        public string sceneInfo;
        public long gameUniqueId;
        public string lastSubMessage;
    }
}
