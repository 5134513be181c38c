/*
 * A serializable data holder with one integer field, autoTimes, and no behaviour.
 */
using System;

namespace SuperDragonProto
{
    [Serializable]
    public class SC_SUBS_SET_AUTO_TIMES
    {
        public int autoTimes;
    }
}
