/*
 * Jackpot buy result: a result flag and the int jackpotVal.
 */
using System;

namespace DominoProto
{
    [Serializable]
    public class SC_SUBS_BUY_JACKPOT
    {
        public bool result;
        public int jackpotVal;
    }
}
