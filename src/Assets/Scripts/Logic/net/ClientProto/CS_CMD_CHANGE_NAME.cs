/*
 * Change-name request: a command number with a body holding the new name string.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_CHANGE_NAME
    {
        public int cmd;
        public CS_CMD_CHANGE_NAME_body body;
    }

    [Serializable]
    public class CS_CMD_CHANGE_NAME_body
    {
        public string name;
    }
}
