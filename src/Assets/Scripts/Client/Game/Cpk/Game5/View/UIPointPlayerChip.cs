using UnityEngine;

namespace PointGame
{
    /// <summary>
    /// 座位前的开局筹码 (UIPointPlayer 只用到它的种类)
    /// </summary>
    public class UIPointPlayerChip : MonoBehaviour
    {
        public enum ChipType
        {
        }
    }
}
