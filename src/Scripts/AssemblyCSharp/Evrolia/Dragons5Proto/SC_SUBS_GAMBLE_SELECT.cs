/*
 * Body Parse reads for SUBS_GAMBLE_SELECT: chosen suit, drawn card, win flag, new amount and
 * colour history.
 */
using System;

namespace Dragons5Proto
{
    [Serializable]
    public class SC_SUBS_GAMBLE_SELECT
    {
        public int logicSeq;
        public int selectNextCardSuit;
        public int cardNumber;
        public bool bWin;
        public long GambleAmount;
        public int[] cardColorHistory;
    }
}
