/*
 * Chat reply: a command number plus a body that names the sender by playerId and reuses
 * ChatContent from CS_CMD_CHAT.
 */
using System;

namespace ClientProto
{
    /// <summary>
    /// 房间里某个玩家的聊天
    /// </summary>
    [Serializable]
    public class SC_CMD_CHAT
    {
        public int cmd;
        public SC_CMD_CHAT_body body;
    }

    [Serializable]
    public class SC_CMD_CHAT_body
    {
        public string playerId;
        public ChatContent content;
    }
}
