/*
 * Serializable reply to the set-full request, echoing one card value.
 */
using System;

namespace Poker7Proto
{
    [Serializable]
    public class SC_SUBS_SET_FULL
    {
        public int logicSeq;
        public int card;
    }
}
