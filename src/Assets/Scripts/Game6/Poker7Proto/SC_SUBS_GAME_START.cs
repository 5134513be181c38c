/*
 * Serializable game-start message: the game state, a unique game id, the player and an int array.
 */
using System;

namespace Poker7Proto
{
    [Serializable]
    public class SC_SUBS_GAME_START
    {
        public int logicSeq;
        public Game6.GameState gameStatus;
        public int gameUniqueId;
        public ChairStatus nowPlayer;
        public int[] murniWinGet;
    }
}
