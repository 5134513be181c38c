/*
 * Login request: a command number and a body of credentials, int client version, repeat-login
 * flag, device token, app id, website flag, media and language.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_LOGIN
    {
        public int cmd;
        public CS_CMD_LOGIN_body body;
    }

    [Serializable]
    public class CS_CMD_LOGIN_body
    {
        public string account;
        public string password;
        public int version;
        public bool isLoginTwice;
        public string deviceToken;
        public string appId;
        public bool website;
        public string media;
        public string language;
    }
}
