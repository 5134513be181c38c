using System;

namespace ClientProto
{
    /// <summary>
    /// 聊天转发: 只有 RootForPointGame.bqbr 读的字段 (聊天在 Texas 的 issue 里写)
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
        public SC_CMD_CHAT_content content;
    }

    [Serializable]
    public class SC_CMD_CHAT_content
    {
        public int type;
        public string tent;
    }
}
