/*
 * Serializable free game progress: total win, current and total free counts.
 */
using System;

namespace BirdsPartyProto
{
    [Serializable]
    public class FreeGame_Scene
    {
        public long totalWin;
        public int curFreeTimes;
        public int TotalFreeTimes;
    }
}
