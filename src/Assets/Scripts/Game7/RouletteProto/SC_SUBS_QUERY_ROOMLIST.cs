/*
 * Serializable table list: a message text and one oneRoom per table.
 */
using System;

namespace RouletteProto
{
    /// <summary>
    /// 桌子列表 (子命令 100)
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public string willShowMessage;
        public oneRoom[] roomList;
    }
}
