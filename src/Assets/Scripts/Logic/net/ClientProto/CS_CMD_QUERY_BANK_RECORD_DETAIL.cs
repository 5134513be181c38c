/*
 * Bank record detail query: a command number and a body that chooses a date string and a page
 * number.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_QUERY_BANK_RECORD_DETAIL
    {
        public int cmd;
        public CS_CMD_QUERY_BANK_RECORD_DETAIL_body body;
    }

    [Serializable]
    public class CS_CMD_QUERY_BANK_RECORD_DETAIL_body
    {
        public string date;
        public int page;
    }
}
