using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 老虎机的 Spin 按钮 (超级龙, 鸟派对): 按住满 LongPressTime 算长按, 不满就松开算点一下; 按钮上的字和不能点时的遮罩
/// </summary>
internal abstract class SlotSpinButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    // 长按多久算长按 (秒)
    private const float LongPressTime = 1f;

    [SerializeField]
    private Text m_TopDesText;
    [SerializeField]
    private Text m_BotDesText;
    [SerializeField]
    private Image m_ButtonMaskImage;

    /// <summary>
    /// -1 means no press is being timed. Time.time is never negative, so -1 cannot clash with a
    /// real start.
    /// </summary>
    private float _pressStartTime = -1f;
    private bool _longPressed;

    public void OnPointerDown(PointerEventData eventData)
    {
        // When CanPress is false nothing is timed, and the release then fires no click either.
        if (CanPress())
        {
            _pressStartTime = Time.time;
            _longPressed = false;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        bool pressed = _pressStartTime != -1f;
        _pressStartTime = -1f;
        // The release after a long press does nothing, so one hold never fires both actions.
        if (_longPressed)
        {
            _longPressed = false;
            return;
        }
        if (pressed)
        {
            OnShortClick();
        }
    }

    private void Update()
    {
        // Fires while the button is still held, once 1s has passed. Resetting the start time stops
        // it from firing again.
        if (_pressStartTime != -1f && Time.time - _pressStartTime >= LongPressTime)
        {
            _pressStartTime = -1f;
            _longPressed = true;
            OnLongPress();
        }
    }

    /// <summary>上行: 转或停; 下行: 点法 (bottomKey); 不能点时遮住</summary>
    protected void ShowState(bool stop, LocKey bottomKey, bool canNotClick)
    {
        LocManager loc = LMMonoSingleton<LocManager>.GetInstance();
        m_TopDesText.text = loc.GetString(stop ? LocKey.KEY_EVROLIA_BUTTON_STOP : LocKey.KEY_EVROLIA_BUTTON_SPIN);
        m_BotDesText.text = loc.GetString(bottomKey);
        m_ButtonMaskImage.enabled = canNotClick;
    }

    /// <summary>这时按下算不算 (开始计长按)</summary>
    protected virtual bool CanPress()
    {
        return true;
    }

    protected abstract void OnShortClick();

    protected abstract void OnLongPress();
}
