using UnityEngine;
using UnityEngine.UI;

namespace Valravik
{
    /// <summary>
    /// 座位旁显示这个玩家已知没有的点数 (过牌时服务器告知)
    /// </summary>
    internal class UIGame42PlayerLack : MonoBehaviour
    {
        [SerializeField]
        private Image[] m_LackImgAry;

        /// <summary>
        /// Slots are filled in order with the first values. Extra values are dropped and unused
        /// slots are hidden, so null hides every slot.
        /// </summary>
        internal void SetLackDice(int[] lackDice)
        {
            int count = lackDice == null ? 0 : Mathf.Min(lackDice.Length, m_LackImgAry.Length);
            for (int i = 0; i < count; i++)
            {
                m_LackImgAry[i].sprite = UIGame42ResHelper.Instance.GetLackPointByValue(lackDice[i]);
                m_LackImgAry[i].gameObject.SetActive(true);
            }
            for (int i = count; i < m_LackImgAry.Length; i++)
            {
                m_LackImgAry[i].gameObject.SetActive(false);
            }
        }
    }
}
