/*
 * Bank rule reply: a command number plus a body with a result flag, errmsg text and the rule
 * content string.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_BANK_RULE
    {
        public int cmd;
        public SC_CMD_BANK_RULE_body body;
    }

    [Serializable]
    public class SC_CMD_BANK_RULE_body
    {
        public bool result;
        public string errmsg;
        public string content;
    }
}
