/*
 * Turns effect objects on and off for the dragon machine; nothing here times an animation, it only
 * sets active flags on objects. NewClear switches off every fire, the fire-or-UL object and the
 * big-win light, but leaves the baffle object untouched.
 */
using UnityEngine;

namespace Game19
{
    /// <summary>
    /// 超级龙的帧动画: 赢的类型上的火焰, 大奖的闪光, 挡板打开
    /// </summary>
    internal sealed class UIGame19FrameAnimation : MonoBehaviour
    {
        internal enum AniType
        {
            Fire,
        }

        // 每个赢的类型 (赔付表一格) 一个火焰
        [SerializeField]
        private GameObject[] m_FireRoots;
        [SerializeField]
        private GameObject m_BigWinLight;
        [SerializeField]
        private GameObject m_BaffleRoot;
        [SerializeField]
        private GameObject m_FireOrULRoot;

        internal void NewClear()
        {
            for (int i = 0; i < m_FireRoots.Length; i++)
            {
                m_FireRoots[i].SetActive(false);
            }
            m_FireOrULRoot.SetActive(false);
            m_BigWinLight.SetActive(false);
        }

        /// <summary>在第 index 格播放这种动画; 没有这一格时 false</summary>
        internal bool atGameScene(int index, AniType aniType)
        {
            // Fire is the only AniType, so every call is handled by newFire.
            return newFire(index);
        }

        internal bool newFire(int index)
        {
            // An out-of-range index returns false and touches nothing; with four fire roots, -1 or
            // 4 fails and 0 to 3 light up.
            if (index < 0 || index >= m_FireRoots.Length)
            {
                return false;
            }
            m_FireRoots[index].SetActive(true);
            return true;
        }

        /// <summary>大奖: 闪光</summary>
        internal void squeezLight()
        {
            m_BigWinLight.SetActive(true);
        }

        internal void StopSqueezLight()
        {
            m_BigWinLight.SetActive(false);
        }

        internal void newBaffleOpen()
        {
            m_BaffleRoot.SetActive(false);
        }

        internal void newFireorUL()
        {
            m_FireOrULRoot.SetActive(true);
        }
    }
}
