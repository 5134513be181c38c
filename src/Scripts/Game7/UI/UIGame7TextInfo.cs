/*
 * Drives an in-game info panel: it fills in text fields that mostly come in H and V pairs, counts
 * money values up or down with DOTween, shows a wall clock, and runs a per-second countdown that
 * changes color as it falls. StartCount, CountForStart, CountForWaite, RectCount and PauseCount
 * only set shared fields such as CurTimeCount, IsCount and IsRecetCount, and Update does all the
 * ticking, sound, coloring and bar sizing from them. StopCount, StartDealing and HideForResult
 * switch the countdown widgets to a status view. StopCount and StartDealing also arm a timer that
 * Update uses to hide the vertical status view about three seconds later. Every number tween is
 * kept in one list so StopTween or Finish can kill them all together.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7TextInfo : MonoBehaviour
    {
        #region 数据字段
        [SerializeField]
        private Text mTitleText;
        [SerializeField]
        private Text mPlayerInfoTextH;
        [SerializeField]
        private Text mPlayerInfoTextV;
        [SerializeField]
        private Text mPlayerNumbTextH;
        [SerializeField]
        private Text mPlayerNumbTextV;
        [SerializeField]
        private Image mPlayerHeadImage;
        [SerializeField]
        private Text mTotalChipsTextH;
        [SerializeField]
        private Text mTotalChipsTextV;
        [SerializeField]
        private Text mConfirmBetTextH;
        [SerializeField]
        private Text mConfirmBetTextV;
        [SerializeField]
        private Text mLimitInfoTextH;
        [SerializeField]
        private Text mLimitInfoTextV;
        [SerializeField]
        private Text mPeriodeTextH;
        [SerializeField]
        private Text mPeriodeTextV;
        [SerializeField]
        private Text mPeriodeLiveText;
        [SerializeField]
        private Text mTimeInfoText;
        [SerializeField]
        private Text mDaojishiInfoTextH;
        [SerializeField]
        private Text mDaojishiInfoTextV;
        [SerializeField]
        private Text mDaojishiStopTextH;
        [SerializeField]
        private Text mDaojishiStopTextV;
        [SerializeField]
        private Text mDaojishiNumTextH;
        [SerializeField]
        private Text mDaojishiNumTextV;
        [SerializeField]
        private Text mWinLoseText;
        [SerializeField]
        private Image mDaojishiLeftImg;
        [SerializeField]
        private Image mDaojishiRightImg;
        [SerializeField]
        private Image mDaojishiQuanImg;
        [SerializeField]
        private Image mDaojishiVerticalBKGImg;
        [SerializeField]
        private GameObject mBuzhidaoshishaRoot;
        /// <summary>
        /// Realtime (seconds since startup) at which Update should process the next countdown tick.
        /// </summary>
        private float CurCount;
        /// <summary>
        /// Color and bar thresholds in seconds, from highest to lowest: the 80 to 40 band fades
        /// green toward yellow, the 40 to 15 band fades yellow toward red, and the rest shows plain
        /// red. TimeClip[0] is also the largest value RectCount accepts and the full-length point
        /// of the side bars.
        /// </summary>
        private float[] TimeClip = new float[] { 80f, 40f, 15f, 0f };
        /// <summary>
        /// Seconds left on the countdown; Update lowers it by one each tick and floors it at 0 once
        /// it goes negative.
        /// </summary>
        private float CurTimeCount = 80f;
        /// <summary>
        /// Realtime of the next wall-clock refresh, so the clock text is rebuilt at most once per
        /// second.
        /// </summary>
        private float TimeCount;
        /// <summary>
        /// IsRecetCount forces Update to process a tick on the very next frame without waiting for
        /// CurCount. IsTick lets the tick sound play only after one tick has passed outside the 1
        /// to 11 second window or since the last countdown ended.
        /// </summary>
        private bool IsChangeColor;
        private bool IsRecetCount;
        private bool IsCount;
        private bool IsTick;
        private bool IsTimer;
        /// <summary>
        /// When set, the next colored tick paints the vertical background with
        /// StartDealingBgImgColor instead of the countdown color, and then clears itself.
        /// </summary>
        private bool IsResultBgImgColor;

        /// <summary>
        /// IsStartDealing and CountForDealingSHow make a one-shot timer: once the realtime passes
        /// CountForDealingSHow, Update hides the vertical status text, background and
        /// mBuzhidaoshishaRoot.
        /// </summary>
        private bool IsStartDealing;
        private float CountForDealingSHow;
        /// <summary>
        /// Seconds the stop or dealing status view stays visible before Update hides it.
        /// </summary>
        private float StartDealingShowTextTime = 3f;

        /// <summary>
        /// Channels are given as byte values divided by 255, so they fall within Unity's 0 to 1
        /// color range.
        /// </summary>
        private Color ResultStatusBgImgColor = new Color(255f / 255f, 194f / 255f, 0f);
        private Color StartDealingBgImgColor = new Color(6f / 255f, 185f / 255f, 191f / 255f);

        /// <summary>
        /// Every tween started by LetTextNumberJump, so StopTween and Finish can kill them
        /// together.
        /// </summary>
        private List<Tweener> TweenerLst = new List<Tweener>();

        #endregion

        /// <summary>
        /// 停止运行所有动画
        /// </summary>
        public void StopTween()
        {
            print("text info stop tween now");
            // Killing each tween stops it mid-count without running its OnComplete, so a text
            // keeps whatever value it showed last. Clearing the list afterwards drops the dead
            // references.
            for (int i = 0; i < TweenerLst.Count; i++)
            {
                if (TweenerLst[i] != null)
                {
                    TweenerLst[i].Kill();
                }
            }
            TweenerLst.Clear();
        }
        /// <summary>
        /// 文字数字跳动
        /// </summary>
        /// <param name="target"></param>
        /// <param name="endCount"></param>
        /// <param name="delayTime"></param>
        /// <param name="time"></param>
        private Tweener LetTextNumberJump(Text target, long endCount, float delayTime = 0f,float time = -1f)
        {
            // -1 is a sentinel that selects the shared default jump duration from UIGame7Config.
            if (time == -1)
            {
                time = UIGame7Config.TWEEN_TIME_TEXTJUMP;
            }
            long curCount = 0;
            // The start value is read back from the text itself: the part after the last ':' with
            // commas removed. For example "Total:1,250" becomes 1250. If that part is not a valid
            // long, no tween runs and the text is left as it is.
            string[] strs = target.text.Split(':');
            string tmp = strs[strs.Length-1].Replace(",", string.Empty);
            if (long.TryParse(tmp, out curCount))
            {
                // When the value is already on screen nothing animates and null is returned, so
                // callers must not expect a tweener.
                if (curCount == endCount)
                {
                	return null;
                }
                Tweener numTweener =  null;
                // Each step truncates the float progress to a long and writes only the formatted
                // number, so any text before a ':' is replaced by the number alone.
                numTweener = DOTween.To(number =>
                {
                    long tmp2 = (long)number;
                    target.text = MoneyUtil.FormatMoney(tmp2);
                }, curCount, endCount, time).SetDelay(delayTime).OnComplete(() =>
                {
                    // Sets the exact target at the end, so float rounding during the tween never
                    // leaves an off-by-one value on screen.
                    target.text = MoneyUtil.FormatMoney(endCount);
                });
                // Registered so that StopTween or Finish can kill it when the phase ends.
                TweenerLst.Add(numTweener);
                return numTweener;
            }
            return null;
        }
        /// <summary>
        /// 设置说明文本
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        public void SetLimitText(long a, long b)
        {
            // Each variant is optional: a missing H or V text is skipped instead of raising an
            // error.
            if (mLimitInfoTextH)
            {
                this.mLimitInfoTextH.text = UIGame7Config.GetKg(a) + "-" + UIGame7Config.GetKg(b);
            }
            if (mLimitInfoTextV)
            {
                this.mLimitInfoTextV.text = UIGame7Config.GetKg(a) + "-" + UIGame7Config.GetKg(b);
            }
        }
        /// <summary>
        /// 设置标题
        /// </summary>
        /// <param name="a"></param>
        public void SetTitle(string a)
        {
            this.mTitleText.text = a;
        }
        /// <summary>
        /// 开启倒计时
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        public void StartCount(int a, int b)
        {
            // Disarms any pending auto-hide that StopCount or StartDealing set up, so the status
            // view cannot vanish during the new countdown.
            CountForDealingSHow = 0f;
            IsStartDealing = false;
            // Setting the next-tick time to now makes the first Update tick at once. For b = 30
            // that frame lowers the count to 29 and shows "29".
            CurCount = Time.realtimeSinceStartup;
            IsCount = true;
            // The first argument is not read here; only b sets the length.
            CurTimeCount = b;
            mDaojishiInfoTextH.enabled = true;
            mDaojishiInfoTextV.enabled = true;
            if (mDaojishiQuanImg)
            {
                mDaojishiQuanImg.rectTransform.parent.gameObject.SetActive(true);
            }
            mDaojishiNumTextH.enabled = true;
            mDaojishiNumTextV.enabled =true;
            mDaojishiStopTextH.enabled = false;
            mDaojishiStopTextV.enabled = false;
            mBuzhidaoshishaRoot.gameObject.SetActive(true);
            mDaojishiVerticalBKGImg.enabled = true;
        }
        /// <summary>
        /// 暂停计时
        /// </summary>
        /// <param name="a"></param>
        public void PauseCount(bool a)
        {
            // true pauses and false resumes. While paused, Update leaves CurTimeCount and the
            // display alone, but CurCount does not move forward, so the tick after resuming fires
            // on the first frame.
            IsCount = !a;
        }
        /// <summary>
        /// 阶段完成任务 停止所有动画
        /// </summary>
        public void Finish()
        {
            // Does the same as StopTween: kills every tracked number tween and empties the list.
            print("text info stop tween now");
            for (int i = 0; i < TweenerLst.Count; i++)
            {
                if (TweenerLst[i] != null)
                {
                    TweenerLst[i].Kill();
                }
            }
            TweenerLst.Clear();
        }
        /// <summary>
        /// 设置玩家信息文本
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <param name="d"></param>
        public void SetPlayerInfoText(string a, long b, bool c, float d = 0f)
        {
            if (this.mPlayerInfoTextH)
            {
                this.mPlayerInfoTextH.text = a;
                if (this.mPlayerNumbTextH)
                {
                    // c picks an animated count from the current text, delayed by d seconds, over
                    // a direct write. The number text is only touched when its matching info text
                    // exists.
                    if (c)
                    {
                        LetTextNumberJump(this.mPlayerNumbTextH, b, d);
                    }
                    else
                    {
                        this.mPlayerNumbTextH.text = MoneyUtil.FormatMoney(b);
                    }
                }
            }
            if (this.mPlayerInfoTextV)
            {
                this.mPlayerInfoTextV.text = a;
                if (this.mPlayerNumbTextV)
                {
                    if (c)
                    {
                        LetTextNumberJump(this.mPlayerNumbTextV, b, d);
                    }
                    else
                    {
                        this.mPlayerNumbTextV.text = MoneyUtil.FormatMoney(b);
                    }
                }
            }
        }
        /// <summary>
        /// Switches the countdown area to the result view: countdown widgets are hidden, the
        /// background takes the result color, and the pending status auto-hide is cancelled.
        /// </summary>
        public void HideForResult()
        {
            mDaojishiVerticalBKGImg.enabled = true;
            // A negative value means a later tick does no decrement and no recoloring; it only
            // floors the display at 0.
            CurTimeCount = -1f;
            IsRecetCount = false;
            IsStartDealing = false;
            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            if (mDaojishiQuanImg)
            {
                mDaojishiQuanImg.rectTransform.parent.gameObject.SetActive(false);
            }
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;
            mDaojishiStopTextH.enabled = false;
            mDaojishiStopTextV.enabled = false;
            mDaojishiVerticalBKGImg.color = ResultStatusBgImgColor;
            mBuzhidaoshishaRoot.gameObject.SetActive(true);
        }
        /// <summary>
        /// 设置本局期号
        /// </summary>
        /// <param name="a"></param>
        public void SetPeriodeText(string a)
        {
            if (this.mPeriodeTextH)
            {
                this.mPeriodeTextH.text = a;
            }
            if (this.mPeriodeTextV)
            {
                this.mPeriodeTextV.text = a;
            }
            if (this.mPeriodeLiveText)
            {
                // The live text adds a localized prefix to the period string, whereas the H and V
                // texts show only the string.
                mPeriodeLiveText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME7_TEXT_PERIODE) + a;
            }
        }
        /// <summary>
        /// 重置倒计时
        /// </summary>
        /// <param name="a"></param>
        public void RectCount(int a)
        {
            // Only values from TimeClip[3] to TimeClip[0] (0 to 80) are accepted; anything else is
            // ignored silently.
            if (this.TimeClip[0] >= ((float)a) && ((float)a) >= this.TimeClip[3])
            {
                this.CurTimeCount = a;
                // Makes the next frame tick at once, and that tick also decrements, so
                // RectCount(20) shows 19.
                this.IsRecetCount = true;
                this.IsCount = true;
            }
        }
        /// <summary>
        /// 设置总下注数值
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        public void SetTotalBetText(long a, bool b = true, float c = 0f)
        {
            // The animated or direct update runs only when both texts exist. Here the jump always
            // starts with no delay, and c is not read.
            if (this.mTotalChipsTextH && this.mTotalChipsTextV)
            {
                if (b)
                {
                    LetTextNumberJump(mTotalChipsTextH, a);
                    LetTextNumberJump(mTotalChipsTextV, a);
                }
                else
                {
                    mTotalChipsTextH.text = MoneyUtil.FormatMoney(a);
                    mTotalChipsTextV.text = MoneyUtil.FormatMoney(a);
                }
            }
        }
        /// <summary>
        /// 设置已下注数值
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        public void SetConfirmBetText(long a, bool b, float c = 0)
        {
            if (this.mConfirmBetTextH && this.mConfirmBetTextV)
            {
                // c is the delay in seconds before both jumps start.
                if (b)
                {
                    LetTextNumberJump(mConfirmBetTextH, a,c);
                    LetTextNumberJump(mConfirmBetTextV, a,c);
                }
                else
                {
                    mConfirmBetTextH.text = MoneyUtil.FormatMoney(a);
                    mConfirmBetTextV.text = MoneyUtil.FormatMoney(a);
                }
            }
        }
        /// <summary>
        /// 设置输赢数值
        /// </summary>
        /// <param name="a"></param>
        public void SetWinLose(long a = 0)
        {
            mWinLoseText.text = MoneyUtil.FormatMoney(a);
            // Zero counts as a win, so it is shown in green.
            if (a >= 0)
            {
                mWinLoseText.color = Color.green;
            }
            else
            {
                mWinLoseText.color = Color.red;
            }
        }
        /// <summary>
        /// 每帧刷新
        /// </summary>
        private void Update()
        {
            // The clock uses realtimeSinceStartup, so it keeps refreshing once per second even
            // when Time.timeScale is 0.
            if (this.TimeCount <= Time.realtimeSinceStartup)
            {
                this.TimeCount = Time.realtimeSinceStartup + 1f;
                this.mTimeInfoText.text = DateTime.Now.ToString("HH:mm:ss");
            }
            if (this.IsCount)
            {
                // A tick runs once per real second, or at once when a reset or StopCount has set
                // IsRecetCount.
                if (this.CurCount <= Time.realtimeSinceStartup || this.IsRecetCount)
                {
                    this.IsRecetCount = false;
                    // The tick sound plays only for counts from 1 to 11, and only after IsTick is
                    // set. A countdown that starts inside that window is silent on its first tick
                    // and ticks from then on.
                    if ((1f <= this.CurTimeCount && this.CurTimeCount <= 11f) && this.IsTick)
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                            LMMonoSingleton<LocManager>.GetInstance().GetAssetAudioPath(DefaultAssetName.ROULETTE_TICK));
                    }
                    else
                    {
                        if(false == this.IsTick)
                        {
                            this.IsTick = true;
                        }
                        if (false == this.IsTimer)
                        {
                            this.IsTimer = true;
                        }
                    }
                    // A negative count skips the decrement, recoloring and re-arming of CurCount,
                    // so the display just floors at 0.
                    if (this.CurTimeCount >= 0f)
                    {
                        this.CurTimeCount--;
                        // Going from 0 to -1 ends the countdown. Counting and ticking stop, and
                        // UIGame7Root is told that time has reached zero, once per countdown.
                        if (this.CurTimeCount < 0f)
                        {
                            IsCount = false;
                            IsTick = false;
                            UIGame7Root.Instance.ShowTipsWithTime0();
                        }
                        // The next tick is scheduled a full second from now, not from the old
                        // deadline, so a late frame pushes all later ticks back.
                        this.IsChangeColor = true;
                        this.CurCount = Time.realtimeSinceStartup + 1f;
                    }
                    else
                    {
                        this.IsChangeColor = false;
                    }
                    // With a negative count the upper bound is below 0, and Unity's Clamp then
                    // returns the lower bound, so the shown value never goes below 0.
                    this.CurTimeCount = Mathf.Clamp(this.CurTimeCount, 0f, this.CurTimeCount);
                    // Both number texts get the count; only the H one is recolored below.
                    this.mDaojishiNumTextH.text = this.CurTimeCount + string.Empty;
                    this.mDaojishiNumTextV.text = this.CurTimeCount + string.Empty;
                    if (this.IsChangeColor)
                    {
                        Color color = Color.green;
                        float alpha = 0f;
                        // Upper band, 80 down to just above 40: red rises from 0 to 1 on green. At
                        // 60 seconds alpha = (80 - 60) / 40 = 0.5, which gives (0.5, 1, 0).
                        if ((this.TimeClip[0] >= this.CurTimeCount) && (this.CurTimeCount > this.TimeClip[1]))
                        {
                            color = Color.green;
                            alpha = (1f * (this.TimeClip[0] - this.CurTimeCount)) / (this.TimeClip[0] - this.TimeClip[1]);
                            color.r = (float)alpha;
                        }
                        else if ((this.TimeClip[1] >= this.CurTimeCount) && (this.CurTimeCount > this.TimeClip[2]))
                        {
                            color = new Color(1f, 1f, 0f);
                            // Middle band, 40 down to just above 15: green falls on yellow. At 30
                            // seconds g = 1 - (40 - 30) / 25 = 0.6, which gives (1, 0.6, 0).
                            alpha = 1f - ((1f * (this.TimeClip[1] - this.CurTimeCount)) / (this.TimeClip[1] - this.TimeClip[2]));
                            color.g = (float)alpha;
                        }
                        else
                        {
                            // At 15 seconds or below, including 0, the color is solid red.
                            color = Color.red;
                        }
                        this.mDaojishiInfoTextH.color = color;
                        if (this.mDaojishiLeftImg)
                        {
                            this.mDaojishiLeftImg.color = color;
                        }
                        if (this.mDaojishiRightImg)
                        {
                            this.mDaojishiRightImg.color = color;
                        }
                        this.mDaojishiQuanImg.color = color;
                        this.mDaojishiNumTextH.color = color;
                        // IsResultBgImgColor lasts for one colored tick only. It keeps the
                        // background set by StopCount for the final forced tick and is then
                        // cleared.
                        mDaojishiVerticalBKGImg.color = IsResultBgImgColor ? StartDealingBgImgColor : color;
                        if (IsResultBgImgColor)
                        {
                            IsResultBgImgColor = false;
                        }
                        // Bar width is proportional to the remaining time over 80, so 40 seconds
                        // gives 65 * 40 / 80 = 32.5. The images are null-checked because Start
                        // clears those references.
                        float real = 65f * (CurTimeCount / this.TimeClip[0]);
                        if (this.mDaojishiLeftImg)
                        {
                            this.mDaojishiLeftImg.rectTransform.sizeDelta = new Vector2(real, 18);
                        }
                        if (this.mDaojishiRightImg)
                        {
                            this.mDaojishiRightImg.rectTransform.sizeDelta = new Vector2(real, 18);
                        }
                    }
                }
            }
            // One-shot auto-hide armed by StopCount or StartDealing. StartCount and HideForResult
            // clear IsStartDealing to cancel it, and only the vertical status text is hidden.
            if (IsStartDealing && CountForDealingSHow < Time.realtimeSinceStartup)
            {
                mDaojishiStopTextV.enabled = false;
                mDaojishiVerticalBKGImg.enabled = false;
                mBuzhidaoshishaRoot.gameObject.SetActive(false);
                IsStartDealing = false;
            }
        }
        /// <summary>
        /// 停止倒计时状态
        /// </summary>
        public void StopCount()
        {
            mDaojishiVerticalBKGImg.enabled = true;
            CurTimeCount = 0f;
            // A count of 0 plus a forced tick means the next Update, if counting is still on, goes
            // to -1, ends the countdown and calls ShowTipsWithTime0.
            IsRecetCount = true;
            // Keeps the start-dealing background color through that forced tick instead of the red
            // the tick would otherwise apply.
            IsResultBgImgColor = true;
            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            if (mDaojishiQuanImg)
            {
                mDaojishiQuanImg.rectTransform.parent.gameObject.SetActive(false);
            }
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;
            mDaojishiStopTextH.enabled = true;
            mDaojishiStopTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME7_TIME_STOP);
            mDaojishiStopTextH.color = Color.black;
            mDaojishiStopTextV.enabled = true;
            mDaojishiStopTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME7_TIME_STOP);
            mDaojishiStopTextV.color = Color.black;
            mDaojishiVerticalBKGImg.color = StartDealingBgImgColor;
            mBuzhidaoshishaRoot.gameObject.SetActive(true);
            // Arms the auto-hide, which Update runs StartDealingShowTextTime seconds from now.
            IsStartDealing = true;
            CountForDealingSHow = Time.realtimeSinceStartup + StartDealingShowTextTime;
        }
        private void OnDestroy()
        {
            // Drops the inspector references and the tween list when the component is destroyed.
            // Calling StopTween or Finish after this would fail on the null list.
            this.mPlayerInfoTextH = null;
            this.mPlayerInfoTextV = null;
            this.mPlayerNumbTextH = null;
            this.mPlayerNumbTextV = null;
            this.mTotalChipsTextH = null;
            this.mTotalChipsTextV = null;
            this.mConfirmBetTextH = null;
            this.mConfirmBetTextV = null;
            this.mLimitInfoTextH = null;
            this.mLimitInfoTextV = null;
            this.mPeriodeTextH = null;
            this.mPeriodeTextV = null;
            this.mTimeInfoText = null;
            this.mDaojishiInfoTextH = null;
            this.mDaojishiInfoTextV = null;
            this.mDaojishiStopTextH = null;
            this.mDaojishiStopTextV = null;
            this.mDaojishiNumTextH = null;
            this.mDaojishiNumTextV = null;
            this.mDaojishiLeftImg = null;
            this.mDaojishiRightImg = null;
            this.mDaojishiQuanImg = null;
            this.mDaojishiVerticalBKGImg = null;
            this.mBuzhidaoshishaRoot = null;

            this.TweenerLst = null;
        }

        private void Start()
        {
            // The head icon id comes from the logged-in account's icon string: null, an empty
            // string or no account info all give 0. A non-numeric string makes int.Parse throw.
            if (mPlayerHeadImage)
            {
                int headid = 0;
                ClientProto.AccountBaseInfo info = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
                if(info!=null)
                {
                    string headIDStr = info.icon;
                    if (headIDStr == null || (headIDStr != null && headIDStr.Length == 0))
                    {
                        headid = 0;
                    }
                    else
                    {
                        headid = int.Parse(headIDStr);
                    }
                }
                Sprite headImg = HeadIconUtil.GetHeadIcon(headid);
                this.mPlayerHeadImage.sprite = headImg;
            }
            // From here on both side bar references are null, so Update's checks skip their
            // coloring and sizing.
            if (mDaojishiRightImg)
            {
                mDaojishiRightImg = null;
            }
            if (mDaojishiLeftImg)
            {
                mDaojishiLeftImg = null;
            }

        }

        /// <summary>
        /// 开局倒计时
        /// </summary>
        public void CountForStart(int a, int b)
        {
            // Sets the localized label for the start phase, then runs the shared countdown setup.
            // CountForWaite does the same with the wait label.
            mDaojishiInfoTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME7_TIME_START);
            mDaojishiInfoTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME7_TIME_START);
            StartCount(a, b);
        }
        /// <summary>
        /// 等待倒计时
        /// </summary>
        public void CountForWaite(int a, int b)
        {
            mDaojishiInfoTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME7_TIME_WAITE);
            mDaojishiInfoTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME7_TIME_WAITE);
            StartCount(a, b);
        }
        public void StartDealing()
        {
            mDaojishiVerticalBKGImg.enabled = true;
            // Clearing the reset flag and zeroing the count means a countdown that is still
            // running ends on its next scheduled tick rather than at once.
            IsRecetCount = false;
            CurTimeCount = 0;
            // Arms the same three-second auto-hide as StopCount, but leaves IsResultBgImgColor
            // alone, so a final tick can recolor the vertical background.
            IsStartDealing = true;
            CountForDealingSHow = Time.realtimeSinceStartup + StartDealingShowTextTime;
            mDaojishiInfoTextH.enabled = false;
            mDaojishiInfoTextV.enabled = false;
            if (mDaojishiQuanImg)
            {
                mDaojishiQuanImg.rectTransform.parent.gameObject.SetActive(false);
            }
            mDaojishiNumTextH.enabled = false;
            mDaojishiNumTextV.enabled = false;
            mDaojishiStopTextH.enabled = true;
            mDaojishiStopTextH.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME7_TIME_DEALING);
            mDaojishiStopTextH.color = Color.black;
            mDaojishiStopTextV.enabled = true;
            mDaojishiStopTextV.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME7_TIME_DEALING);
            mDaojishiStopTextV.color = Color.black;
            mDaojishiVerticalBKGImg.color = StartDealingBgImgColor;
            mBuzhidaoshishaRoot.gameObject.SetActive(true);
        }
    }
}
