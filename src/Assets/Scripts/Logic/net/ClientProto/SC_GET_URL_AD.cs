/*
 * Flat ad reply: a command number, an isShow flag and a url string.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class SC_GET_URL_AD
    {
        public int cmd;
        public bool isShow;
        public string url;
    }
}
