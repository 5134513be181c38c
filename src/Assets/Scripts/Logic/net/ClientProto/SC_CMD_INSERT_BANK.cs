/*
 * Reply with a command number and a body holding a success flag and an error message.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_INSERT_BANK
    {
        public int cmd;
        public SC_CMD_INSERT_BANK_body body;
    }

    [Serializable]
    public class SC_CMD_INSERT_BANK_body
    {
        public bool result;
        public string errmsg;
    }
}
