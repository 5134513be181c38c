/*
 * A serializable holder of logicSeq and an integer array, haveHoldReel, which stays null until
 * assigned.
 */
using System;

namespace SuperDragonProto
{
    [Serializable]
    public class SC_SUBS_HOLD_REEL
    {
        public int logicSeq;
        public int[] haveHoldReel;
    }
}
