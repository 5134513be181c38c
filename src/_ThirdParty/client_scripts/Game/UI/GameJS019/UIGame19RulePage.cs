/*
 * Rule page that writes each odds entry as "x" followed by its value into the matching text slot,
 * and on close asks the root to close the page if a root instance exists.
 */
using SuperDragonProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    /// <summary>
    /// 超级龙的规则页: 各种赢法的赔付倍数; 关闭回到机台
    /// </summary>
    internal sealed class UIGame19RulePage : MonoBehaviour
    {
        [SerializeField]
        private Text[] m_OddsTexts;
        [SerializeField]
        private Button m_CloseButton;

        private void Start()
        {
            m_CloseButton.onClick.AddListener(OnCloseClick);
        }

        internal void SetValue(GameOddsUnit[] odds)
        {
            for (int i = 0; i < m_OddsTexts.Length; i++)
            {
                // Slots past the end of the odds list, or all slots when odds is null, are
                // blanked; a value of 5 shows as x5.
                m_OddsTexts[i].text = odds != null && i < odds.Length ? "x" + odds[i].odds : string.Empty;
            }
        }

        private void OnCloseClick()
        {
            if (UIGame19Root.Instance != null)
            {
                UIGame19Root.Instance.ControlRulePageViewClose();
            }
        }
    }
}
