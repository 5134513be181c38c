/*
 * SOLT game-list query that carries only a command number and no body.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_QUERY_SOLT_GAMELIST
    {
        public int cmd;
    }
}
