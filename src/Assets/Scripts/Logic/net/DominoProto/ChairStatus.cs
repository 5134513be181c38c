/*
 * One chair's state: a set flag, a nickname, a long totalJetton and an isPlaying flag.
 */
using System;

namespace DominoProto
{
    [Serializable]
    public class ChairStatus
    {
        public bool bIsSet;
        public string playerNickName;
        public long totalJetton;
        public bool isPlaying;
    }
}
