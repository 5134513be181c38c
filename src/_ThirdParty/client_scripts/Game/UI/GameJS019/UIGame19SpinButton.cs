/*
 * Spin button built on SlotSpinButton that holds two pieces of state: a status (ready, stopping
 * the scroll, stopping the settlement, disabled) and a click mode (single or continuous). Callers
 * set the status with SetLongStartSpinButton and the mode with ReceiveButtonControl, and each
 * change redraws through RefreshView. A short press forwards to ControlMainGame, a long press asks
 * the root for the other mode, and CanPress returns false only in the disabled status.
 */
namespace Game19
{
    /// <summary>
    /// 超级龙的 Spin 按钮: 点一下开始 (转动中停轴, 结算中跳过), 长按切换连续转
    /// </summary>
    internal sealed class UIGame19SpinButton : SlotSpinButton
    {
        internal enum ClickType
        {
            SortStatus,
            LongStatus,
        }

        internal enum SpinButtonStatus
        {
            Defalut,
            StopScroll,
            StopSettlement,
            CanNotClick,
        }

        private UIGame19Root _root;
        private SpinButtonStatus _status = SpinButtonStatus.Defalut;
        private ClickType _clickType = ClickType.SortStatus;

        internal void Init(UIGame19Root root)
        {
            _root = root;
            // Init resets the status to Defalut, which also redraws with the current click mode.
            ResetSpinButton();
        }

        internal void ResetSpinButton()
        {
            SetLongStartSpinButton(SpinButtonStatus.Defalut);
        }

        internal ClickType GetCurrentClickType()
        {
            return _clickType;
        }

        internal SpinButtonStatus GetCurrentSpinButtonStatus()
        {
            return _status;
        }

        /// <summary>按钮的状态: 能转, 转动中 (停), 结算中 (停), 不能点</summary>
        internal void SetLongStartSpinButton(SpinButtonStatus status)
        {
            _status = status;
            RefreshView();
        }

        /// <summary>点法 (点一下, 连续转) 变了</summary>
        internal void ReceiveButtonControl(ClickType clickType)
        {
            _clickType = clickType;
            RefreshView();
        }

        protected override bool CanPress()
        {
            return _status != SpinButtonStatus.CanNotClick;
        }

        protected override void OnShortClick()
        {
            // In continuous mode a short press does nothing while the status is Defalut; single
            // mode, or any other status, forwards to ControlMainGame, so continuous mode with
            // StopScroll still forwards.
            if (_root != null && (_clickType != ClickType.LongStatus || _status != SpinButtonStatus.Defalut))
            {
                _root.ControlMainGame();
            }
        }

        protected override void OnLongPress()
        {
            if (_root != null)
            {
                // Requests the opposite mode but does not change _clickType itself; the label
                // changes only after ReceiveButtonControl is called.
                _root.OnClickButton(_clickType == ClickType.SortStatus ? ClickType.LongStatus : ClickType.SortStatus);
            }
        }

        private void RefreshView()
        {
            // Both stop statuses share the stop label, so four keys come from mode times stop;
            // CanNotClick shows the spin label and is passed as not clickable.
            bool stop = _status == SpinButtonStatus.StopScroll || _status == SpinButtonStatus.StopSettlement;
            LocKey bottomKey = _clickType == ClickType.LongStatus
                ? (stop ? LocKey.KEY_EVROLIA_BUTTON_STOP_LONG : LocKey.KEY_EVROLIA_BUTTON_SPIN_LONG)
                : (stop ? LocKey.KEY_EVROLIA_BUTTON_STOP_SORT : LocKey.KEY_EVROLIA_BUTTON_SPIN_SORT);
            ShowState(stop, bottomKey, _status == SpinButtonStatus.CanNotClick);
        }
    }
}
