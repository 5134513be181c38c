/*
 * Bank status: a command number and a trans array of bankTransInfo, a type the record detail reply
 * shares; all four of its fields are strings, nominal included.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_QUERY_BANK_STATUS
    {
        public int cmd;
        public SC_CMD_QUERY_BANK_STATUS_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_STATUS_body
    {
        public bankTransInfo[] trans;
    }

    [Serializable]
    public class bankTransInfo
    {
        public string time;
        public string ket;
        public string nominal;
        public string status;
    }
}
