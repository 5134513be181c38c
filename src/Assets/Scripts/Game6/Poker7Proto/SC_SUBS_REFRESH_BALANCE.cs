/*
 * Serializable balance update carrying a sequence number and the player's allPacketJetton amount.
 */
using System;

namespace Poker7Proto
{
    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public int logicSeq;
        public long allPacketJetton;
    }
}
