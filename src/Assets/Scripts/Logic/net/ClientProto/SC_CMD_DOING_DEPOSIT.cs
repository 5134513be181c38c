/*
 * Deposit reply: a command number plus a body with a result flag and errmsg text.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_DOING_DEPOSIT
    {
        public int cmd;
        public SC_CMD_DOING_DEPOSIT_body body;
    }

    [Serializable]
    public class SC_CMD_DOING_DEPOSIT_body
    {
        public bool result;
        public string errmsg;
    }
}
