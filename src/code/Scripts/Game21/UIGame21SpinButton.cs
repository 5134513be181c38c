using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game21
{
    /// <summary>
    /// 鸟派对的 Spin 按钮: 点一下转一次, 长按切换连续转
    /// </summary>
    class UIGame21SpinButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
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

        // 长按多久算长按 (秒)
        private const float LongPressTime = 1f;

        internal Action onSortClick;
        internal Action<enSpinLongState> onLongClick;

        [SerializeField]
        private Text m_TopDesText;
        [SerializeField]
        private Text m_BotDesText;
        [SerializeField]
        private Image m_ButtonMaskImage;

        private enSpinState _state = enSpinState.Defalut;
        private enSpinLongState _longState = enSpinLongState.SortStatus;
        private float _pressStartTime = -1f;
        private bool _longPressed;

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
            LocManager loc = LMMonoSingleton<LocManager>.GetInstance();
            bool stop = state == enSpinState.StopScroll || state == enSpinState.StopSettlement;
            m_TopDesText.text = loc.GetString(stop ? LocKey.KEY_EVROLIA_BUTTON_STOP : LocKey.KEY_EVROLIA_BUTTON_SPIN);
            m_BotDesText.text = loc.GetString(_longState == enSpinLongState.LongStatus ? LocKey.KEY_EVROLIA_BUTTON_SPIN_LONG : LocKey.KEY_EVROLIA_BUTTON_SPIN_SORT);
            m_ButtonMaskImage.enabled = state == enSpinState.CanNotClick;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            _pressStartTime = Time.time;
            _longPressed = false;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            _pressStartTime = -1f;
            if (_longPressed)
            {
                _longPressed = false;
                return;
            }
            if (onSortClick != null)
            {
                onSortClick();
            }
        }

        private void Update()
        {
            if (_pressStartTime != -1f && Time.time - _pressStartTime >= LongPressTime)
            {
                _pressStartTime = -1f;
                _longPressed = true;
                _longState = _longState == enSpinLongState.SortStatus ? enSpinLongState.LongStatus : enSpinLongState.SortStatus;
                ChangeState(_state);
                if (onLongClick != null)
                {
                    onLongClick(_longState);
                }
            }
        }
    }
}
