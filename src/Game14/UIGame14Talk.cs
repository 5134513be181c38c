using UnityEngine;

namespace Game14
{
    /// <summary>
    /// 座位上的聊天气泡: 一句话或一个表情 (按名字从表情图里找), 即各牌桌共用的气泡 UIGame4Talk
    /// </summary>
    public class UIGame14Talk : UIGame4Talk
    {
        /// <summary>
        /// Forwards straight to the shared bubble and adds no behaviour of its own.
        /// </summary>
        public void show(bool isExp, string chat, Sprite[] mChatData)
        {
            ShowTalk(isExp, chat, mChatData);
        }
    }
}
