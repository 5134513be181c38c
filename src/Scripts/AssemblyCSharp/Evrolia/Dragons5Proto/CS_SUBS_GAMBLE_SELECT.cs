/*
 * Serializable payload holding the suit or colour chosen for the next card.
 */
using System;

namespace Dragons5Proto
{
    [Serializable]
    public class CS_SUBS_GAMBLE_SELECT
    {
        public int selectNextCardSuit;
    }
}
