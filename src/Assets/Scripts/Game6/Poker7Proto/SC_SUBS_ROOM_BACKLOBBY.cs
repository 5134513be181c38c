/*
 * Serializable leave-room reply: a success flag, a reason text, the leaving player's id and chips.
 */
using System;

namespace Poker7Proto
{
    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public bool result;
        public string reason;
        public string levelPlayerId;
        public long jetton;
    }
}
