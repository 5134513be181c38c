/*
 * Serializable balance refresh reply with a sequence number and balance.
 */
using System;

namespace BirdsPartyProto
{
    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public int logicSeq;
        public long allPacketJetton;
    }
}
