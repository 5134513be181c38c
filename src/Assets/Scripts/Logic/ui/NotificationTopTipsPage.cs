using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 推送消息的顶部提示
/// </summary>
public class NotificationTopTipsPage : MonoBehaviour
{
    private const float ShowSeconds = 3f;

    [SerializeField]
    private Text mTipsText;

    private float mCloseTime = -1f;

    public void showTips(string msg)
    {
        mTipsText.text = msg;
        mCloseTime = Time.time + ShowSeconds;
    }

    private void Update()
    {
        if (mCloseTime > 0 && Time.time >= mCloseTime)
        {
            mCloseTime = -1f;
            MLPanelMgr.Close(MLPanelMgr.NotificationTips);
        }
    }
}
