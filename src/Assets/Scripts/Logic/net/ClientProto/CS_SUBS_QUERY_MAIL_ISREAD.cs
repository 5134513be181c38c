/*
 * Mail read-state query that holds only a command number.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_SUBS_QUERY_MAIL_ISREAD
    {
        public int cmd;
    }
}
