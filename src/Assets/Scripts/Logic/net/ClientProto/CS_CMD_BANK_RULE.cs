/*
 * Bank rule request: a command number plus a body that chooses a rule by integer type.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_BANK_RULE
    {
        public int cmd;
        public CS_CMD_BANK_RULE_body body;
    }

    [Serializable]
    public class CS_CMD_BANK_RULE_body
    {
        public int ruleType;
    }
}
