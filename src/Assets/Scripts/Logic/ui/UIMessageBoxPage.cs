/*
 * Fills a message box with title, content and either one or two buttons, and reports the click
 * once. Button listeners are added on enable and removed on disable, so reopening the page does
 * not stack duplicate listeners. With a callback, the callback must close the page. Without one, a
 * click closes the box itself.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 消息框: 标题, 内容, 确定/取消; 没有回调时点击即关闭
/// </summary>
public class UIMessageBoxPage : MonoBehaviour
{
    [SerializeField]
    private Text mTitleText;

    [SerializeField]
    private Text mContentText;

    [SerializeField]
    private Button mOkButton;

    [SerializeField]
    private Button mCancelButton;

    private MessageBoxCallback mCallback;

    private void OnEnable()
    {
        mOkButton.onClick.AddListener(OnOkClick);
        mCancelButton.onClick.AddListener(OnCancelClick);
    }

    private void OnDisable()
    {
        mOkButton.onClick.RemoveListener(OnOkClick);
        mCancelButton.onClick.RemoveListener(OnCancelClick);
    }

    public void ShowMessageBox(MessageBoxType type, string title, string content, MessageBoxCallback callback)
    {
        mTitleText.text = title;
        mContentText.text = content;
        // Cancel is visible only for the OK/Cancel type; otherwise only OK can be clicked.
        mCancelButton.gameObject.SetActive(type == MessageBoxType.enMessageBoxType_OK_CACNEL);
        mCallback = callback;
    }

    private void OnOkClick()
    {
        OnClick(MessageBoxResult.enMessageBoxResult_OK);
    }

    private void OnCancelClick()
    {
        OnClick(MessageBoxResult.enMessageBoxResult_Cancel);
    }

    private void OnClick(MessageBoxResult result)
    {
        // The callback is cleared before it is called. A callback that reopens the box with a new
        // callback keeps that new one, and a later click with no callback left closes the page.
        MessageBoxCallback callback = mCallback;
        mCallback = null;
        if (callback != null)
        {
            callback(result);
        }
        else
        {
            MLPanelMgr.Close(MLPanelMgr.MessageBox);
        }
    }
}
