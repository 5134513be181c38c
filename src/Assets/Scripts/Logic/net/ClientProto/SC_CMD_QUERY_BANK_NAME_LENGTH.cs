/*
 * Reply of a command number and a body with result, errmsg and a bank array; each
 * bankNameLengthInfo pairs a bankName with an int accNumberLength.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_CMD_QUERY_BANK_NAME_LENGTH
    {
        public int cmd;
        public SC_CMD_QUERY_BANK_NAME_LENGTH_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_BANK_NAME_LENGTH_body
    {
        public bool result;
        public string errmsg;
        public bankNameLengthInfo[] bank;
    }

    [Serializable]
    public class bankNameLengthInfo
    {
        public string bankName;
        public int accNumberLength;
    }
}
