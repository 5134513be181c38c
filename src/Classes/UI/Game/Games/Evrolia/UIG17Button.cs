/*
 * Wires the inspector-assigned buttons of a game screen to handlers that usually play a click
 * sound and then forward the request to the UIGame17Root singleton. It also exposes methods that
 * other code calls to show, hide, gray or relabel those buttons. MyStart has to run before any
 * button responds, because it attaches the listeners; OnDestroy detaches them. InitBetMenu
 * rebuilds the bet menu from an array of bet values, and each generated button carries its array
 * index back to SelectBet through a small handler object. The spin and auto controls are refreshed
 * together through SetSpinState and share the stored rotation tween.
 */
namespace Evrolia
{
    using DG.Tweening;
    using System;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    /// <summary>
    /// Component whose button fields are all null-checked in MyStart and OnDestroy, so a button
    /// left unassigned simply gets no listener.
    /// </summary>
    internal sealed class UIGame17Button : MonoBehaviour
    {
        [SerializeField]
        private Button m_LeaveButton;
        [SerializeField]
        private Button m_MusicButton;
        [SerializeField]
        private Button m_BankButton;
        [SerializeField]
        private Button m_RefreshButton;
        [Header("Main Game"), SerializeField]
        private Button m_GambleButton;
        [SerializeField]
        private Button m_BetAddButton;
        [SerializeField]
        private Button m_BetCutButton;
        [SerializeField]
        private Button m_BetMenuButton;
        [SerializeField]
        private Button m_AutoButton;
        [SerializeField]
        private Button m_Auto50Button;
        [SerializeField]
        private Button m_Auto100Button;
        [SerializeField]
        private Button m_Auto200Button;
        [SerializeField]
        private Button m_Auto500Button;
        [SerializeField]
        private Button m_AutoStartButton;
        [SerializeField]
        private Button m_AutoStopButton;
        [SerializeField]
        private Button m_SpinButton;
        [SerializeField]
        private Button m_FreeGameButton;
        /// <summary>
        /// Parent under which InitBetMenu creates the bet choice buttons and from which
        /// ClearBetMenu collects them; both use it without a null check, so it must be assigned
        /// before InitBetMenu runs.
        /// </summary>
        [SerializeField]
        private GameObject m_BetMenuRoot;
        /// <summary>
        /// Template cloned once per bet value; a Button on its root and a Text in its children are
        /// expected, because the click listener and the label are set through them.
        /// </summary>
        [SerializeField]
        private GameObject m_BetMenuButtonPrefab;
        [Header("Auto"), SerializeField]
        private GameObject m_AutoRootGo;
        [Header("Bet"), SerializeField]
        private GameObject m_BetRootGo;
        [Header("Rule"), SerializeField]
        private Button m_RuleOpenButton;
        [Header("Special"), SerializeField]
        private Button m_SpecialForSkipAniButton;
        /// <summary>
        /// Rotation tween that SetSpinButton starts on the auto icon; it is kept so the next call
        /// can finish and drop it before starting another.
        /// </summary>
        private Tweener _spinTurnTW;
        /// <summary>
        /// Generated bet buttons stored by their position in the array given to InitBetMenu; set to
        /// null by ClearBetMenu.
        /// </summary>
        private Button[] _BetMenuButtons;

