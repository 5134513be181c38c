/*
 * Drives a game's spin button, telling short clicks from long presses and showing a spin, stop or
 * disabled look. Pointer down records a start time, Update measures the hold each frame and fires
 * the long-press action once Game17Const.LongPressTime is reached, and pointer up either drops the
 * release or treats it as a short click. Both actions are forwarded to UIGame17Root. Init binds
 * that root, loads localized labels and sets the Defalut status. The click status flips on each
 * long press and picks which bottom label is shown.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>
    /// + 修改 spinbutton 的中文、英文
    /// + 修改点击样式
    /// </summary>
    internal sealed class UIGame17SpinButton : UnityEngine.MonoBehaviour, UnityEngine.EventSystems.IPointerDownHandler, UnityEngine.EventSystems.IPointerUpHandler
    {
        /// <summary>
        /// None is the starting value, and SetClickStatus sets it briefly so that SetButtonStatus
        /// cannot skip the redraw.
        /// </summary>
        internal enum EnButtonStatus
        {
            None,
            Defalut, //正常
            StopScroll, // 停止
            StopSettlement, // 停止（在结算的时候）
            CanNotClick, // 不能被点击

        }
        /// <summary>
        /// Flipped by every long press. In LongStatus a short click in the Defalut state does
        /// nothing, and the bottom text uses the long labels.
        /// </summary>
        internal enum EnClickStatus
        {
            SortStatus, //短点
            LongStatus, // 长按
        }
        #region member

        [UnityEngine.SerializeField]
        private UnityEngine.UI.Image m_ButtonClickImage;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Image m_ButtonMaskImage;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text m_TopDesText;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text m_BotDesText;

        private UIGame17Root _game17Root;

        /// <summary>
        /// Starting at None keeps the first SetButtonStatus(Defalut) call from Init from being
        /// skipped by the equality check.
        /// </summary>
        private UIGame17SpinButton.EnButtonStatus _enButtonStatus = UIGame17SpinButton.EnButtonStatus.None;
        private UIGame17SpinButton.EnClickStatus _enClickStatus = UIGame17SpinButton.EnClickStatus.SortStatus;
        /// <summary>
        /// English fallback labels, used until Init replaces all six with localized strings.
        /// </summary>
        private string _spinTopDes = "SPIN";
        private string _stopTopDes = "STOP";
        private string _spinBotSortDes = "HOLD TO START AUTO SPIN";
        private string _spinBotLongDes = "HOLD TO CANCEL AUTO SPIN";
        private string _stopBotSortDes = "HOLD TO START AUTO SPIN";
        private string _stopBotLongDes = "HOLD TO CANCEL AUTO SPIN";
        /// <summary>
        /// -1 means no press is being timed. Update measures only while this differs from -1.
        /// </summary>
        private float _clickStartTime = -1f;
        /// <summary>
        /// Set to LongPressTime once the long press fires, so OnPointerUp can see that the press
        /// was already handled and skip the short click.
        /// </summary>
        private float _clickDuringTime = -1f;
        #endregion
        #region function
        public UIGame17SpinButton()
        {
        }
        public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (this._enButtonStatus != UIGame17SpinButton.EnButtonStatus.CanNotClick)
            {
                // A press on a disabled button never starts timing, so it cannot reach a long
                // press.
                this._clickStartTime = UnityEngine.Time.time;
                return;
            }
            UnityEngine.Debug.Log("on point down  but can't do");
        }
        internal void SetButtonStatus(UIGame17SpinButton.EnButtonStatus status)
        {
            // A repeated status does not redraw the view, even if the click status has changed in
            // the meantime.
            if (this._enButtonStatus == status)
            {
                return;
            }
            this._enButtonStatus = status;
            UIGame17SpinButton.EnButtonStatus enButtonStatus = this._enButtonStatus;
            // Mapping: StopScroll and StopSettlement show the stop view, None and Defalut show the
            // spin view, and CanNotClick shows the disabled view.
            if (enButtonStatus == UIGame17SpinButton.EnButtonStatus.StopScroll || enButtonStatus == UIGame17SpinButton.EnButtonStatus.StopSettlement)
            {
                ShowStopView();
                return;
            }
            if (enButtonStatus != UIGame17SpinButton.EnButtonStatus.CanNotClick)
            {
                ShowSpinView();
                return;
            }
            ShowDisabledView();
        }
        private void Update()
        {
            // Example with a threshold of 1.0: a press at time 10.0 fires at the first frame where
            // the time is 11.0 or later. Resetting the start time means each press fires at most
            // once.
            if (this._clickStartTime != -1f)
            {
                this._clickDuringTime = UnityEngine.Time.time - this._clickStartTime;
                if (this._clickDuringTime >= Game17Const.LongPressTime)
                {
                    this._clickStartTime = -1f;
                    this._clickDuringTime = Game17Const.LongPressTime;
                    OnLongPress();
                }
            }
        }
        public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
        {
            // Clearing this first stops Update from measuring, whichever branch below runs.
            this._clickStartTime = -1f;
            if (this._enButtonStatus == UIGame17SpinButton.EnButtonStatus.CanNotClick)
            {
                this._clickDuringTime = -1f;
                return;
            }
            // The long press already acted. The duration is reset so the next release is not
            // mistaken for another long press.
            if (this._clickDuringTime >= Game17Const.LongPressTime)
            {
                this._clickDuringTime = -1f;
                return;
            }
            OnShortClick();
        }
        internal void Init(UIGame17Root root)
        {
            this._game17Root = root;
            this._spinTopDes = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_BUTTON_SPIN);
            this._spinBotSortDes = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_BUTTON_SPIN_SORT);
            this._spinBotLongDes = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_BUTTON_SPIN_LONG);
            this._stopTopDes = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_BUTTON_STOP);
            this._stopBotSortDes = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_BUTTON_STOP_SORT);
            this._stopBotLongDes = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_BUTTON_STOP_LONG);
            // Short mode is restored before the status is set, so the first draw uses the short
            // bottom label.
            this._enClickStatus = UIGame17SpinButton.EnClickStatus.SortStatus;
            SetButtonStatus(UIGame17SpinButton.EnButtonStatus.Defalut);
        }
        /// <summary>
        /// Keeps the spin labels but hides the click image and shows the mask image.
        /// </summary>
        private void ShowDisabledView()
        {
            if (this.m_TopDesText != null)
            {
                this.m_TopDesText.text = this._spinTopDes;
            }
            if (this.m_BotDesText != null)
            {
                this.m_BotDesText.text = ((this._enClickStatus != UIGame17SpinButton.EnClickStatus.SortStatus) ? this._spinBotLongDes : this._spinBotSortDes);
            }
            if (this.m_ButtonClickImage != null)
            {
                this.m_ButtonClickImage.enabled = false;
            }
            if (this.m_ButtonMaskImage != null)
            {
                this.m_ButtonMaskImage.enabled = true;
            }
        }
        /// <summary>
        /// Shows the stop labels with the click image visible and the mask image hidden.
        /// </summary>
        private void ShowStopView()
        {
            if (this.m_TopDesText != null)
            {
                this.m_TopDesText.text = this._stopTopDes;
            }
            if (this.m_BotDesText != null)
            {
                this.m_BotDesText.text = ((this._enClickStatus != UIGame17SpinButton.EnClickStatus.SortStatus) ? this._stopBotLongDes : this._stopBotSortDes);
            }
            if (this.m_ButtonClickImage != null)
            {
                this.m_ButtonClickImage.enabled = true;
            }
            if (this.m_ButtonMaskImage != null)
            {
                this.m_ButtonMaskImage.enabled = false;
            }
        }
        private void OnLongPress()
        {
            // The sound plays before the mode flips. The root then receives the new mode, not the
            // old one.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK_SPIN));
            if (this._enClickStatus == UIGame17SpinButton.EnClickStatus.SortStatus)
            {
                this._enClickStatus = UIGame17SpinButton.EnClickStatus.LongStatus;
            }
            else
            {
                this._enClickStatus = UIGame17SpinButton.EnClickStatus.SortStatus;
            }
            if (this._game17Root != null)
            {
                this._game17Root.OnSpinLongPress(this._enClickStatus);
            }
        }
        /// <summary>
        /// The status is set to None and the current status is re-applied. This gets past
        /// SetButtonStatus's equality check, so the bottom label is redrawn for the new click mode.
        /// </summary>
        internal void SetClickStatus(UIGame17SpinButton.EnClickStatus status)
        {
            if (this._enClickStatus == status)
            {
                return;
            }
            this._enClickStatus = status;
            UIGame17SpinButton.EnButtonStatus current = this._enButtonStatus;
            this._enButtonStatus = UIGame17SpinButton.EnButtonStatus.None;
            SetButtonStatus(current);
        }
        /// <summary>
        /// Spin view: spin labels, with both the click image and the mask image hidden.
        /// </summary>
        private void ShowSpinView()
        {
            if (this.m_TopDesText != null)
            {
                this.m_TopDesText.text = this._spinTopDes;
            }
            if (this.m_BotDesText != null)
            {
                this.m_BotDesText.text = ((this._enClickStatus != UIGame17SpinButton.EnClickStatus.SortStatus) ? this._spinBotLongDes : this._spinBotSortDes);
            }
            if (this.m_ButtonClickImage != null)
            {
                this.m_ButtonClickImage.enabled = false;
            }
            if (this.m_ButtonMaskImage != null)
            {
                this.m_ButtonMaskImage.enabled = false;
            }
        }
        internal UIGame17SpinButton.EnButtonStatus ButtonStatus
        {
            get
            {
                return this._enButtonStatus;
            }
        }
        private void OnShortClick()
        {
            // The click is ignored only in long mode with the Defalut status. In the stop states a
            // short click still plays the sound and calls SpinOrSkip, even in long mode.
            if (this._enClickStatus != UIGame17SpinButton.EnClickStatus.LongStatus || this._enButtonStatus != UIGame17SpinButton.EnButtonStatus.Defalut)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK_SPIN));
                if (this._game17Root != null)
                {
                    this._game17Root.SpinOrSkip();
                }
            }
        }
        internal void EnableButton()
        {
            // Acts only when the button is disabled. It sets the field directly and draws the spin
            // view itself, bypassing SetButtonStatus.
            if (this._enButtonStatus == UIGame17SpinButton.EnButtonStatus.CanNotClick)
            {
                ShowSpinView();
                this._enButtonStatus = UIGame17SpinButton.EnButtonStatus.Defalut;
            }
        }
        internal UIGame17SpinButton.EnClickStatus ClickStatus
        {
            get
            {
                return this._enClickStatus;
            }
        }

        #endregion
    }
}
