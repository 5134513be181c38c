/*
 * Serializable game start body: line count, bet and auto flag.
 */
using System;

namespace BirdsPartyProto
{
    [Serializable]
    public class CS_SUBS_GAME_START
    {
        public int LineCount;
        public int iBet;
        public bool bIsAuto;
    }
}
