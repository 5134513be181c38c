/*
 * Holds sprite arrays assigned in the inspector and exposes them through a static Instance set in
 * Awake. Lookups therefore work only after that object has awoken, and the last one to wake
 * replaces any earlier one.
 */
using DG.Tweening;
using UnityEngine;
namespace Valravik
{
    class UIGame42ResHelper : MonoBehaviour
    {
        internal static UIGame42ResHelper Instance { get; private set; }
        [SerializeField] private Sprite[] m_CardPoint;
        [SerializeField] private Sprite[] m_LackPoint;
        [SerializeField] private Sprite[] mEmojAllSpriteLists;
        [SerializeField] private Sprite[] m_CardOpenSpt;

        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// The index is 1-based: with 13 sprites, value 1 returns element 0 and 13 returns element
        /// 12, while 0 or 14 returns null.
        /// </summary>
        internal Sprite GetPointByValue(int value)
        {
            if (m_CardPoint.Length == 0)
            {
                return null;
            }

            if (value <= 0 || value > m_CardPoint.Length)
            {
                return null;
            }

            return m_CardPoint[value - 1];
        }

        /// <summary>
        /// Unlike GetPointByValue, the index is 0-based: with 5 sprites, value 0 returns element 0
        /// and value 5 returns null.
        /// </summary>
        internal Sprite GetLackPointByValue(int value)
        {
            if (m_LackPoint.Length == 0)
            {
                return null;
            }
            
            if (value < 0 || value >= m_LackPoint.Length)
            {
                return null;
            }

            return m_LackPoint[value];
        }

        /// <summary>
        /// Returns the serialized array itself, so a caller that changes its elements changes what
        /// every other caller sees.
        /// </summary>
        internal Sprite[] GetEmojAllSpriteList()
        {
            return mEmojAllSpriteLists;
        }
        internal Sprite[] GetCardOpenSpt()
        {
            return m_CardOpenSpt;
        }
    }
}
