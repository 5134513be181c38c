/*
 * Bank query: a command number plus a body with a page number, an isLobby flag and a tbcode
 * string.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_QUERY_BANK
    {
        public int cmd;
        public CS_CMD_QUERY_BANK_body body;
    }

    [Serializable]
    public class CS_CMD_QUERY_BANK_body
    {
        public int page;
        public bool isLobby;
        public string tbcode;
    }
}
