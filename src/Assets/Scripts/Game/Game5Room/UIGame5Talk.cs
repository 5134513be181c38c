using UnityEngine;

namespace Game5
{
    /// <summary>
    /// 座位上的聊天气泡: 聊天在 Texas 的 issue 里写, 这里只让 UIGame5Player 编译
    /// </summary>
    public class UIGame5Talk : MonoBehaviour
    {
        public void TalkByParam(bool isLoadRes, string resName, Sprite[] sprites)
        {
        }
    }
}
