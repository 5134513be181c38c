using UnityEngine;

namespace Valravik
{
    /// <summary>
    /// 座位上的聊天气泡 (横屏, 竖屏各一个): 一句话或一个表情 (按名字从表情图里找), 即各牌桌共用的气泡 UIGame4Talk
    /// </summary>
    internal class UIGame42PlayerTalk : UIGame4Talk
    {
        /// <summary>
        /// This only forwards to the shared ShowTalk, where the emoji lookup happens.
        /// </summary>
        internal void PlayTalkShow(bool isEmoji, string content, Sprite[] emojSprites)
        {
            ShowTalk(isEmoji, content, emojSprites);
        }
    }
}
