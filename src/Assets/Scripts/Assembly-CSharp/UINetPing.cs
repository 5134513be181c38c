/*
 * Shows a network-quality icon by pinging the first address in the game's JSON config. OnEnable
 * (and OnFlashingPingServer, which repeats its steps) stores that address in mCurIp, starts a Ping
 * and launches the FlashingPing coroutine. Once every mCurFlashingRate seconds the coroutine
 * checks whether the ping has finished. When it has, the coroutine records the round-trip time in
 * mCurPing, maps it to a sprite through ShowPingView and starts a fresh Ping to the same address.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UINetPing : MonoBehaviour
{
    /// <summary>
    /// Icons indexed by the level GetLanceType returns, 1 to 4, so the array needs at least five
    /// entries; entry 0 is never chosen by the code here.
    /// </summary>
    [SerializeField]
    private Sprite[] mSpriteArray;
    [SerializeField]
    private Image mNetImage;
    private Ping mPing;
    public int mCurPing;
    /// <summary>
    /// Loop condition for FlashingPing; nothing in this class sets it false, so the loop lasts
    /// until Unity stops the coroutine.
    /// </summary>
    private bool mIsPing = true;
    /// <summary>
    /// Seconds to wait between checks of the pending ping.
    /// </summary>
    private int mCurFlashingRate = 1;
    public string mCurIp = string.Empty;
    /// <summary>
    /// Millisecond upper bounds for the levels: up to 110 gives 4, up to 220 gives 3, up to 330
    /// gives 2, and anything higher gives 1.
    /// </summary>
    private int mLevel1 = 110;
    private int mLevel2 = 220;
    private int mLevel3 = 330;
    private int mLevel4 = 460;
    private void OnDestroy()
    {
        this.mSpriteArray = null;
        this.mNetImage = null;
    }
    private void OnEnable()
    {
        JosnConfigData josnConfigData = GameManager.GetInstance().JosnConfigData;
        if (josnConfigData != null)
        {
            List<IPData> ip_data = josnConfigData.ip_data;
            // With no config or an empty ip_data list, no ping is started and the icon keeps
            // whatever sprite it already has.
            if (ip_data != null && ip_data.Count > 0)
            {
                IPData iPData = ip_data[0];
                this.mCurIp = iPData.ip;
                this.mPing = new Ping(iPData.ip);
                base.StartCoroutine(this.FlashingPing());
            }
        }
    }
    private void OnFlashingPingServer()
    {
        JosnConfigData josnConfigData = GameManager.GetInstance().JosnConfigData;
        if (josnConfigData != null)
        {
            List<IPData> ip_data = josnConfigData.ip_data;
            if (ip_data != null && ip_data.Count > 0)
            {
                IPData iPData = ip_data[0];
                this.mCurIp = iPData.ip;
                this.mPing = new Ping(iPData.ip);
                base.StartCoroutine(this.FlashingPing());
            }
        }
    }
    /// <summary>
    /// Checks the bounds from lowest upward; for example 150 fails the first test, passes the
    /// second and gives 3.
    /// </summary>
    private int GetPingLevel(int ping)
    {
        if (ping <= this.mLevel1)
        {
            return 4;
        }
        if (ping <= this.mLevel2 && ping > this.mLevel1)
        {
            return 3;
        }
        if (ping <= this.mLevel3 && ping > this.mLevel2)
        {
            return 2;
        }
        return 1;
    }
    private void OnPingShow()
    {
    }
    private void OnHandleDestroy()
    {
        this.mSpriteArray = null;
        this.mNetImage = null;
    }
    private IEnumerator FlashingPing()
    {
        while (this.mIsPing)
        {
            // Waits before each check, so the first result appears no sooner than one interval
            // after enabling.
            yield return new WaitForSeconds((float)this.mCurFlashingRate);
            // An unfinished ping is left running and checked again on the next pass.
            if (this.mPing.isDone)
            {
                this.mCurPing = this.mPing.time;
                this.ShowPingView(this.mPing.time);
                // Releases the finished Ping before replacing it, since a Ping object measures a
                // single round trip.
                this.mPing.DestroyPing();
                this.mPing = new Ping(this.mCurIp);
            }
        }
    }
    private int GetLanceType(int a)
    {
        if (a <= this.mLevel1)
        {
            return 4;
        }
        if (a <= this.mLevel2 && a > this.mLevel1)
        {
            return 3;
        }
        if (a <= this.mLevel3 && a > this.mLevel2)
        {
            return 2;
        }
        return 1;
    }
    private void Update()
    {
    }
    /// <summary>
    /// Indexes mSpriteArray directly with the level; for example 400 ms gives level 1 and
    /// mSpriteArray[1].
    /// </summary>
    public void ShowPingView(int a)
    {
        int lanceType = this.GetLanceType(a);
        this.mNetImage.sprite = this.mSpriteArray[lanceType];
    }
    private void OnShowPingView()
    {
    }
    private void OnDisable()
    {
    }
    private IEnumerator CreateFlashingPing()
    {
        return this.FlashingPing();
    }
    /// <summary>
    /// Same mapping as ShowPingView, for a ping value supplied by the caller.
    /// </summary>
    public void LanceShow(int ping)
    {
        int lanceType = this.GetLanceType(ping);
        this.mNetImage.sprite = this.mSpriteArray[lanceType];
    }
}
