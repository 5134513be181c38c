/*
 * Bet sub-message: an int betType and a long betJetton, with no cmd field.
 */
using System;

namespace DominoProto
{
    [Serializable]
    public class CS_SUBS_SEND_BET
    {
        public int betType;
        public long betJetton;
    }
}
