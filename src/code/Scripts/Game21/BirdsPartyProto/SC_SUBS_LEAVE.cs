/*
 * Serializable leave reply: player id, success flag, balance, reason text and a bMustOut flag.
 */
using System;

namespace BirdsPartyProto
{
    [Serializable]
    public class SC_SUBS_LEAVE
    {
        public string levelPlayerId;
        public bool result;
        public long jetton;
        public string reason;
        public bool bMustOut;
    }
}
