/*
 * Server list: a command number plus a body that holds a serverlist string array.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_SERVERLIST
    {
        public int cmd;
        public SC_CMD_SERVERLIST_body body;
    }

    [Serializable]
    public class SC_CMD_SERVERLIST_body
    {
        public string[] serverlist;
    }
}
