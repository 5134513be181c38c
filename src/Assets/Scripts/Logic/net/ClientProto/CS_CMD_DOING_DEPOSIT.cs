/*
 * Deposit request: a command number plus a body with a long amount and a date string.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_DOING_DEPOSIT
    {
        public int cmd;
        public CS_CMD_DOING_DEPOSIT_body body;
    }

    [Serializable]
    public class CS_CMD_DOING_DEPOSIT_body
    {
        public long amount;
        public string date;
    }
}
