using UnityEngine;

namespace PointGame
{
    /// <summary>
    /// 聊天页: 聊天在 Texas 的 issue 里写; 这里只有牌桌的出牌记录用到的状态
    /// </summary>
    public class UIPointChatPage : MonoBehaviour
    {
        public enum HistoryState
        {
            UnDone,
        }
    }
}
