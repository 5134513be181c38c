/*
 * Asks for one game's quick-seat options: a command number plus a gameid body.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_QUICKSEAT_INFO
    {
        public int cmd;
        public CS_CMD_QUICKSEAT_INFO_body body;
    }

    [Serializable]
    public class CS_CMD_QUICKSEAT_INFO_body
    {
        public string gameid;
    }
}
