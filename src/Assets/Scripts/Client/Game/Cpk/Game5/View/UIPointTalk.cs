using UnityEngine;

namespace PointGame
{
    /// <summary>
    /// 座位上的聊天气泡: 一句话或一个表情 (按名字从表情图里找), 即各牌桌共用的气泡 UIGame4Talk
    /// </summary>
    public class UIPointTalk : UIGame4Talk
    {
        public void OnShowTalk(bool bCustomizeEmoji, string text, Sprite[] emojiSprite)
        {
            ShowTalk(bCustomizeEmoji, text, emojiSprite);
        }
    }
}
