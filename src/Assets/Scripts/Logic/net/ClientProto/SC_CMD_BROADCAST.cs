/*
 * Broadcast: a command number plus a body with one msg string; any game-id prefix is part of that
 * string, not a separate field.
 */
using System;

namespace ClientProto
{
    /// <summary>
    /// 广播: msg 以游戏号开头, "0" 开头的发给所有人
    /// </summary>
    [Serializable]
    public class SC_CMD_BROADCAST
    {
        public int cmd;
        public SC_CMD_BROADCAST_body body;
    }

    [Serializable]
    public class SC_CMD_BROADCAST_body
    {
        public string msg;
    }
}
