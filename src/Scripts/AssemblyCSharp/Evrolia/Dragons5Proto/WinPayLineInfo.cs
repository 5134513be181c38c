/*
 * One entry of the winPayLineInfo arrays: line, symbol, score and multiplier.
 */
using System;

namespace Dragons5Proto
{
    [Serializable]
    public class WinPayLineInfo
    {
        public int iLineNum;
        public int WinSymbol;
        public int winScore;
        public int SelectMultiplier;
    }
}
