/*
 * Bank name-length query that holds only a command number and no body.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_QUERY_BANK_NAME_LENGTH
    {
        public int cmd;
    }
}
