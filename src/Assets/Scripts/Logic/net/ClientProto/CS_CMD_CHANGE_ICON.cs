/*
 * Change-icon request: a command number with a body holding the new icon string.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class CS_CMD_CHANGE_ICON
    {
        public int cmd;
        public CS_CMD_CHANGE_ICON_body body;
    }

    [Serializable]
    public class CS_CMD_CHANGE_ICON_body
    {
        public string icon;
    }
}
