/*
 * Serializable round result: the ball, the player's totals, the winning bets and the updated ball
 * history. It is also nested as roomGameStatus.lastResult.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 开球结果 (子命令 7)
    /// </summary>
    [Serializable]
    public class SC_SUBS_GAME_RESULET
    {
        public int logicSeq;
        public int ball;
        public resultPlayer nowPlayer;
        public oneWinBet[] winBet;
        public historyBallLists bigBallList;
    }
}
