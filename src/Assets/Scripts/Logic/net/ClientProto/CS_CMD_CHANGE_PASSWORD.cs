/*
 * Change-password request: a command number plus a body carrying the old and the new password
 * strings.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_CHANGE_PASSWORD
    {
        public int cmd;
        public CS_CMD_CHANGE_PASSWORD_body body;
    }

    [Serializable]
    public class CS_CMD_CHANGE_PASSWORD_body
    {
        public string oldPassword;
        public string newPassword;
    }
}
