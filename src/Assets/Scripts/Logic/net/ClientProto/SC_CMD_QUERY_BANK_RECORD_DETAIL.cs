/*
 * Record detail reply: a command number plus a body with result, errmsg, the date string and a
 * trans array of bankTransInfo, which SC_CMD_QUERY_BANK_STATUS defines.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_QUERY_BANK_RECORD_DETAIL
    {
        public int cmd;
        public SC_CMD_QUERY_BANK_RECORD_DETAIL_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_RECORD_DETAIL_body
    {
        public bool result;
        public string errmsg;
        public string date;
        public bankTransInfo[] trans;
    }
}
