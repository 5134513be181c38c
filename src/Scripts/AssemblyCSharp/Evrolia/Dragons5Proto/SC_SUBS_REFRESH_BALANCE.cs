/*
 * Body Parse reads for SUBS_REFRESH_BALANCE; its only field is allPacketJetton.
 */
using System;

namespace Dragons5Proto
{
    [Serializable]
    public class SC_SUBS_REFRESH_BALANCE
    {
        public long allPacketJetton;
    }
}
