/*
 * Wires the bottom control panel of the dragon machine to the shared UIGame19Root and offers
 * setters that mirror game state on the buttons. MyStart must run once before any click works,
 * because it registers every listener, and AddListener does not skip repeats, so a second call
 * would fire each handler twice. Apart from the chip-panel toggle, the registered clicks forward
 * to UIGame19Root.Instance, which each lambda reads at click time rather than storing. The
 * remaining methods only switch visibility, interactability and label text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    /// <summary>
    /// 超级龙机台下方的按钮: 押注 (筹码, 加减), 自动次数, 每个滚轴下的停轴按钮, 规则, 刷新余额, 返回
    /// </summary>
    internal sealed class UIGame19Button : MonoBehaviour
    {
        /// <summary>
        /// Root shown while the local player plays; ShowMyNormalButton and ShowAudienceNormalButton
        /// keep this root and m_AudienceButtonRoot mutually exclusive.
        /// </summary>
        [SerializeField]
        private GameObject m_MyButtonRoot;
        [SerializeField]
        private GameObject m_AudienceButtonRoot;

        // 押注: 当前押注 (点开筹码面板), 筹码面板, 加一档, 减一档
        [SerializeField]
        private Button m_ChipNowButton;
        [SerializeField]
        private Text m_ChipNowText;
        [SerializeField]
        private GameObject m_ChipRoot;
        [SerializeField]
        private Button[] m_ChipButtons;
        [SerializeField]
        private Text[] m_ChipTexts;
        [SerializeField]
        private Button m_BetAddButton;
        [SerializeField]
        private Button m_BetMinusButton;

        // 自动: 次数按钮, 停止自动, 剩下的次数
        [SerializeField]
        private Button[] m_AutoButtons;
        /// <summary>
        /// Counts are matched to m_AutoButtons by index, and MyStart reads m_AutoTimes[i] for each
        /// button, so this array must be at least as long as m_AutoButtons. Values set in the
        /// Inspector replace the default 10, 20, 50, 100.
        /// </summary>
        [SerializeField]
        private int[] m_AutoTimes = { 10, 20, 50, 100 };
        [SerializeField]
        private Button m_StopAutoButton;
        [SerializeField]
        private Text m_AutoText;

        // 停轴 (幸运) 按钮和停住的标记, 每个滚轴一个
        [SerializeField]
        private GameObject m_LuckRoot;
        /// <summary>
        /// Button i passes i to CommonGameClickButton.
        /// </summary>
        [SerializeField]
        private Button[] m_ReelButtons;
        /// <summary>
        /// Mark i is lit when i appears in the list given to InitFrozen.
        /// </summary>
        [SerializeField]
        private GameObject[] m_FrozenMarks;

        [SerializeField]
        private Button m_SkipButton;
        [SerializeField]
        private Button m_RuleButton;
        [SerializeField]
        private Button m_RefreshButton;
        [SerializeField]
        private Button m_BackButton;
        [SerializeField]
        private Button m_WhirlButton;

        internal void MyStart()
        {
            m_ChipNowButton.onClick.AddListener(() => m_ChipRoot.SetActive(!m_ChipRoot.activeSelf));
            for (int i = 0; i < m_ChipButtons.Length; i++)
            {
                // Copy the loop variable so each lambda keeps its own index; a for-loop shares one
                // i across iterations, so capturing i directly would make every chip send the
                // final value of i.
                int index = i;
                m_ChipButtons[i].onClick.AddListener(() => OnChipClick(index));
            }
            // Passes 1 or -1 as the step to PlayerChgBetAddOrMinsOne.
            m_BetAddButton.onClick.AddListener(() => UIGame19Root.Instance.PlayerChgBetAddOrMinsOne(1));
            m_BetMinusButton.onClick.AddListener(() => UIGame19Root.Instance.PlayerChgBetAddOrMinsOne(-1));
            for (int i = 0; i < m_AutoButtons.Length; i++)
            {
                // The count is read once, when the listener is registered, so changing m_AutoTimes
                // later does not change a button; with the defaults, button 2 passes 50 to
                // ProcessAuto.
                int times = m_AutoTimes[i];
                m_AutoButtons[i].onClick.AddListener(() => UIGame19Root.Instance.ProcessAuto(times));
            }
            m_StopAutoButton.onClick.AddListener(() => UIGame19Root.Instance.StopAutoGame());
            for (int i = 0; i < m_ReelButtons.Length; i++)
            {
                // Same per-iteration copy as for the chips, so reel button 3 passes 3.
                int reel = i;
                m_ReelButtons[i].onClick.AddListener(() => UIGame19Root.Instance.CommonGameClickButton(reel));
            }
            m_SkipButton.onClick.AddListener(() => UIGame19Root.Instance.JumpScrollWhirl());
            m_RuleButton.onClick.AddListener(() => UIGame19Root.Instance.ControlRulePageViewOpen());
            m_RefreshButton.onClick.AddListener(() => UIGame19Root.Instance.RequestRefreshBalance());
            m_BackButton.onClick.AddListener(() => UIGame19Root.Instance.OnBackButtonClick());
        }

        private void OnChipClick(int index)
        {
            // Choosing a chip closes the panel, then passes the chip's position in the panel, not
            // its bet value, to PlayerChgBet.
            m_ChipRoot.SetActive(false);
            UIGame19Root.Instance.PlayerChgBet(index);
        }

        /// <summary>横竖屏切换按钮</summary>
        internal void RefreshWhirlButton(bool show)
        {
            m_WhirlButton.gameObject.SetActive(show);
        }

        /// <summary>押注和自动按钮能不能点 (转动时不能)</summary>
        internal void LockGameButton(bool canClick)
        {
            // Only bet and auto controls are locked; reel, skip, stop-auto, rule, refresh and back
            // buttons keep their current state.
            m_ChipNowButton.interactable = canClick;
            m_BetAddButton.interactable = canClick;
            m_BetMinusButton.interactable = canClick;
            for (int i = 0; i < m_AutoButtons.Length; i++)
            {
                m_AutoButtons[i].interactable = canClick;
            }
        }

        /// <summary>自动: 开着时显示剩下的次数和停止按钮</summary>
        internal void ChgAuto(bool isAuto, int times, bool isSpinning)
        {
            m_StopAutoButton.gameObject.SetActive(isAuto);
            // Turning auto off blanks the count instead of showing zero.
            m_AutoText.text = isAuto ? times.ToString() : string.Empty;
        }

        internal void SetChipNowShow()
        {
            // Reads the bet from the root on each call, so call it after LocalNowBet changes to
            // keep the label current.
            m_ChipNowText.text = UIGame19Root.Instance.LocalNowBet.ToString();
        }

        internal void SetChipHideView()
        {
            m_ChipRoot.SetActive(false);
        }

        /// <summary>筹码面板: 每档押注一个 (服务器的押注是显示的十倍)</summary>
        internal void InitChipButton(int[] bets)
        {
            // Loops over the buttons, not the bets: buttons past the end of bets are hidden, bets
            // past the last button get none, and null bets hides every chip.
            for (int i = 0; i < m_ChipButtons.Length; i++)
            {
                bool has = bets != null && i < bets.Length;
                m_ChipButtons[i].gameObject.SetActive(has);
                // Dividing by 10f gives a float, so a bet of 25 shows as 2.5 and 100 shows as 10.
                m_ChipTexts[i].text = has ? (bets[i] / 10f).ToString() : string.Empty;
            }
        }

        /// <summary>停住的滚轴 (null 为都没停)</summary>
        internal void InitFrozen(int[] heldReels)
        {
            for (int i = 0; i < m_FrozenMarks.Length; i++)
            {
                // A mark is on only if its index is listed; order and duplicates in heldReels do
                // not matter and numbers outside the mark range are ignored, so {0, 2} lights
                // marks 0 and 2.
                m_FrozenMarks[i].SetActive(heldReels != null && System.Array.IndexOf(heldReels, i) >= 0);
            }
        }

        internal void ShowMyNormalButton()
        {
            m_MyButtonRoot.SetActive(true);
            m_AudienceButtonRoot.SetActive(false);
        }

        internal void ShowAudienceNormalButton()
        {
            m_MyButtonRoot.SetActive(false);
            m_AudienceButtonRoot.SetActive(true);
        }

        internal void ChgLuckButton(bool show)
        {
            m_LuckRoot.SetActive(show);
        }

        /// <summary>回到一局开始前: 停住的标记清掉</summary>
        internal void ResetGameButton(bool reset)
        {
            // False leaves the marks as they are; true clears them all through InitFrozen(null).
            if (reset)
            {
                InitFrozen(null);
            }
        }
    }
}
