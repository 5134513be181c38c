using System;

namespace ClientProto
{
    /// <summary>
    /// 房间里发一条聊天 (表情或短语), 服务器转给房间里的人 (SC_CMD_CHAT)
    /// </summary>
    [Serializable]
    public class CS_CMD_CHAT
    {
        public int cmd;
        public CS_CMD_CHAT_body body;
    }

    [Serializable]
    public class CS_CMD_CHAT_body
    {
        public ChatContent content;
    }

    /// <summary>
    /// 聊天内容: type 3 是表情 (tent 为表情名), 其它是文字
    /// </summary>
    [Serializable]
    public class ChatContent
    {
        public int type;
        public string tent;
    }
}
