/*
 * Sit-down request: a command number plus a body with an int chair, a roomid string and a long
 * take-in amount.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_ROOM_SITDOWN
    {
        public int cmd;
        public CS_CMD_ROOM_SITDOWN_body body;
    }

    [Serializable]
    public class CS_CMD_ROOM_SITDOWN_body
    {
        public int chair;
        public string roomid;
        public long takeInJetton;
    }
}
