/*
 * Extends SlotSpinButton with two states: a click state set from outside, and a short/long mode
 * flipped by each long press. Clicks go to onSortClick and mode changes to onLongClick.
 */
using System;

namespace Game21
{
    /// <summary>
    /// 鸟派对的 Spin 按钮: 点一下转一次, 长按切换连续转
    /// </summary>
    class UIGame21SpinButton : SlotSpinButton
    {
        internal enum enSpinState
        {
            Defalut,
            StopScroll,
            StopSettlement,
            CanNotClick,
        }

        internal enum enSpinLongState
        {
            SortStatus,
            LongStatus,
        }

        internal Action onSortClick;
        internal Action<enSpinLongState> onLongClick;

        private enSpinState _state = enSpinState.Defalut;
        private enSpinLongState _longState = enSpinLongState.SortStatus;

        internal void Init()
        {
            _longState = enSpinLongState.SortStatus;
            ChangeState(enSpinState.Defalut);
        }

        internal enSpinState GetCurState()
        {
            return _state;
        }

        internal enSpinLongState GetCurLongState()
        {
            return _longState;
        }

        internal void ChangeState(enSpinState state)
        {
            _state = state;
            // Both stop states set the first flag, the mode picks the label key, and only
            // CanNotClick sets the last flag.
            bool stop = state == enSpinState.StopScroll || state == enSpinState.StopSettlement;
            ShowState(stop, _longState == enSpinLongState.LongStatus ? LocKey.KEY_EVROLIA_BUTTON_SPIN_LONG : LocKey.KEY_EVROLIA_BUTTON_SPIN_SORT, state == enSpinState.CanNotClick);
        }

        protected override void OnShortClick()
        {
            if (onSortClick != null)
            {
                onSortClick();
            }
        }

        protected override void OnLongPress()
        {
            _longState = _longState == enSpinLongState.SortStatus ? enSpinLongState.LongStatus : enSpinLongState.SortStatus;
            // Re-applies the current state so the label key follows the new mode before
            // onLongClick hears of it.
            ChangeState(_state);
            if (onLongClick != null)
            {
                onLongClick(_longState);
            }
        }
    }
}
