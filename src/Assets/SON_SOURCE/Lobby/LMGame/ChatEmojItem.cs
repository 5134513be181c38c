using System;

namespace LMGame
{
    /// <summary>
    /// 聊天表情表的一行: 哪个游戏的聊天页列出它, 表情的图名
    /// </summary>
    [Serializable]
    public class ChatEmojItem
    {
        public string mGameId;
        public string mEmojName;
    }
}
