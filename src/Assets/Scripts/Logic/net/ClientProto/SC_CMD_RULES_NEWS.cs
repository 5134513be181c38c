/*
 * Rules or news reply: a command number plus a body with result, the isRules flag and the content
 * string.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_RULES_NEWS
    {
        public int cmd;
        public SC_CMD_RULES_NEWS_body body;
    }

    [Serializable]
    public class SC_CMD_RULES_NEWS_body
    {
        public bool result;
        public bool isRules;
        public string content;
    }
}
