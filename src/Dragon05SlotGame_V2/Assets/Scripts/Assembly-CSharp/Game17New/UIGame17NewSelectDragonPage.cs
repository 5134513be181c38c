/*
 * Each dragon button asks the root to send a selection for the dragon type at the same index, and
 * the page changes nothing itself on a click. The caller reports the outcome through two other
 * calls: SetAllowSelectTime shows the remaining count, and PlayDragonAni shows the chosen name,
 * waits DragonAniTime seconds and then runs the callback.
 */
using System;
using System.Collections;
using Evrolia;
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    /// <summary>
    /// 新版五龙的选龙页 (百搭龙): 五条龙, 点一条请服务器选它; 服务器选定后亮出那条龙, 显示还能选几次
    /// </summary>
    internal sealed class UIGame17NewSelectDragonPage : MonoBehaviour
    {
        [SerializeField]
        private Button[] m_DragonButtons;
        [SerializeField]
        private Text m_SelectedDragonText;
        [SerializeField]
        private Text m_AllowTimesText;

        private void Start()
        {
            for (int i = 0; i < m_DragonButtons.Length; i++)
            {
                // A C# `for` loop shares one variable across iterations, so the loop index is
                // copied here. Without the copy, every button's lambda would pass
                // m_DragonButtons.Length.
                int index = i;
                m_DragonButtons[i].onClick.AddListener(() => OnDragonClick(index));
            }
        }

        private void OnDragonClick(int index)
        {
            // A button whose index falls outside DragonType is ignored, and nothing is sent while
            // no root instance exists.
            if (index < 0 || index >= Game17Const.DragonType.Length || UIGame17NewRoot.GetInstance() == null)
            {
                return;
            }
            UIGame17NewRoot.GetInstance().SendSelectDragon(Game17Const.DragonType[index]);
        }

        internal void SetAllowSelectTime(int count)
        {
            m_AllowTimesText.text = count.ToString();
        }

        /// <summary>亮出选中的龙, 动画完回调</summary>
        internal void PlayDragonAni(string wildName, Action onFinish)
        {
            m_SelectedDragonText.text = wildName;
            // The callback runs only after the wait ends. If this object is disabled first, Unity
            // stops the coroutine and onFinish never runs.
            StartCoroutine(DragonAni(onFinish));
        }

        private IEnumerator DragonAni(Action onFinish)
        {
            yield return new WaitForSeconds(Game17Const.DragonAniTime);
            if (onFinish != null)
            {
                onFinish();
            }
        }
    }
}
