/*
 * Bank account record of three strings, shared by the withdraw and deposit detail replies.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class bankInfo
    {
        public string bankName;
        public string accNumber;
        public string accName;
    }
}
