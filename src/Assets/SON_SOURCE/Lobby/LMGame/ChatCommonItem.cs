using System;

namespace LMGame
{
    /// <summary>
    /// 聊天短语表的一行: 哪个游戏的聊天页列出它, 短语的文本 key (LocKey 的数值)
    /// </summary>
    [Serializable]
    public class ChatCommonItem
    {
        public string mGameId;
        public int mLocID;
    }
}
