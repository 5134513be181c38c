/*
 * Each roomList entry is a PveRoomPoker7Info, and roomTypeList holds the room types offered next
 * to the current roomType.
 */
using System;

namespace Poker7Proto
{
    /// <summary>
    /// 机台列表 (游戏消息子命令 100 的应答)
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public string willShowMessage;
        public int roomType;
        public int[] roomTypeList;
        public PveRoomPoker7Info[] roomList;
    }
}