        /// <summary>
        /// Unity calls this when the component is destroyed. The four buttons wired to named
        /// handlers have just those delegates removed. The others lose all their listeners,
        /// including any that other code added.
        /// </summary>
        private void OnDestroy()
        {
            if (this.m_LeaveButton != null)
            {
                this.m_LeaveButton.onClick.RemoveListener(new UnityAction(this.OnLeaveClick));
            }
            if (this.m_MusicButton != null)
            {
                this.m_MusicButton.onClick.RemoveListener(new UnityAction(this.OnMusicClick));
            }
            if (this.m_BankButton != null)
            {
                this.m_BankButton.onClick.RemoveListener(new UnityAction(this.OnBankClick));
            }
            if (this.m_GambleButton != null)
            {
                this.m_GambleButton.onClick.RemoveListener(new UnityAction(this.OnGambleClick));
            }
            if (this.m_BetAddButton != null)
            {
                this.m_BetAddButton.onClick.RemoveAllListeners();
            }
            if (this.m_BetCutButton != null)
            {
                this.m_BetCutButton.onClick.RemoveAllListeners();
            }
            if (this.m_BetMenuButton != null)
            {
                this.m_BetMenuButton.onClick.RemoveAllListeners();
            }
            if (this.m_SpinButton != null)
            {
                this.m_SpinButton.onClick.RemoveAllListeners();
            }
            if (this.m_FreeGameButton != null)
            {
                this.m_FreeGameButton.onClick.RemoveAllListeners();
            }
            if (this.m_AutoButton != null)
            {
                this.m_AutoButton.onClick.RemoveAllListeners();
            }
            if (this.m_Auto50Button != null)
            {
                this.m_Auto50Button.onClick.RemoveAllListeners();
            }
            if (this.m_Auto100Button != null)
            {
                this.m_Auto100Button.onClick.RemoveAllListeners();
            }
            if (this.m_Auto200Button != null)
            {
                this.m_Auto200Button.onClick.RemoveAllListeners();
            }
            if (this.m_Auto500Button != null)
            {
                this.m_Auto500Button.onClick.RemoveAllListeners();
            }
            if (this.m_AutoStartButton != null)
            {
                this.m_AutoStartButton.onClick.RemoveAllListeners();
            }
            if (this.m_AutoStopButton != null)
            {
                this.m_AutoStopButton.onClick.RemoveAllListeners();
            }
            if (this.m_RuleOpenButton != null)
            {
                this.m_RuleOpenButton.onClick.RemoveAllListeners();
            }
            if (this.m_SpecialForSkipAniButton != null)
            {
                this.m_SpecialForSkipAniButton.onClick.RemoveAllListeners();
            }
        }

        /// <summary>
        /// Not a Unity message, so the owner must call it, and only once: each call adds another
        /// copy of every listener, and one click would then run a handler several times.
        /// </summary>
        internal void MyStart()
        {
            if (this.m_BetRootGo != null)
            {
                this.m_BetRootGo.SetActive(false);
            }
            if (this.m_MusicButton != null)
            {
                // SetMuteImage expects the muted state, so the sound-on flag is inverted to show
                // the icon that matches the current setting.
                this.SetMuteImage(!LMMonoSingleton<SoundManager>.GetInstance().IsSoundOn());
                this.m_MusicButton.onClick.AddListener(new UnityAction(this.OnMusicClick));
            }
            if (this.m_BankButton != null)
            {
                // The two SetActive calls act as a logical AND: the bank button stays visible only
                // when IsShowCashier is true and IsNoCashierLogin is false. For example, true and
                // true leaves it hidden.
                this.m_BankButton.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().IsShowCashier());
                this.m_BankButton.gameObject.SetActive(this.m_BankButton.gameObject.activeSelf && !LMMonoSingleton<LoginManager>.GetInstance().IsNoCashierLogin());
                this.m_BankButton.onClick.AddListener(new UnityAction(this.OnBankClick));
            }
            if (this.m_RefreshButton != null)
            {
                this.m_RefreshButton.onClick.AddListener(new UnityAction(this.OnRefreshClick));
            }
            if (this.m_LeaveButton != null)
            {
                this.m_LeaveButton.onClick.AddListener(new UnityAction(this.OnLeaveClick));
            }
            if (this.m_GambleButton != null)
            {
                this.m_GambleButton.onClick.AddListener(new UnityAction(this.OnGambleClick));
            }
            if (this.m_BetAddButton != null)
            {
                this.m_BetAddButton.onClick.AddListener(new UnityAction(this.OnBetAddClick));
            }
            if (this.m_BetCutButton != null)
            {
                this.m_BetCutButton.onClick.AddListener(new UnityAction(this.OnBetCutClick));
            }
            if (this.m_BetMenuButton != null)
            {
                this.m_BetMenuButton.onClick.AddListener(new UnityAction(this.OnBetMenuClick));
            }
            if (this.m_SpinButton != null)
            {
                this.m_SpinButton.onClick.AddListener(new UnityAction(this.OnSpinClick));
            }
            if (this.m_FreeGameButton != null)
            {
                this.m_FreeGameButton.onClick.AddListener(new UnityAction(this.OnFreeGameClick));
            }
            if (this.m_AutoButton != null)
            {
                this.m_AutoButton.onClick.AddListener(new UnityAction(this.OnAutoClick));
            }
            if (this.m_Auto50Button != null)
            {
                this.m_Auto50Button.onClick.AddListener(new UnityAction(this.OnAuto50Click));
            }
            if (this.m_Auto100Button != null)
            {
                this.m_Auto100Button.onClick.AddListener(new UnityAction(this.OnAuto100Click));
            }
            if (this.m_Auto200Button != null)
            {
                this.m_Auto200Button.onClick.AddListener(new UnityAction(this.OnAuto200Click));
            }
            if (this.m_Auto500Button != null)
            {
                this.m_Auto500Button.onClick.AddListener(new UnityAction(this.OnAuto500Click));
            }
            if (this.m_AutoStartButton != null)
            {
                this.m_AutoStartButton.onClick.AddListener(new UnityAction(this.OnAutoStartClick));
            }
            if (this.m_AutoStopButton != null)
            {
                this.m_AutoStopButton.onClick.AddListener(new UnityAction(this.OnAutoStopClick));
            }
            if (this.m_RuleOpenButton != null)
            {
                this.m_RuleOpenButton.onClick.AddListener(new UnityAction(this.OnRuleOpenClick));
            }
            if (this.m_SpecialForSkipAniButton != null)
            {
                this.m_SpecialForSkipAniButton.onClick.AddListener(new UnityAction(this.OnSkipAnimationClick));
            }
        }

