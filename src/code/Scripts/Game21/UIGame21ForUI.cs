/*
 * Drives the bird game's machine UI: its buttons raise three callbacks instead of acting
 * themselves, and the rest are setters and timed coroutines for the game code to call. Init must
 * run once before clicks work; it registers the listeners, hides the bet menu and hides the three
 * overlays. Each coroutine shows an overlay or moves the fly object, waits
 * Game_21Config.fLevelChangeTime, then hides or moves it again, so a caller that yields on them
 * waits that long per step.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Game21
{
    /// <summary>
    /// 鸟派对机台的界面: 押注 (加减, 押注菜单), 关卡和收集进度, 免费游戏次数, 赢分, 局号, 房间号, 退出按钮;
    /// 换关, 关卡奖励, 免费游戏和总赢分的展示
    /// </summary>
    class UIGame21ForUI : MonoBehaviour
    {
        /// <summary>
        /// Callbacks set by the owner; while one is null its buttons do nothing, because Raise and
        /// RaiseBet skip null.
        /// </summary>
        internal Action onBackEvent;
        /// <summary>
        /// Receives a bet-menu position counted from 0, not a bet value.
        /// </summary>
        internal Action<int> onBetChangeByMenuEvent;
        /// <summary>
        /// Receives a step: 1 from the add button, -1 from the minus button.
        /// </summary>
        internal Action<int> onBetChangeBySideBtnEvent;

        [SerializeField]
        private Button m_EscButton;
        [SerializeField]
        private Text m_BetText;
        [SerializeField]
        private Button m_BetAddButton;
        [SerializeField]
        private Button m_BetMinusButton;
        [SerializeField]
        private Button m_BetMenuButton;
        [SerializeField]
        private GameObject m_BetMenuRoot;
        [SerializeField]
        private Button[] m_BetMenuButtons;
        [SerializeField]
        private Text[] m_BetMenuTexts;
        [SerializeField]
        private Text m_LevelText;
        [SerializeField]
        private Text m_LevelCountText;
        [SerializeField]
        private GameObject m_FreeGameRoot;
        [SerializeField]
        private Text m_FreeGameText;
        [SerializeField]
        private Text m_FreeGameOverrideText;
        [SerializeField]
        private Text m_TotalText;
        [SerializeField]
        private Text m_WinText;
        [SerializeField]
        private Text m_PeriodeText;
        [SerializeField]
        private Text m_RoomIdText;
        [SerializeField]
        private GameObject m_MyButtonRoot;
        // 关卡奖励, 换关, 免费游戏飞入, 总赢分的展示
        [SerializeField]
        private GameObject m_LevelWinRoot;
        [SerializeField]
        private Text m_LevelWinText;
        [SerializeField]
        private GameObject m_LevelRollRoot;
        [SerializeField]
        private Text m_LevelRollText;
        [SerializeField]
        private RectTransform m_FlyObject;
        [SerializeField]
        private GameObject m_WinTotalRoot;
        [SerializeField]
        private Text m_WinTotalText;

        internal void Init()
        {
            // The callback fields are read at click time, so callbacks assigned after Init still
            // fire.
            m_EscButton.onClick.AddListener(() => Raise(onBackEvent));
            m_BetAddButton.onClick.AddListener(() => RaiseBet(onBetChangeBySideBtnEvent, 1));
            m_BetMinusButton.onClick.AddListener(() => RaiseBet(onBetChangeBySideBtnEvent, -1));
            m_BetMenuButton.onClick.AddListener(() => m_BetMenuRoot.SetActive(!m_BetMenuRoot.activeSelf));
            for (int i = 0; i < m_BetMenuButtons.Length; i++)
            {
                // Per-iteration copy so each menu button sends its own index instead of the loop's
                // final value.
                int index = i;
                m_BetMenuButtons[i].onClick.AddListener(() => RaiseBet(onBetChangeByMenuEvent, index));
            }
            // The menu starts hidden; the menu button toggles it, and picking an entry does not
            // close it, OnBetVisita does.
            m_BetMenuRoot.SetActive(false);
            OnGameClear();
        }

        private static void Raise(Action action)
        {
            if (action != null)
            {
                action();
            }
        }

        private static void RaiseBet(Action<int> action, int value)
        {
            if (action != null)
            {
                action(value);
            }
        }

        internal void OnBetChange(int bet)
        {
            m_BetText.text = MoneyUtil.FormatMoney(bet);
        }

        /// <summary>押注菜单: 每档押注一个按钮</summary>
        internal void OnBetChangeArray(int[] bets)
        {
            // Loops over the buttons: buttons past the end of bets are hidden, extra bets get no
            // button and null hides them all; values are money-formatted, not divided.
            for (int i = 0; i < m_BetMenuButtons.Length; i++)
            {
                bool has = bets != null && i < bets.Length;
                m_BetMenuButtons[i].gameObject.SetActive(has);
                m_BetMenuTexts[i].text = has ? MoneyUtil.FormatMoney(bets[i]) : string.Empty;
            }
        }

        /// <summary>押注改好了: 收起押注菜单</summary>
        internal void OnBetVisita()
        {
            m_BetMenuRoot.SetActive(false);
        }

        /// <summary>这一关收集到的图标 / 过关要的图标</summary>
        internal void OnLevelChange(int count, int total)
        {
            // Count and total joined with a slash, so 3 of 10 shows 3/10.
            m_LevelCountText.text = count + "/" + total;
        }

        internal void OnChangeGameStatus(GameStates state, int level)
        {
            // The free game panel shows only in enGameState_In_SmallGame and any other state hides
            // it; the level number is written either way.
            m_FreeGameRoot.SetActive(state == GameStates.enGameState_In_SmallGame);
            m_LevelText.text = level.ToString();
        }

        internal void OnFreeGameChange(int used, int total)
        {
            // Shown as used/total, so 2 of 8 shows 2/8.
            m_FreeGameText.text = used + "/" + total;
        }

        internal void OnFreeGameOverrideChange(int times)
        {
            m_FreeGameOverrideText.text = times.ToString();
        }

        internal void OnTotalChange(long total)
        {
            m_TotalText.text = MoneyUtil.FormatMoney(total);
        }

        internal void OnWinChange(long win)
        {
            m_WinText.text = MoneyUtil.FormatMoney(win);
        }

        internal void showTb(long periode)
        {
            // The period is written as a raw number with no money formatting.
            m_PeriodeText.text = periode.ToString();
        }

        internal void showRoomId(string roomId)
        {
            m_RoomIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_TEXT_ROOMID) + " " + roomId;
        }

        /// <summary>自己在玩才有押注的按钮</summary>
        internal void OnChangePlayer(bool isMyself)
        {
            m_MyButtonRoot.SetActive(isMyself);
        }

        internal void OnGameClear()
        {
            // Hides the three overlays but leaves the fly object, texts and counters as they are.
            m_LevelWinRoot.SetActive(false);
            m_LevelRollRoot.SetActive(false);
            m_WinTotalRoot.SetActive(false);
        }

        /// <summary>过关的奖励</summary>
        internal IEnumerator CoroutineDoLvelWin(int level, float score)
        {
            m_LevelWinRoot.SetActive(true);
            // The long cast drops the fraction before formatting, so a score of 12.9 shows as 12.
            m_LevelWinText.text = MoneyUtil.FormatMoney((long)score);
            yield return new WaitForSeconds(Game_21Config.fLevelChangeTime);
            m_LevelWinRoot.SetActive(false);
        }

        /// <summary>换关 (免费游戏当作最高一关的下一关)</summary>
        internal IEnumerator CoroutineDoLvelRoll(int fromLevel, int toLevel)
        {
            m_LevelRollRoot.SetActive(true);
            // Levels 3 and 4 give "3 > 4".
            m_LevelRollText.text = fromLevel + " > " + toLevel;
            yield return new WaitForSeconds(Game_21Config.fLevelChangeTime);
            m_LevelRollRoot.SetActive(false);
        }

        /// <summary>免费游戏的次数从收集处飞到免费游戏的位置</summary>
        internal IEnumerator CoroutineDoFreeGameOverride(int times, Vector3 from, Vector3 to)
        {
            // The object jumps rather than glides: it sits at from for the wait, then snaps to to.
            m_FlyObject.position = from;
            // Writes into the same text that OnFreeGameOverrideChange uses.
            m_FreeGameOverrideText.text = times.ToString();
            yield return new WaitForSeconds(Game_21Config.fLevelChangeTime);
            m_FlyObject.position = to;
        }

        /// <summary>免费游戏的总赢分</summary>
        internal IEnumerator CoroutineDoWinTotal(long total)
        {
            // If the coroutine is stopped during the wait, the overlay stays up until OnGameClear
            // hides it.
            m_WinTotalRoot.SetActive(true);
            m_WinTotalText.text = MoneyUtil.FormatMoney(total);
            yield return new WaitForSeconds(Game_21Config.fLevelChangeTime);
            m_WinTotalRoot.SetActive(false);
        }
    }
}
