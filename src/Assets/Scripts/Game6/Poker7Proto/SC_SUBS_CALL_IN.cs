/*
 * Serializable server reply to a chip call-in or call-out, with the updated balances.
 */
using System;

namespace Poker7Proto
{
    [Serializable]
    public class SC_SUBS_CALL_IN
    {
        public int logicSeq;
        public long nowCoin;
        public long allPacketJetton;
    }
}
