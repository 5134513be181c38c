using UnityEngine;

namespace PointGame
{
    /// <summary>
    /// 座位上的聊天气泡: 聊天在 Texas 的 issue 里写, 这里只让 UIPointPlayer 编译
    /// </summary>
    public class UIPointTalk : MonoBehaviour
    {
        public void OnShowTalk(bool bCustomizeEmoji, string text, Sprite[] emojiSprite)
        {
        }
    }
}
