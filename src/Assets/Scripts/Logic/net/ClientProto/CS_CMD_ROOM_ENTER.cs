/*
 * Room entry request: a command number plus a body with gameid, roomid as a string, and a long
 * take-in amount.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_ROOM_ENTER
    {
        public int cmd;
        public CS_CMD_ROOM_ENTER_body body;
    }

    [Serializable]
    public class CS_CMD_ROOM_ENTER_body
    {
        public string gameid;
        public string roomid;
        public long takeInJetton;
    }
}