        /// <summary>
        /// The root's CanGamble veto overrides the caller, so show true still hides the button when
        /// the root cannot gamble. If there is no root instance, show is used as passed.
        /// </summary>
        internal void ShowGambleButton(bool show)
        {
            if ((UIGame17Root.GetInstance() != null) && !UIGame17Root.GetInstance().CanGamble())
            {
                show = false;
            }
            if (this.m_GambleButton != null)
            {
                this.m_GambleButton.gameObject.SetActive(show);
            }
        }

        /// <summary>
        /// Child 0 of the music button is enabled when sound is on and child 1 when it is muted, so
        /// exactly one of them shows. A missing child or Image throws; the exception is caught and
        /// logged so the caller carries on.
        /// </summary>
        internal void SetMuteImage(bool muted)
        {
            try
            {
                this.m_MusicButton.transform.GetChild(0).GetComponent<Image>().enabled = !muted;
                this.m_MusicButton.transform.GetChild(1).GetComponent<Image>().enabled = muted;
            }
            catch (Exception exception)
            {
                Debug.LogError("change mute button image error ." + exception.Message);
            }
        }

        /// <summary>
        /// Flips the auto panel's visibility: active becomes hidden and hidden becomes shown. With
        /// forceHide true it always ends hidden, whatever its state.
        /// </summary>
        internal void ToggleAutoRoot(bool forceHide = false)
        {
            if (this.m_AutoRootGo != null)
            {
                if (this.m_AutoRootGo.activeSelf || forceHide)
                {
                    this.m_AutoRootGo.SetActive(false);
                }
                else
                {
                    this.m_AutoRootGo.SetActive(true);
                }
            }
        }

        internal void HideBetRoot()
        {
            if (this.m_BetRootGo != null)
            {
                this.m_BetRootGo.SetActive(false);
            }
        }

        /// <summary>
        /// One entry point refreshes both the spin and the auto controls from the same state,
        /// keeping their captions and visibility in agreement.
        /// </summary>
        internal void SetSpinState(bool spinning, int autoCount, bool rotateIcon)
        {
            this.SetSpinButton(spinning, autoCount, rotateIcon);
            this.SetAutoButton(spinning, autoCount);
        }

        internal void ShowBetMenuButton(bool show)
        {
            if (this.m_BetMenuButton != null)
            {
                this.m_BetMenuButton.gameObject.SetActive(show);
            }
        }

