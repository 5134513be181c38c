/*
 * Adds a bank account: a command number and a body of three strings, the bank name, account number
 * and account name.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_INSERT_BANK
    {
        public int cmd;
        public CS_CMD_INSERT_BANK_body body;
    }

    [Serializable]
    public class CS_CMD_INSERT_BANK_body
    {
        public string bankName;
        public string accNumber;
        public string accName;
    }
}
