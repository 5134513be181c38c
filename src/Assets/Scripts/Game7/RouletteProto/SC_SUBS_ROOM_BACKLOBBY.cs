/*
 * Serializable leave-table reply: the leaving player's id, a success flag, chips and a reason
 * text.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 离开桌子的结果 (子命令 12)
    /// </summary>
    [Serializable]
    public class SC_SUBS_ROOM_BACKLOBBY
    {
        public string levelPlayerId;
        public bool result;
        public long jetton;
        public string reason;
    }
}
