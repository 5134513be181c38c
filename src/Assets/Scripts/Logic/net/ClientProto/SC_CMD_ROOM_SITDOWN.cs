using System;

namespace ClientProto
{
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
