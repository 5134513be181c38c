/*
 * Fills the last-hand history list from records held by the table root. InitPage returns early
 * while those records are absent, leaving the busy panel open. Once they exist, it closes the busy
 * panel, clears the old rows and adds one text row per occupied seat, with the name, the formatted
 * win and the hand cards. The close button is hooked only while the page is enabled.
 */
using DominoProto;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    /// <summary>
    /// 上一局的记录: 每个座位的名字, 输赢, 手牌
    /// </summary>
    public class UIPointHistoryPage : MonoBehaviour
    {
        [SerializeField]
        private Transform mListRoot;
        [SerializeField]
        private GameObject mItemPrefab;
        [SerializeField]
        private Button mCloseButton;

        /// <summary>
        /// 显示牌桌收到的记录; 还没收到时等它 (忙碌页开着)
        /// </summary>
        public void InitPage()
        {
            hisMemberInfo[] members = RootForPointGame.GetInstance().GetHistoryMembers();
            // Null means no records yet, so nothing is drawn and the busy panel stays open.
            if (members == null)
            {
                return;
            }
            MLPanelMgr.Close(MLPanelMgr.Busy);
            foreach (Transform child in mListRoot)
            {
                Destroy(child.gameObject);
            }
            foreach (hisMemberInfo member in members)
            {
                if (!member.bIsSet)
                {
                    continue;
                }
                GameObject item = Instantiate(mItemPrefab, mListRoot);
                // Rows are named by one-based seat number, so chair 0 becomes "1".
                item.name = (member.iChairId + 1).ToString();
                item.SetActive(true);
                item.GetComponent<Text>().text = member.name + "  " + MoneyUtil.FormatMoney(member.winJetton) + "  " + Point3DTestGame.GetScpHandCardStrByLogic_Code(member.handCards);
            }
        }

        private void OnEnable()
        {
            mCloseButton.onClick.AddListener(OnCloseClick);
        }

        private void OnDisable()
        {
            mCloseButton.onClick.RemoveListener(OnCloseClick);
        }

        private void OnCloseClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.CloseClick);
            MLPanelMgr.Close(MLPanelMgr.PointHistory);
        }
    }
}
