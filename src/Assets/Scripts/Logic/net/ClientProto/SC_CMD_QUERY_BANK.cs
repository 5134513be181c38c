/*
 * Bank query reply: a command number plus a body with result, errmsg and an isShowInsertBank flag.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_QUERY_BANK
    {
        public int cmd;
        public SC_CMD_QUERY_BANK_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_body
    {
        public bool result;
        public string errmsg;
        public bool isShowInsertBank;
    }
}
