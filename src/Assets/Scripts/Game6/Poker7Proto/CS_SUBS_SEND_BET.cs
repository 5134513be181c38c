/*
 * Serializable request body carrying one bet type as an int.
 */
using System;

namespace Poker7Proto
{
    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public int betType;
    }
}
