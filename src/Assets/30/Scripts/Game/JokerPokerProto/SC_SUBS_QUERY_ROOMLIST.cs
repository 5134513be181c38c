/*
 * Serializable room list whose entries are UIRoomFivePage.RoomItem objects filled from JSON.
 */
using System;

namespace JokerPokerProto
{
    /// <summary>
    /// 机台列表 (子命令 100)
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public UIRoomFivePage.RoomItem[] roomList;
    }
}
