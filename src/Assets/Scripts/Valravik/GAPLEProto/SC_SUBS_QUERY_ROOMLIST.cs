/*
 * Room list payload carried by SubsQueryRoomListData; GapleGameMessage.Parse has no case for it.
 */
using System;

namespace GAPLEProto
{
    /// <summary>
    /// 桌子列表 (游戏消息, 子命令 100)
    /// </summary>
    [Serializable]
    public class SC_SUBS_QUERY_ROOMLIST
    {
        public int roomType;
        public oneRoom[] roomList;
        public long allJetton;
        public string willShowMessage;
    }
}
