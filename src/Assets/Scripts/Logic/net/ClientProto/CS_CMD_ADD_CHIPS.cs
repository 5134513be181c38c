/*
 * Add-chips request: a command number, then a body with the game id and a long take-in amount.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_ADD_CHIPS
    {
        public int cmd;
        public CS_CMD_ADD_CHIPS_body body;
    }

    [Serializable]
    public class CS_CMD_ADD_CHIPS_body
    {
        public string gameid;
        public long takeInJetton;
    }
}
