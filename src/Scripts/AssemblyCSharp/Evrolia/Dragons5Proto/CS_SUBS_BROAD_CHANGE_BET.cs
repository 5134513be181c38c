/*
 * Serializable payload with a single bet value for change-bet messages.
 */
using System;

namespace Dragons5Proto
{
    [Serializable]
    public class CS_SUBS_BROAD_CHANGE_BET
    {
        public int bet;
    }
}
