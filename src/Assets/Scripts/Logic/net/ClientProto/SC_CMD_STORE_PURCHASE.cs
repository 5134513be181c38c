/*
 * Purchase reply: a command number plus a body with result, errmsg and a long coin value.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_STORE_PURCHASE
    {
        public int cmd;
        public SC_CMD_STORE_PURCHASE_body body;
    }

    [Serializable]
    public class SC_CMD_STORE_PURCHASE_body
    {
        public bool result;
        public string errmsg;
        public long coin;
    }
}
