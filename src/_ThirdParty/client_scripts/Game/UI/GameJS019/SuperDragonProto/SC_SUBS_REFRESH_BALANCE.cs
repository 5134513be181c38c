/*
 * A serializable data holder with one long field, allPacketJetton, and no behaviour.
 */
using System;

namespace SuperDragonProto
{
    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public long allPacketJetton;
    }
}
