/*
 * JsonUtility shape of the withdraw request; field order sets the key order of amount and password
 * in the sent JSON.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_DOING_WITHDRAW
    {
        public int cmd;
        public CS_CMD_DOING_WITHDRAW_body body;
    }

    [Serializable]
    public class CS_CMD_DOING_WITHDRAW_body
    {
        public long amount;
        public string password;
    }
}
