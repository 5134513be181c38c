/*
 * Shows a message and, once Time.time reaches the deadline set by ShowTips, closes its own page by
 * GameObject name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 提示条: 显示几秒后自动关闭 (关闭的是它所在的页面)
/// </summary>
public class UITipsPage : MonoBehaviour
{
    [SerializeField]
    private Text mTipsText;

    /// <summary>
    /// -1 means no close is pending; Update resets it after closing so it fires once.
    /// </summary>
    private float mCloseTime = -1f;

    public void ShowTips(string msg, float seconds)
    {
        mTipsText.text = msg;
        mCloseTime = Time.time + seconds;
    }

    private void Update()
    {
        if (mCloseTime > 0 && Time.time >= mCloseTime)
        {
            mCloseTime = -1f;
            MLPanelMgr.Close(gameObject.name);
        }
    }
}
