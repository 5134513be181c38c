/*
 * Store purchase request: a command number plus a body with the productId and a receipt string.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_STORE_PURCHASE
    {
        public int cmd;
        public CS_CMD_STORE_PURCHASE_body body;
    }

    [Serializable]
    public class CS_CMD_STORE_PURCHASE_body
    {
        public string productId;
        public string receipt;
    }
}
