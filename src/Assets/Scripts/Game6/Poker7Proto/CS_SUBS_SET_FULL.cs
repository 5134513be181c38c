/*
 * Serializable request body carrying a single card value as an int.
 */
using System;

namespace Poker7Proto
{
    [Serializable]
    public class CS_SUBS_SET_FULL
    {
        public int card;
    }
}
