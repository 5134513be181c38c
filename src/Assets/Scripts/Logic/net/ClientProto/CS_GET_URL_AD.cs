/*
 * Flat ad-URL request: a command number and an appId, with no body.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_GET_URL_AD
    {
        public int cmd;
        public string appId;
    }
}
