/*
 * Serializable message body with just a bet value for a bet change.
 */
using System;

namespace BirdsPartyProto
{
    [Serializable]
    public class CS_SUBS_BROAD_CHANGE_BET
    {
        public int bet;
    }
}
