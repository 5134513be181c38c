/*
 * A serializable pair of integers, logicSeq and bet, with no behaviour.
 */
using System;

namespace SuperDragonProto
{
    [Serializable]
    public class SC_SUBS_BROAD_CHANGE_BET
    {
        public int logicSeq;
        public int bet;
    }
}
