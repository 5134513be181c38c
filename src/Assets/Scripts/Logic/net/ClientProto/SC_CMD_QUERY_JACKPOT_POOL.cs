/*
 * Jackpot pool reply: a command number plus a body that names the gameid and holds the long
 * jackpot value.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_QUERY_JACKPOT_POOL
    {
        public int cmd;
        public SC_CMD_QUERY_JACKPOT_POOL_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_JACKPOT_POOL_body
    {
        public string gameid;
        public long jackpot;
    }
}
