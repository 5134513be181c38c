/*
 * Serializable state of a gamble in progress, read back from JSON when returning to a room.
 */
using System;

namespace JokerPokerProto
{
    /// <summary>
    /// 回到房间时正在进行的 Gamble
    /// </summary>
    [Serializable]
    public class Gamble_Scene
    {
        public long GambleAmount;
        public long GambleWin;
        public int[] gambleButton;
        public int[] cardColorHistory;
    }
}