        /// <summary>
        /// Rebuilds the menu from scratch: the old buttons are destroyed first, then one button is
        /// created per entry in bets. A null or empty array leaves the menu empty and
        /// _BetMenuButtons null.
        /// </summary>
        internal void InitBetMenu(int[] bets)
        {
            this.ClearBetMenu();
            if ((bets != null) && (bets.Length != 0))
            {
                if (this.m_BetMenuButtonPrefab != null)
                {
                    // Sized to bets so that each slot matches the index its handler will send.
                    this._BetMenuButtons = new Button[bets.Length];
                    // Counts down, so the button for the last bet is instantiated first.
                    for (int i = bets.Length - 1; i >= 0; i--)
                    {
                        // A separate handler per button keeps that button's own value of i.
                        // SelectBet receives this array position, not the bet value.
                        BetMenuClickHandler handler = new BetMenuClickHandler();
                        handler.owner = this;
                        handler.index = i;
                        GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.m_BetMenuButtonPrefab, this.m_BetMenuRoot.transform);
                        gameObject.name = i.ToString();
                        gameObject.SetActive(true);
                        gameObject.transform.localScale = Vector3.one;
                        // With three bets, i = 2, 1, 0 request sibling indices 1, 2, 3, so a lower
                        // array index is asked to sit further down the list.
                        gameObject.transform.SetSiblingIndex(bets.Length - i);
                        Button component = gameObject.GetComponent<Button>();
                        if (component != null)
                        {
                            component.onClick.AddListener(new UnityAction(handler.OnClick));
                            // The label is the bet value divided by ten as a float; for example,
                            // 25 shows as 2.5 and 30 as 3.
                            component.GetComponentInChildren<Text>().text = (bets[i] / 10f).ToString();
                            this._BetMenuButtons[i] = component;
                        }
                        else
                        {
                            UnityEngine.Object.Destroy(component);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Graying combines two effects: the child "image_mask" overlay is shown and the button
        /// stops taking input. If that child is missing, the lookup throws before interactable is
        /// changed, and the error is only logged.
        /// </summary>
        internal void GraySpinButton()
        {
            if (this.m_SpinButton != null)
            {
                try
                {
                    this.m_SpinButton.transform.Find("image_mask").gameObject.SetActive(true);
                    this.m_SpinButton.interactable = false;
                }
                catch (Exception exception)
                {
                    Debug.Log("spin button gray error !!!" + exception.Message);
                }
            }
        }

        /// <summary>
        /// Reverses GraySpinButton by hiding the mask and restoring input; a missing "image_mask"
        /// child is handled the same way.
        /// </summary>
        internal void UngraySpinButton()
        {
            if (this.m_SpinButton != null)
            {
                try
                {
                    this.m_SpinButton.transform.Find("image_mask").gameObject.SetActive(false);
                    this.m_SpinButton.interactable = true;
                }
                catch (Exception exception)
                {
                    Debug.Log("spin button gray error !!!" + exception.Message);
                }
            }
        }

        /// <summary>
        /// Turns on the bet menu, cut and add buttons together.
        /// </summary>
        internal void EnableBetButtons()
        {
            this.SetBetButtonsInteractable(true);
        }

        internal void DisableBetButtons()
        {
            this.SetBetButtonsInteractable(false);
        }

        /// <summary>
        /// Shows or hides the bank and refresh buttons together. This overrides the bank button's
        /// visibility as computed in MyStart from the cashier checks.
        /// </summary>
        internal void ShowBankButtons(bool show)
        {
            if (this.m_BankButton != null)
            {
                this.m_BankButton.gameObject.SetActive(show);
            }
            if (this.m_RefreshButton != null)
            {
                this.m_RefreshButton.gameObject.SetActive(show);
            }
        }

        /// <summary>
        /// Plays the click sound, then passes the decision to leave to the root's AskToLeave.
        /// </summary>
        private void OnLeaveClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            UIGame17Root.GetInstance().AskToLeave();
        }

        /// <summary>
        /// Reads the current sound setting, flips it, and updates the icon to the new state.
        /// </summary>
        private void OnMusicClick()
        {
            if (LMMonoSingleton<SoundManager>.GetInstance().IsSoundOn())
            {
                LMMonoSingleton<SoundManager>.GetInstance().SoundOff();
                this.SetMuteImage(true);
            }
            else
            {
                LMMonoSingleton<SoundManager>.GetInstance().SoundOn();
                this.SetMuteImage(false);
            }
        }

        private void OnBankClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            UITools.OpenBankPage(true);
        }

        private void OnRefreshClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            UIGame17Root.GetInstance().Refresh();
        }

        /// <summary>
        /// Clicks while IsMyPlayNow is false are ignored without a sound; otherwise the root is
        /// asked to send a gamble start.
        /// </summary>
        private void OnGambleClick()
        {
            if (UIGame17Root.GetInstance().IsMyPlayNow())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
                UIGame17Root.GetInstance().SendGambleStart();
            }
        }

