/*
 * Sit-down-and-wait request: a command number plus a body with gameid, a roomid string and an int
 * chair; unlike CS_CMD_ROOM_SITDOWN it carries no take-in amount.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_SITDOWN_AND_WAIT_QUEUE
    {
        public int cmd;
        public CS_CMD_SITDOWN_AND_WAIT_QUEUE_body body;
    }

    [Serializable]
    public class CS_CMD_SITDOWN_AND_WAIT_QUEUE_body
    {
        public string gameid;
        public string roomid;
        public int chair;
    }
}
