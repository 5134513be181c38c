/*
 * Seat countdown. countdownFromFor sets an end time leftTime seconds ahead, and Update shows the
 * whole seconds left, rounded up and never below 0.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 座位的下注倒计时 (秒)
/// </summary>
public class UIGame4PlayerTimeCutdown : MonoBehaviour
{
    [SerializeField]
    private Text mTimeText;

    /// <summary>
    /// -1 means stopped, and Update skips while this is not positive.
    /// </summary>
    private float mEndTime = -1f;

    public void countdownFromFor(int leftTime, int totalTime)
    {
        mEndTime = Time.time + leftTime;
        gameObject.SetActive(true);
    }

    public void stopCountdown()
    {
        mEndTime = -1f;
        gameObject.SetActive(false);
    }

    private void Update()
    {
        if (mEndTime > 0)
        {
            mTimeText.text = Mathf.Max(0, Mathf.CeilToInt(mEndTime - Time.time)).ToString();
        }
    }
}
