/*
 * Serializable bet reply that echoes the bet type and adds the updated bet list, chip totals, the
 * game state and an int array.
 */
using System;

namespace Poker7Proto
{
    [Serializable]
    public class SC_SUBS_SEND_BET
    {
        public int logicSeq;
        public int betType;
        public int[] betLists;
        public long totalJetton;
        public long allPacketJetton;
        public int mGameState;
        public int[] murniWinGet;
    }
}
