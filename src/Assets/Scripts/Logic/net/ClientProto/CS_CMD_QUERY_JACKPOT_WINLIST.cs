/*
 * Jackpot win-list query: a command number plus a body naming the game by gameid.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_QUERY_JACKPOT_WINLIST
    {
        public int cmd;
        public CS_CMD_QUERY_JACKPOT_WINLIST_body body;
    }

    [Serializable]
    public class CS_CMD_QUERY_JACKPOT_WINLIST_body
    {
        public string gameid;
    }
}
