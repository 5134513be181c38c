/*
 * Reply of a command number plus a body with a result flag, errmsg, and the icon and name strings.
 */
using System;

namespace ClientProto
{
    /// <summary>
    /// 改头像 / 改名字的应答
    /// </summary>
    [Serializable]
    public class SC_CMD_CHANGE_USERINFO
    {
        public int cmd;
        public SC_CMD_CHANGE_USERINFO_body body;
    }

    [Serializable]
    public class SC_CMD_CHANGE_USERINFO_body
    {
        public bool result;
        public string errmsg;
        public string icon;
        public string name;
    }
}
