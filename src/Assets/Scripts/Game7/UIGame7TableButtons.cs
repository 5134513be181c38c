/*
 * Wires the table's betting and data-page buttons to UIGame7Root and keeps their highlights and
 * enabled states in step. MyStart registers the click handlers once and hides the amount keypad.
 * Init then labels the chip buttons from the table's denominations and selects the first one. A
 * chip pick, either a preset button or a keypad amount, lights one "select" marker and passes the
 * amount to UIGame7Root.SetOneChips. The three Set...BetButtonShow calls switch which bet actions
 * are clickable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// 桌上的按钮: 筹码 (自定义筹码用键盘输入), 加倍, 撤销, 清除, 重复, 确认; 记录/统计/赔率/限红页, 离开
    /// </summary>
    public class UIGame7TableButtons : MonoBehaviour
    {
        [SerializeField]
        private GameObject mBetButtonsRoot;
        [SerializeField]
        private Button[] mChipsButtons;
        [SerializeField]
        private Button mInputChipsButton;
        [SerializeField]
        private UIGame7TableInputChips mInputChips;
        [SerializeField]
        private Button m2XButton;
        [SerializeField]
        private Button mUndoButton;
        [SerializeField]
        private Button mClearButton;
        [SerializeField]
        private Button mSameButton;
        [SerializeField]
        private Button mConfirmButton;
        [SerializeField]
        private Button mHistoryButton;
        [SerializeField]
        private Button mStatisticButton;
        [SerializeField]
        private Button mPayoutButton;
        [SerializeField]
        private Button mLimitButton;
        [SerializeField]
        private Button mLeaveButton;

        /// <summary>
        /// Chip denominations by button index. It starts empty and Init replaces it, with null
        /// becoming an empty array.
        /// </summary>
        private long[] mChips = new long[0];

        public void MyStart()
        {
            for (int i = 0; i < mChipsButtons.Length; i++)
            {
                // Copied on each pass so every listener keeps its own index. Without the copy, the
                // lambdas would share the single loop variable.
                int index = i;
                mChipsButtons[i].onClick.AddListener(() => HandleChipsClick(index));
            }
            mInputChipsButton.onClick.AddListener(HandleInputChipsClick);
            mInputChips.Init();
            // The keypad reports a confirmed amount back through this callback. The keypad stays
            // hidden until the custom chip button opens it.
            mInputChips.onInputOk = HandleInputChipsOk;
            mInputChips.gameObject.SetActive(false);
            m2XButton.onClick.AddListener(() => UIGame7Root.Instance.Send2XBet());
            mUndoButton.onClick.AddListener(() => UIGame7Root.Instance.SendUndoBet());
            mClearButton.onClick.AddListener(() => UIGame7Root.Instance.SendClearBet());
            mSameButton.onClick.AddListener(() => UIGame7Root.Instance.SendSameBet());
            mConfirmButton.onClick.AddListener(() => UIGame7Root.Instance.SendConfirmBet());
            // These page names are the same strings that ShowDataClickImg compares.
            mHistoryButton.onClick.AddListener(() => UIGame7Root.Instance.SendDataRequest("历史"));
            mStatisticButton.onClick.AddListener(() => UIGame7Root.Instance.SendDataRequest("统计"));
            mPayoutButton.onClick.AddListener(() => UIGame7Root.Instance.HandlePayoutClick());
            mLimitButton.onClick.AddListener(() => UIGame7Root.Instance.HandleLimitClick());
            mLeaveButton.onClick.AddListener(() => UIGame7Root.Instance.SendLeaveRequest());
        }

        /// <summary>
        /// 桌子的筹码面额; 先选第一个
        /// </summary>
        public void Init(long[] blindShow)
        {
            mChips = blindShow ?? new long[0];
            for (int i = 0; i < mChipsButtons.Length; i++)
            {
                // Buttons past the denomination count are hidden. For example, five buttons with
                // three chips show buttons 0 to 2 with labels and hide buttons 3 and 4, so every
                // visible button's index is a valid mChips index.
                mChipsButtons[i].gameObject.SetActive(i < mChips.Length);
                if (i < mChips.Length)
                {
                    mChipsButtons[i].GetComponentInChildren<Text>().text = UIGame7Config.GetKg(mChips[i]);
                }
            }
            // With no denominations, no chip is selected and UIGame7Root is given no amount.
            if (mChips.Length > 0)
            {
                SelectChips(0);
                UIGame7Root.Instance.SetOneChips(mChips[0]);
            }
        }

        private void HandleChipsClick(int index)
        {
            PlayClick();
            SelectChips(index);
            UIGame7Root.Instance.SetOneChips(mChips[index]);
        }

        private void HandleInputChipsClick()
        {
            PlayClick();
            mInputChips.gameObject.SetActive(true);
            mInputChips.OpenPage();
        }

        private void HandleInputChipsOk(long a)
        {
            // The keypad amount becomes the custom button's label. Passing -1 clears every preset
            // button's marker and lights the custom one.
            mInputChipsButton.GetComponentInChildren<Text>().text = UIGame7Config.GetKg(a);
            SelectChips(-1);
            UIGame7Root.Instance.SetOneChips(a);
        }

        // 选中的筹码亮起 (-1: 自定义筹码)
        private void SelectChips(int index)
        {
            for (int i = 0; i < mChipsButtons.Length; i++)
            {
                // Each chip button, and the custom button, needs a child named "select". Only the
                // button matching the index is lit.
                mChipsButtons[i].transform.Find("select").gameObject.SetActive(i == index);
            }
            mInputChipsButton.transform.Find("select").gameObject.SetActive(index == -1);
        }

        /// <summary>还没下注: 只能重复上一局</summary>
        public void SetStartBetButtonShow()
        {
            SetBetButtons(false, true);
        }

        /// <summary>有未确认的注: 加倍, 撤销, 清除, 确认</summary>
        public void SetMidBetButtonShow()
        {
            SetBetButtons(true, false);
        }

        /// <summary>已确认或不能下注</summary>
        public void SetEndBetButtonShow()
        {
            SetBetButtons(false, false);
        }

        /// <summary>
        /// hasBet drives double, undo, clear and confirm together, and canSame drives only repeat.
        /// The three states are: start (repeat only), mid (everything except repeat) and end
        /// (nothing).
        /// </summary>
        private void SetBetButtons(bool hasBet, bool canSame)
        {
            m2XButton.interactable = hasBet;
            mUndoButton.interactable = hasBet;
            mClearButton.interactable = hasBet;
            mConfirmButton.interactable = hasBet;
            mSameButton.interactable = canSame;
        }

        public void ShowButtons(bool isTween)
        {
            mBetButtonsRoot.SetActive(true);
        }

        public void HideButtons(bool isTween)
        {
            mBetButtonsRoot.SetActive(false);
            // Hiding the bet buttons also closes an open keypad.
            mInputChips.gameObject.SetActive(false);
        }

        /// <summary>
        /// 打开的资料页的按钮亮起 ("历史", "统计", "赔率", "限制"; 空为都不亮)
        /// </summary>
        public void ShowDataClickImg(string a)
        {
            // Exact match on the page name. Any other value, such as an empty string, turns all
            // four markers off.
            mHistoryButton.transform.Find("select").gameObject.SetActive(a == "历史");
            mStatisticButton.transform.Find("select").gameObject.SetActive(a == "统计");
            mPayoutButton.transform.Find("select").gameObject.SetActive(a == "赔率");
            mLimitButton.transform.Find("select").gameObject.SetActive(a == "限制");
        }

        private void PlayClick()
        {
            // The path comes from LocManager.GetAssetAudioPath, which lowercases the asset name.
            SoundManager.Instance.PlaySound(LMMonoSingleton<LocManager>.Instance.GetAssetAudioPath(DefaultAssetName.ROULETTE_CLICK2));
        }
    }
}
