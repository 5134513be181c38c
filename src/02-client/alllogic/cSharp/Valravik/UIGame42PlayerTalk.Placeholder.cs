using UnityEngine;

namespace Valravik
{
    /// <summary>
    /// 占位: 座位上的聊天气泡, 与加扎普的聊天 (UIGame42ChatEmotionItem.cs, UIGame42ChatShortMsgItem.cs) 一起补上;
    /// 聊天的核心在德州的聊天里写, 在那之前什么也不显示
    /// </summary>
    internal class UIGame42PlayerTalk : MonoBehaviour
    {
        internal void PlayTalkShow(bool robot, string content, Sprite[] emojSprites)
        {
        }
    }
}
