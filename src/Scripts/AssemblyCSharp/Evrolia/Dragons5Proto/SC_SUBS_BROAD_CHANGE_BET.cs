/*
 * Body Parse reads for SUBS_BROAD_CHANGE_BET: the new bet and its logicSeq.
 */
using System;

namespace Dragons5Proto
{
    [Serializable]
    public class SC_SUBS_BROAD_CHANGE_BET
    {
        public int logicSeq;
        public int bet;
    }
}
