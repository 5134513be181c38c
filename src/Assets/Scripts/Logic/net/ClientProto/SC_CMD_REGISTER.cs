/*
 * Registration reply: a command number plus a body with a result flag and errmsg.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_REGISTER
    {
        public int cmd;
        public SC_CMD_REGISTER_body body;
    }

    [Serializable]
    public class SC_CMD_REGISTER_body
    {
        public bool result;
        public string errmsg;
    }
}
