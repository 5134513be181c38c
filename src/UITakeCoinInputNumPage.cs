/*
 * Numeric keypad for entering an amount. Init hooks the ten digit buttons found by name under
 * mNumberRoot plus delete, OK and close, then hides the page. OpenPage clears the input, digits
 * build a string with no leading zero and at most 15 characters, and OK hides the page and passes
 * the parsed value to onInputOk when anything was typed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 数字键盘: 按数字键输入金额, 确定后把金额交给 onInputOk 并关闭
/// </summary>
public class UITakeCoinInputNumPage : MonoBehaviour
{
    // 最多输入的位数 (不超出 long)
    private const int MAX_DIGITS = 15;

    [SerializeField] private Text mNumberText;
    // 子节点 "0" ~ "9" 是数字键
    [SerializeField] private Transform mNumberRoot;
    [SerializeField] private Button mDeleteButton;
    [SerializeField] private Button mOkButton;
    [SerializeField] private Button mCloseButton;

    public Action<long> onInputOk;

    private string mInput = string.Empty;
    private bool mInited = false;

    /// <summary>
    /// 绑定按键; 键盘先关着, 页面要输入时再打开
    /// </summary>
    public void Init()
    {
        // Guard so a second Init does not add the listeners again, which would make each key fire
        // twice.
        if (!mInited)
        {
            mInited = true;
            for (int i = 0; i <= 9; i++)
            {
                // Local copy so each listener captures its own digit.
                string digit = i.ToString();
                mNumberRoot.Find(digit).GetComponent<Button>().onClick.AddListener(() => OnNumberClick(digit));
            }
            mDeleteButton.onClick.AddListener(OnDeleteClick);
            mOkButton.onClick.AddListener(OnOkClick);
            mCloseButton.onClick.AddListener(OnCloseClick);
        }
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 每次打开时从空白开始输入
    /// </summary>
    public void OpenPage()
    {
        // Only clears the input and its text; showing the page is left to the caller.
        mInput = string.Empty;
        mNumberText.text = mInput;
    }

    private void OnNumberClick(string digit)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
        // The click sound plays even for a refused key; refusing a leading 0 means the value
        // entered is never 0.
        if (mInput.Length >= MAX_DIGITS || (mInput.Length == 0 && digit == "0"))
        {
            return;
        }
        mInput += digit;
        mNumberText.text = mInput;
    }

    private void OnDeleteClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
        if (mInput.Length > 0)
        {
            mInput = mInput.Substring(0, mInput.Length - 1);
        }
        mNumberText.text = mInput;
    }

    private void OnOkClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
        gameObject.SetActive(false);
        if (mInput.Length > 0 && onInputOk != null)
        {
            // Cannot overflow: 15 digits at most, so the largest value is 999999999999999, far
            // below long.MaxValue; with empty input nothing is called.
            onInputOk(long.Parse(mInput));
        }
    }

    private void OnCloseClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.CloseClick);
        gameObject.SetActive(false);
    }
}
