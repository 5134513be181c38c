/*
 * Game message envelope: cmd and subcmd select the message, and the body carries the game id and a
 * privatedata string.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_GAME_MESSAGE
    {
        public int cmd;
        public int subcmd;
        public CS_CMD_GAME_MESSAGE_body body;
    }

    [Serializable]
    public class CS_CMD_GAME_MESSAGE_body
    {
        public string gameid;
        public string privatedata;
    }
}
