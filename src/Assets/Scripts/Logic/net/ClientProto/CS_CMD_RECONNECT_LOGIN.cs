/*
 * Reconnect request: a command number plus a body of three strings, gameid, playerId and token.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_RECONNECT_LOGIN
    {
        public int cmd;
        public CS_CMD_RECONNECT_LOGIN_body body;
    }

    [Serializable]
    public class CS_CMD_RECONNECT_LOGIN_body
    {
        public string gameid;
        public string playerId;
        public string token;
    }
}
