/*
 * Game sub-message that holds only an int jackpotVal and has no cmd field.
 */
using System;

namespace DominoProto
{
    [Serializable]
    public class CS_SUBS_BUY_JACKPOT
    {
        public int jackpotVal;
    }
}
