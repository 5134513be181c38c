/*
 * Drives the bottom control bar of a slot-style game screen, keeping every control in two copies,
 * one for the horizontal (H) layout and one for the vertical (V) layout, and changing both
 * together. MyStart or InitButtons wires each button to a handler. Each handler plays a click
 * sound, consults the UIGame17NewRoot singleton for permission and then forwards the request to
 * it, so this class holds no game state of its own. The root pushes state back through
 * RefreshSpinState or RefreshButtonsState, the bet, gamble and bank setters, and SetBetMenuScores.
 * Auto-spin results leave through the onAutoClickCheck, onTurboClick and onAutoSelectClick
 * delegates.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game17New {
    /// <summary>
    /// MonoBehaviour whose serialized fields are assigned in the Inspector. Most handlers
    /// dereference them without a null check, so only m_RefreshButton and the auto-select and
    /// bet-menu prefabs and roots may be left empty.
    /// </summary>
    internal sealed class UIGame17NewButton : MonoBehaviour {
        // menu buttons
        [SerializeField] private Button m_RefreshButton;

        /// <summary>
        /// Menu panel for the horizontal layout. The mask object's activeSelf is used as the menu's
        /// open flag, and the root object is what gets scaled.
        /// </summary>
        [Header("Menu - H")] [SerializeField] private GameObject m_MenuRootGoH;
        [SerializeField] private GameObject m_MenuBtnMaskGoH;
        [SerializeField] private Button m_MenuBtnH;
        [SerializeField] private Button m_LeaveButtonH;
        [SerializeField] private Button m_MusicButtonH;
        [SerializeField] private Button m_BankButtonH;
        [SerializeField] private Button m_RuleBtnH;

        /// <summary>
        /// Running menu scale tweens, slot 0 for the H root and slot 1 for the V root. A slot is
        /// cleared when its tween completes, so a non-null slot means an animation is still in
        /// flight.
        /// </summary>
        private readonly Tweener[] _menuTw = new Tweener[2];
        /// <summary>
        /// Show and hide differ only in Y scale, so the menu folds vertically to zero height rather
        /// than being deactivated when closed.
        /// </summary>
        private readonly Vector3 _menuShow = new Vector3(1, 1, 1);
        private readonly Vector3 _menuHide = new Vector3(1, 0, 1);

        [Header("Menu - V")] [SerializeField] private GameObject m_MenuRootGoV;
        [SerializeField] private GameObject m_MenuBtnMaskGoV;
        [SerializeField] private Button m_MenuBtnV;
        [SerializeField] private Button m_LeaveButtonV;
        [SerializeField] private Button m_MusicButtonV;
        [SerializeField] private Button m_BankButtonV;
        [SerializeField] private Button m_RuleBtnV;

        // gamble
        [Header("Gamble")] [SerializeField] private Button m_GambleButtonH;
        [SerializeField] private Button m_GambleButtonV;

        // bet buttons
        [Header("Bet - H")] [SerializeField] private Button m_BetAddButtonH;
        [SerializeField] private Button m_BetCutButtonH;
        [SerializeField] private Button m_BetMenuButtonH;
        [SerializeField] private GameObject m_BetMenuRootH;
        [SerializeField] private GameObject m_BetMenuButtonPrefabH;
        [Header("Bet - V")] [SerializeField] private Button m_BetAddButtonV;
        [SerializeField] private Button m_BetCutButtonV;
        /// <summary>
        /// Bet menu buttons are indexed by position in the score array. The arrays only ever grow.
        /// The V array is sized to match but is only read, to hide surplus entries.
        /// </summary>
        private Button[] _BetMenuButtonsH;
        private Button[] _BetMenuButtonsV;

        [Header("Auto - H")] [SerializeField] private Button m_AutoButtonH;
        [SerializeField] private Text m_AutoTimesTxtH;
        [SerializeField] private GameObject m_AutoSelectRootGoH;
        [SerializeField] private GameObject m_AutoSelectItemPrefabH;
        /// <summary>
        /// Pooled auto-select entries, one per _spinCnt value. They are built once and then reused
        /// on later init calls.
        /// </summary>
        private readonly List<GameObject> _autoSelectItemCacheH = new List<GameObject>();
        [Header("Auto - V")] [SerializeField] private Button m_AutoButtonV;
        [SerializeField] private Text m_AutoTimesTxtV;
        [SerializeField] private GameObject m_AutoSelectRootGoV;
        [SerializeField] private GameObject m_AutoSelectItemPrefabV;
        private readonly List<GameObject> _autoSelectItemCacheV = new List<GameObject>();
        /// <summary>
        /// Set by the owner. OnAutoButtonClicked treats false as "open the auto-count picker" and
        /// true as "stop the running auto-spin".
        /// </summary>
        internal Func<bool> onAutoClickCheck;

        // turbo button
        [Header("Trubo")] [SerializeField] private Button m_TurboH;
        [SerializeField] private Button m_TurboV;
        /// <summary>
        /// Invoked after the root's CanUseTurbo check passes. The turbo state itself lives with the
        /// owner and comes back through RefreshSpinState.
        /// </summary>
        internal Action onTurboClick;

        // spin buttons
        [Header("Spin")] [SerializeField] private Button m_SpinButtonH;
        [SerializeField] private Button m_SpinButtonV;
        [SerializeField] private List<GameObject> m_SpinImgGoLstH = new List<GameObject>();
        [SerializeField] private List<GameObject> m_SpinImgGoLstV = new List<GameObject>();
        /// <summary>
        /// Auto-spin counts offered in the picker, in display order. The value itself, not its
        /// index, is passed to onAutoSelectClick.
        /// </summary>
        private readonly int[] _spinCnt = {999, 500, 200, 100, 50};
        /// <summary>
        /// Label used for an entry whose count is -1. No entry in _spinCnt is -1, so each entry
        /// currently shows its number.
        /// </summary>
        private readonly string _spinInfinity = "∞";
        /// <summary>
        /// Rotation tweens on the stop icon, slot 0 for H and slot 1 for V. They are killed at the
        /// start of every SetSpinButtonState call.
        /// </summary>
        private readonly Tweener[] _spinTurnTW = new Tweener[2];

        [Header("Free")] [SerializeField] private Button m_FreeGameButtonH;
        [SerializeField] private Button m_FreeGameButtonV;

        [Header("Special")] [SerializeField] private Button m_SpecialForSkipAniButtonH;
        [SerializeField] private Button m_SpecialForSkipAniButtonV;

        /// <summary>
        /// Receives the chosen spin count from OnAutoSelectItemClicked, for example 200 for the
        /// third entry.
        /// </summary>
        internal Action<int> onAutoSelectClick;

        /// <summary>
        /// One of the two entry points that wire the bar. Each button gets its listener added here.
        /// The music icon is synced to SoundManager and the bank button to LoginManager. The
        /// auto-select pool is built and left hidden.
        /// </summary>
        internal void MyStart() {
            // 关掉菜单的子节点，以免打开时闪烁
            m_MenuRootGoH.SetActive(false);
            m_MenuRootGoV.SetActive(false);
            m_MenuBtnMaskGoH.SetActive(false);
            m_MenuBtnMaskGoV.SetActive(false);

            m_MenuBtnH.onClick.AddListener(OnMenuMainButtonClicked);
            m_MenuBtnV.onClick.AddListener(OnMenuMainButtonClicked);
            m_LeaveButtonH.onClick.AddListener(OnLeaveButtonClicked);
            m_LeaveButtonV.onClick.AddListener(OnLeaveButtonClicked);

            // IsSoundOn is negated because UpdateMusicButtonImage takes a muted flag.
            UpdateMusicButtonImage(!LMMonoSingleton<SoundManager>.GetInstance().IsSoundOn());
            m_MusicButtonH.onClick.AddListener(OnMusicButtonClicked);
            m_MusicButtonV.onClick.AddListener(OnMusicButtonClicked);

            RefreshBankButton();
            m_BankButtonH.onClick.AddListener(OnBankButtonClicked);
            m_BankButtonV.onClick.AddListener(OnBankButtonClicked);

            m_RuleBtnH.onClick.AddListener(OnRuleButtonClicked);
            m_RuleBtnV.onClick.AddListener(OnRuleButtonClicked);

            m_GambleButtonH.onClick.AddListener(OnGambleButtonClicked);
            m_GambleButtonV.onClick.AddListener(OnGambleButtonClicked);

            m_BetAddButtonH.onClick.AddListener(OnBetAddButtonClicked);
            m_BetAddButtonV.onClick.AddListener(OnBetAddButtonVClicked);

            m_BetCutButtonH.onClick.AddListener(OnBetCutButtonClicked);
            m_BetCutButtonV.onClick.AddListener(OnBetCutButtonVClicked);

            m_BetMenuButtonH.onClick.AddListener(OnBetMenuButtonClicked);

            // Must run before the auto buttons can open the picker, since this creates the entries
            // inside the picker roots.
            InitAutoSelectItems();

            m_AutoButtonH.onClick.AddListener(OnAutoButtonClicked);
            m_AutoButtonV.onClick.AddListener(OnAutoButtonClicked);

            m_TurboH.onClick.AddListener(OnTurboClicked);
            m_TurboV.onClick.AddListener(OnTurboClicked);

            m_SpinButtonH.onClick.AddListener(OnSpinButtonClicked);
            m_SpinButtonV.onClick.AddListener(OnSpinButtonClicked);

            m_FreeGameButtonH.onClick.AddListener(OnFreeGameButtonClicked);
            m_FreeGameButtonV.onClick.AddListener(OnFreeGameButtonClicked);

            m_SpecialForSkipAniButtonH.onClick.AddListener(OnSpecialForSkipAniButtonClicked);
            m_SpecialForSkipAniButtonV.onClick.AddListener(OnSpecialForSkipAniButtonClicked);

            // The refresh button is optional, so it is wired only when assigned.
            if (m_RefreshButton != null) m_RefreshButton.onClick.AddListener(OnRefreshButtonClicked);
        }

        /// <summary>
        /// Unity calls this when the object is destroyed. Named handlers are detached one by one,
        /// and the remaining buttons have all their onClick listeners cleared.
        /// </summary>
        private void OnDestroy() {
            m_MenuBtnH.onClick.RemoveListener(OnMenuMainButtonClicked);
            m_MenuBtnV.onClick.RemoveListener(OnMenuMainButtonClicked);
            m_LeaveButtonH.onClick.RemoveListener(OnLeaveButtonClicked);
            m_LeaveButtonV.onClick.RemoveListener(OnLeaveButtonClicked);
            m_MusicButtonH.onClick.RemoveListener(OnMusicButtonClicked);
            m_MusicButtonV.onClick.RemoveListener(OnMusicButtonClicked);
            m_BankButtonH.onClick.RemoveListener(OnBankButtonClicked);
            m_BankButtonV.onClick.RemoveListener(OnBankButtonClicked);
            m_RuleBtnH.onClick.RemoveListener(OnRuleButtonClicked);
            m_RuleBtnV.onClick.RemoveListener(OnRuleButtonClicked);
            m_GambleButtonH.onClick.RemoveListener(OnGambleButtonClicked);
            m_GambleButtonV.onClick.RemoveListener(OnGambleButtonClicked);
            m_BetAddButtonH.onClick.RemoveAllListeners();
            m_BetAddButtonV.onClick.RemoveAllListeners();
            m_BetCutButtonH.onClick.RemoveAllListeners();
            m_BetCutButtonV.onClick.RemoveAllListeners();
            m_BetMenuButtonH.onClick.RemoveAllListeners();
            m_TurboH.onClick.RemoveAllListeners();
            m_TurboV.onClick.RemoveAllListeners();
            m_SpinButtonH.onClick.RemoveAllListeners();
            m_SpinButtonV.onClick.RemoveAllListeners();
            m_SpecialForSkipAniButtonH.onClick.RemoveAllListeners();
            m_SpecialForSkipAniButtonV.onClick.RemoveAllListeners();
            m_FreeGameButtonH.onClick.RemoveAllListeners();
            m_FreeGameButtonV.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Performs the same wiring as MyStart. Each call adds another copy of every listener,
        /// because AddListener does not check for an existing registration.
        /// </summary>
        internal void InitButtons() {
            m_MenuRootGoH.SetActive(false);
            m_MenuRootGoV.SetActive(false);
            m_MenuBtnMaskGoH.SetActive(false);
            m_MenuBtnMaskGoV.SetActive(false);

            m_MenuBtnH.onClick.AddListener(OnMenuMainButtonClicked);
            m_MenuBtnV.onClick.AddListener(OnMenuMainButtonClicked);
            m_LeaveButtonH.onClick.AddListener(OnLeaveButtonClicked);
            m_LeaveButtonV.onClick.AddListener(OnLeaveButtonClicked);

            UpdateMusicButtonImage(!LMMonoSingleton<SoundManager>.GetInstance().IsSoundOn());
            m_MusicButtonH.onClick.AddListener(OnMusicButtonClicked);
            m_MusicButtonV.onClick.AddListener(OnMusicButtonClicked);

            RefreshBankButton();
            m_BankButtonH.onClick.AddListener(OnBankButtonClicked);
            m_BankButtonV.onClick.AddListener(OnBankButtonClicked);

            m_RuleBtnH.onClick.AddListener(OnRuleButtonClicked);
            m_RuleBtnV.onClick.AddListener(OnRuleButtonClicked);

            m_GambleButtonH.onClick.AddListener(OnGambleButtonClicked);
            m_GambleButtonV.onClick.AddListener(OnGambleButtonClicked);

            m_BetAddButtonH.onClick.AddListener(OnBetAddButtonClicked);
            m_BetAddButtonV.onClick.AddListener(OnBetAddButtonVClicked);

            m_BetCutButtonH.onClick.AddListener(OnBetCutButtonClicked);
            m_BetCutButtonV.onClick.AddListener(OnBetCutButtonVClicked);

            m_BetMenuButtonH.onClick.AddListener(OnBetMenuButtonClicked);

            InitAutoSelectItems();

            m_AutoButtonH.onClick.AddListener(OnAutoButtonClicked);
            m_AutoButtonV.onClick.AddListener(OnAutoButtonClicked);

            m_TurboH.onClick.AddListener(OnTurboClicked);
            m_TurboV.onClick.AddListener(OnTurboClicked);

            m_SpinButtonH.onClick.AddListener(OnSpinButtonClicked);
            m_SpinButtonV.onClick.AddListener(OnSpinButtonClicked);

            m_FreeGameButtonH.onClick.AddListener(OnFreeGameButtonClicked);
            m_FreeGameButtonV.onClick.AddListener(OnFreeGameButtonClicked);

            m_SpecialForSkipAniButtonH.onClick.AddListener(OnSpecialForSkipAniButtonClicked);
            m_SpecialForSkipAniButtonV.onClick.AddListener(OnSpecialForSkipAniButtonClicked);

            if (m_RefreshButton != null) m_RefreshButton.onClick.AddListener(OnRefreshButtonClicked);
        }

        /// <summary>
        /// Shows or hides both bank buttons, plus the refresh button when one is assigned.
        /// </summary>
        internal void SetBankButtonActive(bool isActive) {
            m_BankButtonH.gameObject.SetActive(isActive);
            m_BankButtonV.gameObject.SetActive(isActive);
            if (m_RefreshButton != null) {
                m_RefreshButton.gameObject.SetActive(isActive);
            }
        }

        /// <summary>
        /// Behaves identically to SetBankButtonActive.
        /// </summary>
        internal void ShowBankButton(bool isActive) {
            m_BankButtonH.gameObject.SetActive(isActive);
            m_BankButtonV.gameObject.SetActive(isActive);
            if (m_RefreshButton != null) {
                m_RefreshButton.gameObject.SetActive(isActive);
            }
        }

        /// <summary>
        /// The bank button ends up visible only when LoginManager reports that the cashier should
        /// be shown and the login is not a no-cashier login.
        /// </summary>
        private void RefreshBankButton() {
            m_BankButtonH.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().IsShowCashier());
            // Reads back the activeSelf set on the previous line, so this second call can only
            // keep the button on or turn it off, never turn it on.
            m_BankButtonH.gameObject.SetActive(m_BankButtonH.gameObject.activeSelf && !LMMonoSingleton<LoginManager>.GetInstance().IsNoCashierLogin());
            m_BankButtonV.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().IsShowCashier());
            m_BankButtonV.gameObject.SetActive(m_BankButtonV.gameObject.activeSelf && !LMMonoSingleton<LoginManager>.GetInstance().IsNoCashierLogin());
        }

        /// <summary>
        ///     根据auto的状态，刷新UI，并更改次数
        /// </summary>
        internal void RefreshSpinState(bool isSpinClickable, bool isSpinning, bool isTurbo,
            bool isAuto, int autoCnt, bool isTurning) {
            // Applies the spin icon first, then the auto label and count, then the interactability
            // of auto and turbo. Every call recomputes all of it from the flags.
            SetSpinButtonState(isSpinClickable, isSpinning, isTurbo, isAuto, autoCnt, isTurning);
            SetAutoButtonState(isAuto, autoCnt);
            // Auto stays clickable while auto-spin runs, even mid-spin, so the player can stop it.
            // Otherwise it is locked only while a single spin is in progress.
            SetAutoButtonInteractable(isAuto | !isSpinning);
            SetTurboImage(isTurbo);
            // Turbo can only be toggled between spins.
            SetTurboInteractable(!isSpinning);
        }

        /// <summary>
        /// Same sequence of setters as RefreshSpinState.
        /// </summary>
        internal void RefreshButtonsState(bool isSpinClickable, bool isSpinning, bool isTurbo,
            bool isAuto, int autoCnt, bool isTurning) {
            SetSpinButtonState(isSpinClickable, isSpinning, isTurbo, isAuto, autoCnt, isTurning);
            SetAutoButtonState(isAuto, autoCnt);
            SetAutoButtonInteractable(isAuto | !isSpinning);
            SetTurboImage(isTurbo);
            SetTurboInteractable(!isSpinning);
        }

        /// <summary>
        /// Picks one of five spin-button skins from the flags, shows the spin or stop glyph inside
        /// it and optionally spins the stop glyph. Missing children cause Find to return null. The
        /// resulting exception is caught and logged, which can leave the update half applied.
        /// </summary>
        private void SetSpinButtonState(bool isSpinClickable, bool isSpinning, bool isTurbo, bool isAuto,
            int autoCnt, bool isTurning) {
            try {
                // Kill(true) completes each previous rotation before discarding it, so the icon is
                // not left at an arbitrary angle.
                for (var i = 0; i < _spinTurnTW.Length; i++) {
                    if (_spinTurnTW[i] != null) {
                        _spinTurnTW[i].Kill(true);
                        _spinTurnTW[i] = null;
                    }
                }

                // Hides every skin in both lists so that exactly one can be shown below. Each list
                // needs at least five entries, because idx can reach 4.
                m_SpinImgGoLstH.ForEach(go => go.SetActive(false));
                m_SpinImgGoLstV.ForEach(go => go.SetActive(false));

                // Priority order is auto plus turbo (4), then turbo (2), then auto (3), then not
                // clickable (0), else normal (1). For example, isTurbo false, isAuto true and
                // isSpinClickable false gives 3, because auto is checked before clickability.
                var idx = 0;
                if (isAuto && isTurbo) {
                    idx = 4;
                } else if (isTurbo) {
                    idx = 2;
                } else if (isAuto) {
                    idx = 3;
                } else if (!isSpinClickable) {
                    idx = 0;
                } else {
                    idx = 1;
                }

                m_SpinImgGoLstH[idx].SetActive(true);
                // While spinning, the stop glyph replaces the spin glyph in the chosen skin.
                m_SpinImgGoLstH[idx].transform.Find("icon_spin").gameObject.SetActive(!isSpinning);
                m_SpinImgGoLstH[idx].transform.Find("icon_stop").gameObject.SetActive(isSpinning);
                m_SpinImgGoLstV[idx].SetActive(true);
                m_SpinImgGoLstV[idx].transform.Find("icon_spin").gameObject.SetActive(!isSpinning);
                m_SpinImgGoLstV[idx].transform.Find("icon_stop").gameObject.SetActive(isSpinning);

                // Disables the Button components rather than setting interactable, so clicks stop
                // without touching interactable. The skip-animation buttons follow the spin
                // buttons.
                m_SpinButtonH.enabled = isSpinClickable;
                m_SpinButtonV.enabled = isSpinClickable;
                m_SpecialForSkipAniButtonH.enabled = isSpinClickable;
                m_SpecialForSkipAniButtonV.enabled = isSpinClickable;

                // The stop icon rotates only while reels are turning under auto-spin. The tweens
                // are stored so the next call can kill them.
                if (isTurning && isAuto) {
                    _spinTurnTW[0] = Evrolia.Game17Const.RotateIcon(m_SpinImgGoLstH[idx].transform.Find("icon_stop") as RectTransform, null);
                    _spinTurnTW[1] = Evrolia.Game17Const.RotateIcon(m_SpinImgGoLstV[idx].transform.Find("icon_stop") as RectTransform, null);
                }
            } catch (Exception ex) {
                Debug.LogError("set spain button error! " + ex.Message);
            }
        }

        /// <summary>
        ///     设置自动按钮的状态，并更改次数
        /// </summary>
        private void SetAutoButtonState(bool isShowAutoOpen, int autoCnt = -1) {
            // Toggles the auto-on marker and the remaining-count text. The count defaults to -1
            // and is written even while hidden, so OnAutoButtonClicked's -1 is set but not shown.
            try {
                m_AutoButtonH.transform.Find("img_auto_on").gameObject.SetActive(isShowAutoOpen);
                m_AutoButtonV.transform.Find("img_auto_on").gameObject.SetActive(isShowAutoOpen);

                //current times
                m_AutoTimesTxtH.gameObject.SetActive(isShowAutoOpen);
                m_AutoTimesTxtH.text = autoCnt.ToString();
                m_AutoTimesTxtV.gameObject.SetActive(isShowAutoOpen);
                m_AutoTimesTxtV.text = autoCnt.ToString();
            } catch (Exception ex) {
                Debug.LogError("set auto button error! " + ex.Message);
            }
        }

        /// <summary>
        /// The root's CanGamble veto overrides a true request. If no root instance exists, the
        /// request is applied unchanged.
        /// </summary>
        internal void SetGambleButtonActive(bool isEnable) {
            if (UIGame17NewRoot.GetInstance() != null && !UIGame17NewRoot.GetInstance().CanGamble()) isEnable = false;
            m_GambleButtonH.gameObject.SetActive(isEnable);
            m_GambleButtonV.gameObject.SetActive(isEnable);
        }

        /// <summary>
        /// Behaves identically to SetGambleButtonActive.
        /// </summary>
        internal void ShowGambleButton(bool isEnable) {
            if (UIGame17NewRoot.GetInstance() != null && !UIGame17NewRoot.GetInstance().CanGamble()) isEnable = false;
            m_GambleButtonH.gameObject.SetActive(isEnable);
            m_GambleButtonV.gameObject.SetActive(isEnable);
        }

        /// <summary>
        /// Passing true forces the bet menu shut whatever its current state.
        /// </summary>
        internal void CloseBetMenu() {
            ShowBetMenu(true);
        }

        /// <summary>
        /// Behaves identically to CloseBetMenu.
        /// </summary>
        internal void HideBetMenu() {
            ShowBetMenu(true);
        }

        /// <summary>
        /// Fills the bet dropdown with one button per score. Existing buttons are relabelled and
        /// shown, missing ones are created, and any beyond the new count are hidden. A null or
        /// empty array, or a missing prefab or root, returns without changes.
        /// </summary>
        internal void SetBetMenuScores(int[] scoreArr) {
            if (scoreArr == null || scoreArr.Length == 0) return;
            if (m_BetMenuButtonPrefabH == null || m_BetMenuRootH == null) return;

            // Arrays grow to fit but never shrink, so after a longer array has been passed, later
            // shorter ones leave trailing slots to hide.
            if (_BetMenuButtonsH == null || _BetMenuButtonsH.Length < scoreArr.Length) Array.Resize(ref _BetMenuButtonsH, scoreArr.Length);
            if (_BetMenuButtonsV == null || _BetMenuButtonsV.Length < _BetMenuButtonsH.Length) Array.Resize(ref _BetMenuButtonsV, _BetMenuButtonsH.Length);

            // Walks from the last score to the first. New buttons get sibling index Length minus
            // i, so with 3 scores entry 2 asks for position 1 and entry 0 asks for position 3.
            for (var i = scoreArr.Length - 1; i >= 0; i--) {
                // Scores are scaled down by 10 and then truncated by FormatBet, for example 125
                // becomes 12.5 and is shown as "12".
                var tmpStr = FormatBet(scoreArr[i] / 10f);

                // A slot left null by a failed CreateBetMenuButton is simply retried on the next
                // call.
                if (_BetMenuButtonsH[i] != null) {
                    _BetMenuButtonsH[i].GetComponentInChildren<Text>().text = tmpStr;
                    _BetMenuButtonsH[i].gameObject.SetActive(true);
                } else
                    _BetMenuButtonsH[i] = CreateBetMenuButton(m_BetMenuButtonPrefabH, m_BetMenuRootH,
                        scoreArr.Length - i, i, tmpStr);
            }

            // Hides H buttons past the new count, and V buttons when present.
            for (var i = scoreArr.Length; i < _BetMenuButtonsH.Length; i++) {
                _BetMenuButtonsH[i].gameObject.SetActive(false);
                if (_BetMenuButtonsV[i] != null) _BetMenuButtonsV[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Performs the same work as SetBetMenuScores.
        /// </summary>
        internal void InitBetMenuScores(int[] scoreArr) {
            if (scoreArr == null || scoreArr.Length == 0) return;
            if (m_BetMenuButtonPrefabH == null || m_BetMenuRootH == null) return;

            if (_BetMenuButtonsH == null || _BetMenuButtonsH.Length < scoreArr.Length) Array.Resize(ref _BetMenuButtonsH, scoreArr.Length);
            if (_BetMenuButtonsV == null || _BetMenuButtonsV.Length < _BetMenuButtonsH.Length) Array.Resize(ref _BetMenuButtonsV, _BetMenuButtonsH.Length);

            for (var i = scoreArr.Length - 1; i >= 0; i--) {
                var tmpStr = FormatBet(scoreArr[i] / 10f);

                if (_BetMenuButtonsH[i] != null) {
                    _BetMenuButtonsH[i].GetComponentInChildren<Text>().text = tmpStr;
                    _BetMenuButtonsH[i].gameObject.SetActive(true);
                } else
                    _BetMenuButtonsH[i] = CreateBetMenuButton(m_BetMenuButtonPrefabH, m_BetMenuRootH,
                        scoreArr.Length - i, i, tmpStr);
            }

            for (var i = scoreArr.Length; i < _BetMenuButtonsH.Length; i++) {
                _BetMenuButtonsH[i].gameObject.SetActive(false);
                if (_BetMenuButtonsV[i] != null) _BetMenuButtonsV[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// EnableBetButtons and UnlockBetButtons both turn the bet controls on. DisableBetButtons
        /// and LockBetButtons both turn them off.
        /// </summary>
        internal void EnableBetButtons() {
            SetBetButtonEnableOrNot(true);
        }

        internal void UnlockBetButtons() {
            SetBetButtonEnableOrNot(true);
        }

        internal void DisableBetButtons() {
            SetBetButtonEnableOrNot(false);
        }

        internal void LockBetButtons() {
            SetBetButtonEnableOrNot(false);
        }

        /// <summary>
        /// Shows the "ic_off" glyph when muted and "ic_on" otherwise, on both layouts. A missing
        /// child is caught and logged.
        /// </summary>
        internal void SetMusicButtonImage(bool isMuted) {
            try {
                m_MusicButtonH.transform.Find("ic_on").gameObject.SetActive(!isMuted);
                m_MusicButtonH.transform.Find("ic_off").gameObject.SetActive(isMuted);

                m_MusicButtonV.transform.Find("ic_on").gameObject.SetActive(!isMuted);
                m_MusicButtonV.transform.Find("ic_off").gameObject.SetActive(isMuted);
            } catch (Exception ex) {
                Debug.LogError("change mute button image error ." + ex.Message);
            }
        }

        /// <summary>
        /// Performs the same work as SetMusicButtonImage. This is the method the file itself calls.
        /// </summary>
        internal void UpdateMusicButtonImage(bool isMuted) {
            try {
                m_MusicButtonH.transform.Find("ic_on").gameObject.SetActive(!isMuted);
                m_MusicButtonH.transform.Find("ic_off").gameObject.SetActive(isMuted);

                m_MusicButtonV.transform.Find("ic_on").gameObject.SetActive(!isMuted);
                m_MusicButtonV.transform.Find("ic_off").gameObject.SetActive(isMuted);
            } catch (Exception ex) {
                Debug.LogError("change mute button image error ." + ex.Message);
            }
        }

        /// <summary>
        /// Only the horizontal layout has a bet-menu button.
        /// </summary>
        internal void SetBetMenuButtonActive(bool isShow) {
            m_BetMenuButtonH.gameObject.SetActive(isShow);
        }

        internal void ShowBetMenuButton(bool isShow) {
            m_BetMenuButtonH.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Opens both auto-count pickers if the H picker is closed, otherwise closes both. Passing
        /// forceClose always closes them. The H root's state decides for both layouts.
        /// </summary>
        internal void ToggleAutoSelect(bool forceClose = false) {
            if (m_AutoSelectRootGoH.activeSelf || forceClose) {
                m_AutoSelectRootGoH.SetActive(false);
                m_AutoSelectRootGoV.SetActive(false);
            } else {
                m_AutoSelectRootGoH.SetActive(true);
                m_AutoSelectRootGoV.SetActive(true);
            }
        }

        /// <summary>
        /// Behaves identically to ToggleAutoSelect.
        /// </summary>
        internal void SwitchAutoSelect(bool forceClose = false) {
            if (m_AutoSelectRootGoH.activeSelf || forceClose) {
                m_AutoSelectRootGoH.SetActive(false);
                m_AutoSelectRootGoV.SetActive(false);
            } else {
                m_AutoSelectRootGoH.SetActive(true);
                m_AutoSelectRootGoV.SetActive(true);
            }
        }

        /// <summary>
        ///     根据状态，设置Bet按钮是否可点击
        /// </summary>
        private void SetBetButtonEnableOrNot(bool isOpen) {
            m_BetMenuButtonH.interactable = isOpen;
            m_BetCutButtonH.interactable = isOpen;
            m_BetCutButtonV.interactable = isOpen;
            m_BetAddButtonH.interactable = isOpen;
            m_BetAddButtonV.interactable = isOpen;
        }

        /// <summary>
        ///     根据状态，设置auto按钮的是否可点击
        /// </summary>
        private void SetAutoButtonInteractable(bool isClickable) {
            m_AutoButtonH.interactable = isClickable;
            m_AutoButtonV.interactable = isClickable;
        }

        /// <summary>
        ///     根据状态，设置Turbo按钮是否可点击
        /// </summary>
        private void SetTurboInteractable(bool isClickable) {
            m_TurboH.interactable = isClickable;
            m_TurboV.interactable = isClickable;
        }

        /// <summary>
        ///     根据状态，设置Turbo按钮，图片显示
        /// </summary>
        private void SetTurboImage(bool isOpen) {
            // Turbo on shows the image untinted. Off tints it light grey at half opacity.
            var alpha = isOpen ? Color.white : new Color(200f / 255f, 200f / 255, 200f / 255f, .5f);
            m_TurboH.GetComponent<Image>().color = alpha;
            m_TurboV.GetComponent<Image>().color = alpha;
        }

        /// <summary>
        ///     根据资源，生成Auto选择按钮
        /// </summary>
        private void InitAutoSelectItems() {
            // Builds the picker entries for both layouts from their own prefabs and pools.
            CreateAutoSelectItems(m_AutoSelectItemPrefabH, m_AutoSelectRootGoH, _autoSelectItemCacheH);
            CreateAutoSelectItems(m_AutoSelectItemPrefabV, m_AutoSelectRootGoV, _autoSelectItemCacheV);
        }

        /// <summary>
        /// Makes the pool hold one entry per _spinCnt value and labels and wires each entry. The
        /// picker root is always left hidden, even when nothing else changes.
        /// </summary>
        private void CreateAutoSelectItems(GameObject prefab, GameObject root, List<GameObject> cache) {
            if (root == null) return;
            root.SetActive(false);
            // A full pool returns before the labelling loop, so a second init does not stack
            // another click listener on each entry.
            if (_spinCnt.Length == cache.Count) return;
            if (_spinCnt.Length > cache.Count) {
                if (prefab == null) return;
                // Only the shortfall is instantiated. For example, an empty pool gets 5 new
                // entries, appended as last siblings.
                var num = _spinCnt.Length - cache.Count;
                GameObject gameObject = null;
                for (var i = 0; i < num; i++) {
                    gameObject = Instantiate(prefab, root.transform);
                    gameObject.transform.localScale = Vector3.one;
                    gameObject.transform.SetAsLastSibling();
                    cache.Add(gameObject);
                }
            }

            // The loop indexes the pool by j up to _spinCnt.Length, so it relies on the pool being
            // exactly full at this point.
            for (var j = 0; j < _spinCnt.Length; j++) {
                var cnt = _spinCnt[j];
                cache[j].transform.GetComponentInChildren<Text>().text =
                    cnt == -1 ? _spinInfinity : cnt.ToString();
                // cnt is declared inside the loop, so each lambda captures its own count and not
                // the last one.
                cache[j].transform.GetComponent<Button>().onClick.AddListener(() => OnAutoSelectItemClicked(cnt));
                cache[j].SetActive(true);
            }
        }

        /// <summary>
        /// The root's CanUseAuto gates everything. Only after that does the click sound play and
        /// the delegate decide what happens.
        /// </summary>
        private void OnAutoButtonClicked() {
            if (!UIGame17NewRoot.GetInstance().CanUseAuto()) return;

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            // With no onAutoClickCheck assigned, the click only plays the sound.
            if (onAutoClickCheck != null) {
                // A false check opens or closes the count picker instead of stopping anything.
                if (!onAutoClickCheck()) {
                    ToggleAutoSelect(false);
                    return;
                }

                // A true check stops the running auto-spin and clears the auto marker at once,
                // without waiting for the next RefreshSpinState.
                UIGame17NewRoot.GetInstance().StopAuto();

                SetAutoButtonState(false, -1);
            }
        }

        /// <summary>
        /// Turbo is gated by the root's CanUseTurbo. The toggle itself is left to onTurboClick.
        /// </summary>
        private void OnTurboClicked() {
            if (!UIGame17NewRoot.GetInstance().CanUseTurbo()) return;

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            if (onTurboClick != null) onTurboClick();
        }

        /// <summary>
        /// Toggles the menu using the H mask's visibility as the current open state.
        /// </summary>
        private void OnMenuMainButtonClicked() {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            ShowMenu(!m_MenuBtnMaskGoH.activeSelf);
        }

        /// <summary>
        /// The menu is closed before the root shows its leave prompt.
        /// </summary>
        private void OnLeaveButtonClicked() {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            ShowMenu(false);
            UIGame17NewRoot.GetInstance().AskToLeave();
        }

        /// <summary>
        /// Flips global sound through SoundManager and mirrors the new state on the icon. Unlike
        /// the other handlers, this one plays no click sound.
        /// </summary>
        private void OnMusicButtonClicked() {
            if (LMMonoSingleton<SoundManager>.GetInstance().IsSoundOn()) {
                LMMonoSingleton<SoundManager>.GetInstance().SoundOff();
                UpdateMusicButtonImage(true);
            } else {
                LMMonoSingleton<SoundManager>.GetInstance().SoundOn();
                UpdateMusicButtonImage(false);
            }
        }

        /// <summary>
        /// Closes the menu and opens the bank page through UITools.
        /// </summary>
        private void OnBankButtonClicked() {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            ShowMenu(false);

            UITools.OpenBankPage(true);
        }

        /// <summary>
        /// Only wired when m_RefreshButton is assigned. It asks the root to refresh.
        /// </summary>
        private void OnRefreshButtonClicked() {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            UIGame17NewRoot.GetInstance().Refresh();
        }

        /// <summary>
        /// Acts only when the root reports IsMyPlayNow. Otherwise the click is silently ignored.
        /// </summary>
        private void OnGambleButtonClicked() {
            if (UIGame17NewRoot.GetInstance().IsMyPlayNow()) {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
                UIGame17NewRoot.GetInstance().TryGamble();
            }
        }

        /// <summary>
        /// Shared by all four add and cut handlers. It passes a step of +1 or -1 to the root's
        /// ChangeBetStep.
        /// </summary>
        private void ChangeBet(int scoreOffset) {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            UIGame17NewRoot.GetInstance().ChangeBetStep(scoreOffset);
        }

        /// <summary>
        /// index is the position in the score array given to SetBetMenuScores, captured when the
        /// button was created.
        /// </summary>
        private void OnBetMenuItemClicked(int index) {
            UIGame17NewRoot.GetInstance().SendChangeBet(index);
        }

        /// <summary>
        /// Forwards straight to the root without the IsMyPlayNow check used by the skip-animation
        /// button.
        /// </summary>
        private void OnSpinButtonClicked() {
            UIGame17NewRoot.GetInstance().OnSpinClick();
        }

        /// <summary>
        /// Like gamble, this only acts when IsMyPlayNow is true.
        /// </summary>
        private void OnFreeGameButtonClicked() {
            if (UIGame17NewRoot.GetInstance().IsMyPlayNow()) {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
                UIGame17NewRoot.GetInstance().TryStartFreeSpin();
            }
        }

        /// <summary>
        /// Passing false makes ShowBetMenu toggle rather than force-close.
        /// </summary>
        private void OnBetMenuButtonClicked() {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            ShowBetMenu(false);
        }

        /// <summary>
        /// Closes the menu before showing the rules.
        /// </summary>
        private void OnRuleButtonClicked() {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            ShowMenu(false);
            UIGame17NewRoot.GetInstance().ShowRules();
        }

        /// <summary>
        /// Routes to the same OnSpinClick as the spin button, but only when IsMyPlayNow is true.
        /// SetSpinButtonState enables and disables it together with the spin buttons.
        /// </summary>
        private void OnSpecialForSkipAniButtonClicked() {
            if (UIGame17NewRoot.GetInstance().IsMyPlayNow()) {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
                UIGame17NewRoot.GetInstance().OnSpinClick();
            }
        }

        /// <summary>
        /// Closes the bet dropdown if it is open or forceClose is set. Otherwise it opens the
        /// dropdown if the root allows a bet change and marks the button matching the current bet.
        /// </summary>
        private void ShowBetMenu(bool forceClose = false) {
            if (m_BetMenuRootH.activeSelf || forceClose) {
                m_BetMenuRootH.SetActive(false);
            } else {
                // If the root refuses a bet change, the menu simply stays closed.
                if (!UIGame17NewRoot.GetInstance().CanChangeBet()) return;
                m_BetMenuRootH.SetActive(true);

                // show current bet in buttons menu
                var tmpStr = FormatBet(UIGame17NewRoot.GetInstance().GetCurrentBet());
                // The match compares GameObject names, which CreateBetMenuButton set to the label
                // text. For example, a current bet of 12 lights the button named "12". Every slot
                // must hold a button, or the loop throws.
                for (var i = 0; i < _BetMenuButtonsH.Length; i++)
                    _BetMenuButtonsH[i].transform.Find("img_on").gameObject.SetActive(
                        _BetMenuButtonsH[i].gameObject.name == tmpStr
                        );
            }
        }

        /// <summary>
        ///     根据状态，打开菜单栏
        /// </summary>
        private void ShowMenu(bool isShow) {
            if (isShow) {
                // Already open, so return to avoid restarting the grow animation.
                if (m_MenuBtnMaskGoH.activeSelf) return;

                m_MenuBtnMaskGoH.SetActive(true);
                m_MenuBtnMaskGoV.SetActive(true);
                m_MenuRootGoH.SetActive(true);
                m_MenuRootGoV.SetActive(true);

                // Kills any running tween on this root first, so an unfinished close cannot fight
                // the new open.
                if (_menuTw[0] != null) _menuTw[0].Kill();
                var rt0 = m_MenuRootGoH.transform as RectTransform;
                _menuTw[0] = Evrolia.Game17Const.ScaleFromTo(rt0, _menuHide, _menuShow, .1f).OnComplete(() => {
                    _menuTw[0] = null;
                });
                if (_menuTw[1] != null) _menuTw[1].Kill();
                var rt1 = m_MenuRootGoV.transform as RectTransform;
                _menuTw[1] = Evrolia.Game17Const.ScaleFromTo(rt1, _menuHide, _menuShow, .1f).OnComplete(() => {
                    _menuTw[1] = null;
                });
            } else {
                // Closing hides only the masks and leaves the roots active. The tween to Y scale 0
                // is what hides them.
                if (!m_MenuBtnMaskGoH.activeSelf) return;

                m_MenuBtnMaskGoH.SetActive(false);
                m_MenuBtnMaskGoV.SetActive(false);

                if (_menuTw[0] != null) _menuTw[0].Kill();
                var rt0 = m_MenuRootGoH.transform as RectTransform;
                _menuTw[0] = Evrolia.Game17Const.ScaleFromTo(rt0, _menuShow, _menuHide, .1f).OnComplete(() => {
                    _menuTw[0] = null;
                });
                if (_menuTw[1] != null) _menuTw[1].Kill();
                var rt1 = m_MenuRootGoV.transform as RectTransform;
                _menuTw[1] = Evrolia.Game17Const.ScaleFromTo(rt1, _menuShow, _menuHide, .1f).OnComplete(() => {
                    _menuTw[1] = null;
                });
            }
        }

        /// <summary>
        /// Casts to int, which truncates toward zero. For example, 12.9 shows as "12" and -0.5 as
        /// "0".
        /// </summary>
        private string FormatBet(float a) {
            return ((int)a).ToString();
        }

        /// <summary>
        /// The H and V add handlers both step the bet by +1, and the two cut handlers step it by
        /// -1.
        /// </summary>
        private void OnBetAddButtonClicked() {
            ChangeBet(1);
        }

        private void OnBetAddButtonVClicked() {
            ChangeBet(1);
        }

        private void OnBetCutButtonClicked() {
            ChangeBet(-1);
        }

        private void OnBetCutButtonVClicked() {
            ChangeBet(-1);
        }

        /// <summary>
        ///     根据资源，生成BetMenu下的Button
        /// </summary>
        private Button CreateBetMenuButton(GameObject perfab, GameObject root, int siblingIdx, int dataIdx, string text) {
            // Instantiates a bet option under root and places it at siblingIdx. Its label and name
            // are set to text, and its click sends dataIdx. On any exception the partial object is
            // destroyed and null is returned.
            GameObject gameObject = null;
            try {
                gameObject = Instantiate(perfab, root.transform);
                // The name doubles as the lookup key for ShowBetMenu's current-bet highlight.
                gameObject.name = text;
                gameObject.SetActive(true);
                gameObject.transform.localScale = Vector3.one;
                gameObject.transform.SetSiblingIndex(siblingIdx);

                var comp = gameObject.GetComponent<Button>();
                // dataIdx is a parameter, so each lambda keeps its own index.
                comp.onClick.AddListener(() => OnBetMenuItemClicked(dataIdx));
                comp.GetComponentInChildren<Text>().text = text;

                return comp;
            } catch (Exception ex) {
                Debug.LogError("error : " + ex.Message);
                if (gameObject != null)
                    Destroy(gameObject);
            }

            return null;
        }

        /// <summary>
        /// Closes both pickers before reporting the chosen count. idx carries the count value from
        /// _spinCnt, not a position.
        /// </summary>
        private void OnAutoSelectItemClicked(int idx) {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            m_AutoSelectRootGoH.SetActive(false);
            m_AutoSelectRootGoV.SetActive(false);

            // With no subscriber, the pick only closes the picker.
            if (onAutoSelectClick != null) onAutoSelectClick(idx);
        }
    }
}
