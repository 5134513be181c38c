using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_ROOM_ENTER
    {
        public int cmd;
        public SC_CMD_ROOM_ENTER_body body;
    }

    [Serializable]
    public class SC_CMD_ROOM_ENTER_body
    {
        public bool result;
        public string errmsg;
        public string gameid;
        public string roomid;
        public FixRoomInfo roomInfo;
        public RoomMember[] memberlist;
        public bool isReconnect;
    }

    [Serializable]
    public class FixRoomInfo
    {
        public string roomid;
        public string gameid;
        public int roomtype;
        public int maxmember;
        public string fixRoomPrivate;
    }

    [Serializable]
    public class RoomMember
    {
        public string id;
        public string name;
        public string icon;
        public long coin;
        public int chair;
    }
}
