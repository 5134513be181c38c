/*
 * Serializable full-table snapshot: the state, the player, the bets, fullSet, and the comparison
 * result nested as an SC_SUBS_COMP_CARDS_RES.
 */
using System;

namespace Poker7Proto
{
    [Serializable]
    public class SC_SUBS_GAME_STATUS
    {
        public int logicSeq;
        public Game6.GameState gameStatus;
        public int gameUniqueId;
        public ChairStatus nowPlayer;
        public int[] mWinGet;
        public int[] bBet;
        public int fullSet;
        public SC_SUBS_COMP_CARDS_RES gameResult;
    }
}
