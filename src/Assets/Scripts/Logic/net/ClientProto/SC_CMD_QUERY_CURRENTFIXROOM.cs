/*
 * Current room reply: a command number plus a body with an isInRoom flag and the gameid and roomid
 * strings.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_QUERY_CURRENTFIXROOM
    {
        public int cmd;
        public SC_CMD_QUERY_CURRENTFIXROOM_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_CURRENTFIXROOM_body
    {
        public bool isInRoom;
        public string gameid;
        public string roomid;
    }
}
