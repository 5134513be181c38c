using UnityEngine;

namespace PointGame
{
    /// <summary>
    /// 聊天页: 牌桌的代码不打开它, 也不从它发聊天 (座位上的气泡由聊天的核心送来); 这里只有牌桌的出牌记录用到的状态
    /// </summary>
    public class UIPointChatPage : MonoBehaviour
    {
        public enum HistoryState
        {
            UnDone,
        }
    }
}
