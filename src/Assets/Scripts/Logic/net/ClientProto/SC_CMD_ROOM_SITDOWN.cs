using System;

namespace ClientProto
{
    /// <summary>
    /// 坐下的结果; 成功时也发给房间里的其他人, member 为坐下的玩家 (座位, 带入的筹码)
    /// </summary>
    [Serializable]
    public class SC_CMD_ROOM_SITDOWN
    {
        public int cmd;
        public SC_CMD_ROOM_SITDOWN_body body;
    }

    [Serializable]
    public class SC_CMD_ROOM_SITDOWN_body
    {
        public bool result;
        public string errmsg;
        public RoomMember member;
    }
}
