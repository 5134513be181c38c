/*
 * Serializable message that delivers a list of card codes with its sequence number.
 */
using System;

namespace Poker7Proto
{
    [Serializable]
    public class SC_SUBS_SEND_HAND_CARD
    {
        public int logicSeq;
        public int[] cardList;
    }
}
