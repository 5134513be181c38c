/*
 * Serializable snapshot of the round in progress, nested in PveRoomRouletteInfo: the state, two
 * seconds counters, a video address, the player, all confirmed bets, the ball history and the
 * previous result.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 桌子当前一局的状态
    /// </summary>
    [Serializable]
    public class roomGameStatus
    {
        public Game7.enGameState gameStatus;
        public int logicSeq;
        public string gameUniqueId;
        public int curOpAllSce;
        public int curOpRemainSec;
        public string vedioAddress;
        public ChairStatus nowPlayer;
        public oneBet[] allConfirmBetLists;
        public historyBallLists bigBallList;
        public SC_SUBS_GAME_RESULET lastResult;
    }
}
