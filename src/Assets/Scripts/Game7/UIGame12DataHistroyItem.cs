/*
 * Popup that shows the details of one bet record. Init hooks up the close button and hides the
 * popup. InitBefor fills in the period and type and empties the list while the detail reply is
 * awaited. SetData then builds one text row per bet from mItemPrefab under mItemContent and shows
 * the popup. Init has to run first, or the close button does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game12
{
    /// <summary>
    /// 一条下注记录的明细: 期号, 类型, 开出的球, 每一注
    /// </summary>
    public class UIGame12DataHistroyItem : MonoBehaviour
    {
        [SerializeField]
        private Text mPeriodeText;
        [SerializeField]
        private Text mTypeText;
        [SerializeField]
        private Text mBallText;
        [SerializeField]
        private GameObject mItemContent;
        [SerializeField]
        private GameObject mItemPrefab;
        [SerializeField]
        private Button mCloseButton;

        public void Init()
        {
            mCloseButton.onClick.AddListener(Close);
            Close();
        }

        /// <summary>
        /// 查询前: 记下是哪一期哪一类
        /// </summary>
        public void InitBefor(int periode, string type)
        {
            mPeriodeText.text = periode.ToString();
            mTypeText.text = type;
            // The ball text is cleared so that an earlier record's ball doesn't show while the
            // reply is awaited.
            mBallText.text = string.Empty;
            ClearItems();
        }

        public void SetData(RouletteProto.oneBet[] betLists, int ball, string gameId)
        {
            ClearItems();
            mBallText.text = LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_HISTORY_BALL) + ball;
            // betLists must not be null. An empty array shows only the ball line.
            for (int i = 0; i < betLists.Length; i++)
            {
                GameObject item = Instantiate(mItemPrefab, mItemContent.transform);
                item.name = i.ToString();
                item.SetActive(true);
                // The localization key is KEY_GAME7_ODDS_STRAIGHT plus betType. For example,
                // betType 2 reads the key two places after STRAIGHT, so the key order has to
                // follow the odds type numbering.
                string type = LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_ODDS_STRAIGHT + betLists[i].betType);
                item.GetComponent<Text>().text = type + " " + betLists[i].betStart + ": " + MoneyUtil.FormatMoney(betLists[i].betCount);
            }
            gameObject.SetActive(true);
        }

        private void ClearItems()
        {
            // Destroy takes effect at the end of the frame, so until then the old rows still sit
            // under mItemContent next to the new ones that SetData adds.
            for (int i = mItemContent.transform.childCount - 1; i >= 0; i--)
            {
                Destroy(mItemContent.transform.GetChild(i).gameObject);
            }
        }

        private void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
