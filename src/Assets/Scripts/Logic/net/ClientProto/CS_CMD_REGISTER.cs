/*
 * Registration request: a command number and a body with account, password, email, phone, website
 * flag, app id, int version, media and language.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_REGISTER
    {
        public int cmd;
        public CS_CMD_REGISTER_body body;
    }

    [Serializable]
    public class CS_CMD_REGISTER_body
    {
        public string account;
        public string password;
        public string email;
        public string phone;
        public bool website;
        /// <summary>
        /// The field is spelled appid here but appId in the login body.
        /// </summary>
        public string appid;
        public int version;
        public string media;
        public string language;
    }
}
