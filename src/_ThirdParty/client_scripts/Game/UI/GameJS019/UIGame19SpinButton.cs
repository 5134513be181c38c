using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game19
{
    /// <summary>
    /// 超级龙的 Spin 按钮: 点一下开始 (转动中停轴, 结算中跳过), 长按切换连续转
    /// </summary>
    internal sealed class UIGame19SpinButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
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

        // 长按多久算长按 (秒)
        private const float LongPressTime = 1f;

        [SerializeField]
        private Text m_TopDesText;
        [SerializeField]
        private Text m_BotDesText;
        [SerializeField]
        private Image m_ButtonMaskImage;

        private UIGame19Root _root;
        private SpinButtonStatus _status = SpinButtonStatus.Defalut;
        private ClickType _clickType = ClickType.SortStatus;
        private float _pressStartTime = -1f;
        private bool _longPressed;

        internal void Init(UIGame19Root root)
        {
            _root = root;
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

        public void OnPointerDown(PointerEventData eventData)
        {
            if (_status != SpinButtonStatus.CanNotClick)
            {
                _pressStartTime = Time.time;
                _longPressed = false;
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            _pressStartTime = -1f;
            if (_longPressed)
            {
                _longPressed = false;
                return;
            }
            if (_root != null && (_clickType != ClickType.LongStatus || _status != SpinButtonStatus.Defalut))
            {
                _root.ControlMainGame();
            }
        }

        private void Update()
        {
            if (_pressStartTime != -1f && Time.time - _pressStartTime >= LongPressTime)
            {
                _pressStartTime = -1f;
                _longPressed = true;
                if (_root != null)
                {
                    _root.OnClickButton(_clickType == ClickType.SortStatus ? ClickType.LongStatus : ClickType.SortStatus);
                }
            }
        }

        private void RefreshView()
        {
            LocManager loc = LMMonoSingleton<LocManager>.GetInstance();
            bool stop = _status == SpinButtonStatus.StopScroll || _status == SpinButtonStatus.StopSettlement;
            m_TopDesText.text = loc.GetString(stop ? LocKey.KEY_EVROLIA_BUTTON_STOP : LocKey.KEY_EVROLIA_BUTTON_SPIN);
            if (_clickType == ClickType.LongStatus)
            {
                m_BotDesText.text = loc.GetString(stop ? LocKey.KEY_EVROLIA_BUTTON_STOP_LONG : LocKey.KEY_EVROLIA_BUTTON_SPIN_LONG);
            }
            else
            {
                m_BotDesText.text = loc.GetString(stop ? LocKey.KEY_EVROLIA_BUTTON_STOP_SORT : LocKey.KEY_EVROLIA_BUTTON_SPIN_SORT);
            }
            m_ButtonMaskImage.enabled = _status == SpinButtonStatus.CanNotClick;
        }
    }
}
