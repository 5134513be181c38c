/*
 * Rules or news request: a command number plus a body with a single isRules flag.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_RULES_NEWS
    {
        public int cmd;
        public CS_CMD_RULES_NEWS_body body;
    }

    [Serializable]
    public class CS_CMD_RULES_NEWS_body
    {
        public bool isRules;
    }
}
