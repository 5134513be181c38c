/*
 * One reel cell. The sprite property reads and writes the icon image directly, and
 * HideSpecialCount deactivates the special-symbol counter object.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    /// <summary>
    /// 滚轴上的一格图标, 带着特殊图标的计数
    /// </summary>
    internal sealed class UIGame19ScrollWhirlItem : MonoBehaviour
    {
        [SerializeField]
        private Image m_Icon;
        [SerializeField]
        private GameObject m_SpecialCount;

        internal Sprite sprite
        {
            get { return m_Icon.sprite; }
            set { m_Icon.sprite = value; }
        }

        internal void HideSpecialCount()
        {
            m_SpecialCount.SetActive(false);
        }
    }
}