        /// <summary>
        /// The add button passes +1 and the cut button -1; the root applies the step to the current
        /// bet.
        /// </summary>
        private void ChangeBet(int step)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            UIGame17Root.GetInstance().ChangeBetStep(step);
        }

        /// <summary>
        /// Unlike the other handlers, this plays no click sound; index is the array position set up
        /// by InitBetMenu.
        /// </summary>
        private void SelectBet(int index)
        {
            UIGame17Root.GetInstance().SendChangeBet(index);
        }

        /// <summary>
        /// The preset buttons pass 50, 100, 200 or 500, which goes to the root's SendAutoTimes.
        /// </summary>
        private void SetAutoCount(int count)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            UIGame17Root.GetInstance().SendAutoTimes(count);
        }

        /// <summary>
        /// The spin sound plays only when StartSpin returns true, so a refused spin stays silent.
        /// </summary>
        private void OnSpinClick()
        {
            if (UIGame17Root.GetInstance().StartSpin())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK_SPIN));
            }
        }

        /// <summary>
        /// Same gate as the gamble button: ignored unless IsMyPlayNow is true.
        /// </summary>
        private void OnFreeGameClick()
        {
            if (UIGame17Root.GetInstance().IsMyPlayNow())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
                UIGame17Root.GetInstance().TryStartFreeSpin();
            }
        }

        private void OnAutoStopClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            UIGame17Root.GetInstance().StopAuto();
        }

        private void OnAutoStartClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            UIGame17Root.GetInstance().StartAuto();
        }

        /// <summary>
        /// One button with two meanings; the root's PauseAutoOrToggleMenu decides which applies.
        /// </summary>
        private void OnAutoClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            UIGame17Root.GetInstance().PauseAutoOrToggleMenu();
        }

        /// <summary>
        /// When the root reports that the bet cannot change, the panel is forced shut and no sound
        /// plays. Otherwise each click opens or closes the panel.
        /// </summary>
        private void OnBetMenuClick()
        {
            if (this.m_BetRootGo != null)
            {
                if (!UIGame17Root.GetInstance().CanChangeBet())
                {
                    this.m_BetRootGo.SetActive(false);
                    return;
                }
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
                if (this.m_BetRootGo.activeSelf)
                {
                    this.m_BetRootGo.SetActive(false);
                    return;
                }
                this.m_BetRootGo.SetActive(true);
            }
        }

        private void OnRuleOpenClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            UIGame17Root.GetInstance().ShowRules();
        }

        private void OnSkipAnimationClick()
        {
            if (UIGame17Root.GetInstance().IsMyPlayNow())
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
                UIGame17Root.GetInstance().SpinOrSkip();
            }
        }

        /// <summary>
        /// Rebuilds the spin button's look from the given state. Any earlier rotation tween is
        /// killed with complete set to true, which in DOTween snaps it to its end state before it
        /// is discarded.
        /// </summary>
        private void SetSpinButton(bool spinning, int autoCount, bool rotateIcon)
        {
            try
            {
                if (this._spinTurnTW != null)
                {
                    this._spinTurnTW.Kill(true);
                    this._spinTurnTW = null;
                }
                // An autoCount of zero means no auto run, so the button is treated as idle
                // whatever spinning says; a negative count does not get this override.
                if (autoCount == 0)
                {
                    spinning = false;
                }
                // An autoCount of 0 or below shows the plain caption. Above 0, the remaining count
                // and the auto icon are shown; for example, 12 shows "12".
                this.m_SpinButton.transform.Find("text_des").gameObject.SetActive(autoCount <= 0);
                this.m_SpinButton.transform.Find("text_auto").gameObject.SetActive(autoCount > 0);
                this.m_SpinButton.transform.Find("icon_auto").gameObject.SetActive(autoCount > 0);
                this.m_SpinButton.transform.Find("text_auto").GetComponent<Text>().text = autoCount.ToString();
                // IsWhirling on the root can gray the button even when spinning is false; enabled
                // below then stays true, and only interactable blocks input.
                if (spinning || UIGame17Root.GetInstance().IsWhirling())
                {
                    this.GraySpinButton();
                }
                else
                {
                    this.UngraySpinButton();
                }
                // Disabling the Button component is separate from interactable and depends on
                // spinning alone.
                this.m_SpinButton.enabled = !spinning;
                if (rotateIcon)
                {
                    // The new tween is stored so the next call can stop it.
                    this._spinTurnTW = Game17Const.RotateIcon(this.m_SpinButton.transform.Find("icon_auto").GetComponent<RectTransform>(), null);
                }
            }
            catch (Exception exception)
            {
                // A null spin button or a missing child ends the update at that point, and the
                // error is logged.
                Debug.LogError("set spain button error! " + exception.Message);
            }
        }

        /// <summary>
        /// The start and stop buttons both appear only while autoCount is above zero. The start
        /// label shows the count in parentheses, for example 50 gives "(50)". The auto button shows
        /// the localized stop caption while spinning and the auto caption otherwise.
        /// </summary>
        private void SetAutoButton(bool spinning, int autoCount = 0)
        {
            try
            {
                this.m_AutoStopButton.gameObject.SetActive(autoCount > 0);
                this.m_AutoStartButton.gameObject.SetActive(autoCount > 0);
                this.m_AutoStartButton.transform.Find("text_unknow").GetComponent<Text>().text = "(" + autoCount.ToString() + ")";
                this.m_AutoButton.GetComponentInChildren<Text>().text = spinning ? LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_BUTTON_STOP) : LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_BUTTON_AUTO);
            }
            catch (Exception exception)
            {
                Debug.LogError("set auto button error! " + exception.Message);
            }
        }

        /// <summary>
        /// Unity destroys objects at the end of the frame, so the old buttons still exist while
        /// InitBetMenu adds new ones in the same call. GetComponentsInChildren without
        /// includeInactive skips inactive children, and it also returns a Button on the root itself
        /// if one is present.
        /// </summary>
        private void ClearBetMenu()
        {
            this._BetMenuButtons = this.m_BetMenuRoot.GetComponentsInChildren<Button>();
            if (this._BetMenuButtons != null)
            {
                for (int i = 0; i < this._BetMenuButtons.Length; i++)
                {
                    UnityEngine.Object.Destroy(this._BetMenuButtons[i].gameObject);
                }
            }
            // Cleared so that no array keeps pointing at objects about to be destroyed.
            this._BetMenuButtons = null;
        }

        /// <summary>
        /// Each of the three buttons is null-checked, so an unassigned one is skipped.
        /// </summary>
        private void SetBetButtonsInteractable(bool interactable)
        {
            if (this.m_BetMenuButton != null)
            {
                this.m_BetMenuButton.interactable = interactable;
            }
            if (this.m_BetCutButton != null)
            {
                this.m_BetCutButton.interactable = interactable;
            }
            if (this.m_BetAddButton != null)
            {
                this.m_BetAddButton.interactable = interactable;
            }
        }

        private void OnBetAddClick()
        {
            this.ChangeBet(1);
        }

        private void OnBetCutClick()
        {
            this.ChangeBet(-1);
        }

        private void OnAuto50Click()
        {
            this.SetAutoCount(50);
        }

        private void OnAuto100Click()
        {
            this.SetAutoCount(100);
        }

        private void OnAuto200Click()
        {
            this.SetAutoCount(200);
        }

        private void OnAuto500Click()
        {
            this.SetAutoCount(500);
        }

        /// <summary>
        /// Click target created per bet button by InitBetMenu; owner and index are set before the
        /// listener is added and are not changed afterwards.
        /// </summary>
        private sealed class BetMenuClickHandler
        {
            internal int index;
            internal UIGame17Button owner;

            internal void OnClick()
            {
                this.owner.SelectBet(this.index);
            }
        }
    }
}
