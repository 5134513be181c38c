/*
 * One table in a room list payload; its player icon and name arrays have no initial value.
 */
using System;

namespace GAPLEProto
{
    /// <summary>
    /// 桌子列表里的一张桌子
    /// </summary>
    [Serializable]
    public class oneRoom
    {
        public int roomId;
        public long blind;
        public bool fast;
        public int playerCount;
        public int[] playerIcon;
        public string[] playerName;
    }
}
