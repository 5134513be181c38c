/*
 * Payload Parse reads for SUBS_GAMBLE_SELECT_START: gamble amount plus two card arrays.
 */
using System;

namespace Dragons5Proto
{
    [Serializable]
    public class Gamble_Scene
    {
        public int logicSeq;
        public long GambleAmount;
        public int[] cardColorHistory;
        public int[] haveShowCard;
    }
}
