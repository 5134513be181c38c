/*
 * Serializable message body holding a single reel number.
 */
using System;

namespace SuperDragonProto
{
    [Serializable]
    public class CS_SUBS_HOLD_REEL
    {
        public int reel;
    }
}
