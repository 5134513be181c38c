/*
 * Drives one seat of a four-player poker table: head icon, nickname, chip count, dealer marker,
 * countdown, result badge, chip badge and the open, unopened and mask card images. setRoomMember
 * binds a RoomMember and resets the seat to hidden card backs, clearAll resets it between hands,
 * and HandPoker, SetOpenPoker and showHandCard fill in and reveal cards. SetHandCard instead
 * rebuilds the seat from a history record. The bound mRoomMember is shared by GetPlayerId,
 * GetChips, SetChips and the head click, while setCardTypeAndFee and Update share a pending-text
 * deadline for delayed label changes. Many public methods have a lower and upper camel-case twin;
 * most forward to one body, a few carry their own copy.
 */
using UnityEngine;
using UnityEngine.UI;
using BestHTTP.JSON;
using DG.Tweening;
using ClientProto;
using TexaspokerProto;
/// <summary>
/// Serialized references must be set in the inspector: mHeadImage, mNickName, mChipsText,
/// mTimeCutdown, mZhangJiaImage, mSendCardAnimation and the card arrays are used without null
/// checks, while mWaitText, mPlayerResult, mPlayerChip, mAnimator and mHeadButton are checked
/// before use.
/// </summary>
public class UIGame4PlayerPoker : MonoBehaviour
{
    //头像
    [SerializeField]
    private Image mHeadImage;
    //昵称
    [SerializeField]
    private Text mNickName;
    //牌型
    [SerializeField]
    private Text mCardTypeAndFee;
    //庄家
    [SerializeField]
    private Image mZhangJiaImage;
    //等待文字
    [SerializeField]
    private GameObject mWaitText;
    //筹码文本
    [SerializeField]
    private Text mChipsText;
    //倒计时
    [SerializeField]
    private UIGame4PlayerTimeCutdown mTimeCutdown;
    //手牌
    [SerializeField]
    private GameObject mHandCardRoot;
    /// <summary>
    /// Slot i shows card i of whatever card array is passed in; slots past the array's length keep
    /// their previous sprite.
    /// </summary>
    [SerializeField]
    private Image[] mOpenPokerArray;
    /// <summary>
    /// Each element needs a child named "SelectPoker", which clearAll hides and
    /// SendUnOpenPokerByServerData shows.
    /// </summary>
    [SerializeField]
    private Image[] mUnOpenPokerArray;
    /// <summary>
    /// Reset to the card back and hidden by setRoomMember and clearAll, and hidden again when
    /// showHandCard reveals the hand.
    /// </summary>
    [SerializeField]
    private Image[] mOpenPokerMaskArray;
    //头像按钮
    [SerializeField]
    private Button mHeadButton;

    //玩家的结果
    [SerializeField]
    private UIGame4PlayerResult mPlayerResult;
    //手牌动画
    [SerializeField]
    private Animator mAnimator;

    [SerializeField]
    private Transform mTargetTransform;
    //玩家的筹码
    [SerializeField]
    private UIGame4PlayerChip mPlayerChip;
    /// <summary>
    /// Receives this seat as its third argument when PlayChipAnimation starts it.
    /// </summary>
    [SerializeField]
    private UIGame4GetChipsAnimation mGetChipsAnimation;
    /// <summary>
    /// Reset in clearAll and handed out through GetSendCardAnimation.
    /// </summary>
    [SerializeField]
    private UIGame4SendCardAnimation mSendCardAnimation;
    /// <summary>
    /// 125/255, about 0.49 per channel, dims cards that are out of play.
    /// </summary>
    private Color mColorCardGray = new Color(125f/255f,125f/255f,125f/255f,1);
    /// <summary>
    /// Also used to restore the head image in setGray(false), so the head and cards share one
    /// "normal" tint.
    /// </summary>
    private Color mColorCardWhite = new Color(1,1,1,1);
    /// <summary>
    /// 80/255, about 0.31, so a grayed head is darker than a grayed card.
    /// </summary>
    private Color mColorHeadGray = new Color(80f / 255f, 80f / 255f, 80f / 255f, 1);
    /// <summary>
    /// Text waiting to be written to mCardTypeAndFee once the deadline below passes.
    /// </summary>
    private string mCardTypeAndFeeShowStr = string.Empty;
    /// <summary>
    /// Time.time deadline for the pending text; -1 means nothing is pending.
    /// </summary>
    private float mCardTypeAndFeeShowTime = -1;
    /// <summary>
    /// Starts at -1, so before any test run the elapsed time in Update is at least 1 second and the
    /// 0.7 second logging window stays closed.
    /// </summary>
    public float testStartTime = -1f;

    /// <summary>
    /// Resting world position of the dealer marker; Vector3.zero means it has not been captured
    /// yet.
    /// </summary>
    private Vector3 mInitPos = Vector3.zero;
    private void Start()
    {
        
    }

    private void Update()
    {
        // Example: setCardTypeAndFee("x", 1.5f) at Time.time 10 sets the deadline to 11.5, and the
        // first frame after 11.5 writes "x".
        if (mCardTypeAndFeeShowTime > 0 && Time.time > mCardTypeAndFeeShowTime)
        {
            // Clearing the deadline first makes the pending text apply once, not on every later
            // frame.
            mCardTypeAndFeeShowTime = -1;
            mCardTypeAndFee.text = mCardTypeAndFeeShowStr;
        }

        // isTest is one-shot: it is cleared at once, sets the test chip count, shows every open
        // slot and plays "chuxian" from the start on layer 0.
        if (isTest)
        {
            isTest = false;
            setPlayerChip(testChips);
            testStartTime = Time.realtimeSinceStartup;
            for (var i = 0; i < mOpenPokerArray.Length; i++)
            {
                mOpenPokerArray[i].gameObject.SetActive(true);
            }

            Animator ani = mHandCardRoot.GetComponent<Animator>();
            if (ani != null)
            {
                ani.Play("chuxian", 0, 0f);
            }
            logHandCardTransform();
        }
        else if (Time.realtimeSinceStartup - testStartTime < 0.7f)
        {
            // Keeps logging the two card transforms on every frame until 0.7 seconds of real time
            // have passed since the test started.
            logHandCardTransform();
        }
    }

    /// <summary>
    /// Expects children named "Poker0" and "Poker1" under mHandCardRoot.
    /// </summary>
    private void logHandCardTransform()
    {
        logPokerTransform("Poker0", "chuxian:");
        logPokerTransform("Poker1", "chuxian2:");
    }

    private void logPokerTransform(string pokerName, string tag)
    {
        // Transform.Find returns null for a missing child, so a missing name throws on the next
        // line.
        Transform poker = mHandCardRoot.transform.Find(pokerName);
        // Logs position x and y, scale x and y and the seconds since testStartTime.
        Debug.LogError(tag + poker.localPosition.x + ":" + poker.localPosition.y + ":" + poker.localScale.x + ":" + poker.localScale.y + ":" + (Time.realtimeSinceStartup - testStartTime));
    }

    //房间成员
    private RoomMember mRoomMember;

    /// <summary>
    /// Null-tolerant so seats whose prefab has no wait text can still be driven by the same calls.
    /// </summary>
    public void setWaitTextActive(bool active)
    {
        if (mWaitText == null)
        {
            return;
        }
        mWaitText.SetActive(active);
    }

    public void SetWaitTextActive(bool active)
    {
        setWaitTextActive(active);
    }

    /// <summary>
    /// Only tints the head image; card tints are set separately by setIsTest, SetHandCardGray and
    /// SendUnOpenPokerByServerData.
    /// </summary>
    private void setGray(bool gray)
    {
        if(gray)
        {
            mHeadImage.color = mColorHeadGray;
        }else
        {
            mHeadImage.color = mColorCardWhite;
        }
    }

    public void SetGray(bool gray)
    {
        setGray(gray);
    }

    public void SetHeadGray(bool gray)
    {
        setGray(gray);
    }

    //显示胜利的图片
    public void showWinPic(PotCmpRes res)
    {
        // res is only read when a result widget exists.
        if (mPlayerResult !=null)
        {
            mPlayerResult.ShowWin(res.winNoticeType);
        }
    }

    public void ShowWinPic(PotCmpRes res)
    {
        showWinPic(res);
    }

    public void HideResult()
    {
        if (mPlayerResult != null)
        {
            mPlayerResult.Hide();
        }
    }

    public void hideResult()
    {
        HideResult();
    }

    //设置昵称
    public void setNickName(string name)
    {
        // Resets to 24 first so a short name shown after a long one is not left at 20; the width
        // is measured at 24 and, if over 150, the font drops to 20.
        mNickName.fontSize = 24;
        mNickName.text = name;
        if(mNickName.preferredWidth > 150)
        {
            mNickName.fontSize = 20;
        }
    }
    //手牌倒计时
    public void countdownHandCard(int leftTime,int totalTime)
    {
        // Skipped quietly when the seat has no countdown widget.
        if(mTimeCutdown !=null)
        {
            mTimeCutdown.countdownFromFor(leftTime, totalTime);
        }
    }

    public void CountdownHandCard(int leftTime, int totalTime)
    {
        countdownHandCard(leftTime, totalTime);
    }

    public void StopCountdown()
    {
        if (mTimeCutdown != null)
        {
            mTimeCutdown.stopCountdown();
        }
    }

    public void stopCountdown()
    {
        StopCountdown();
    }

    public void setCardTypeAndFee(string cardTypeStr, float time = -1)
    {

        // A positive time defers the text through Update; zero or negative writes it now.
        if (time > 0)
        {
            mCardTypeAndFeeShowStr = cardTypeStr;
            mCardTypeAndFeeShowTime = Time.time + time;
        }
        else
        {
            mCardTypeAndFee.text = cardTypeStr;
            // Cancels any pending text so an earlier delayed call cannot overwrite this one later.
            mCardTypeAndFeeShowTime = -1;
        }
    }

    public void SetCardTypeAndFee(string cardTypeStr, float time = -1)
    {
        setCardTypeAndFee(cardTypeStr, time);
    }

    //部署庄家
    public Tween deployZhuanagJia(bool isShow, Transform endTransform, bool noAnim = false)
    {
        if (isShow)
        {
            // The marker is activated before its position is read so it is visible for the tween.
            mZhangJiaImage.gameObject.SetActive(true);
            // The first show captures the marker's layout position; later calls keep that value
            // even after the marker has been moved.
            if (mInitPos == Vector3.zero)
            {
                mInitPos = mZhangJiaImage.transform.position;
            }

            if (endTransform != null)
            {
                // The marker jumps to endTransform and then slides back to its resting spot, for
                // instance from another seat's marker returned by getZhuanJiaPos.
                mZhangJiaImage.transform.position = endTransform.position;
            }
            else
            {
                // With no start transform the marker starts at rest, so the tween has no distance
                // to cover.
                mZhangJiaImage.transform.position = mInitPos;
            }
            if (noAnim)
            {
                // noAnim still returns a tween, just a 0.1 second one instead of 0.6, so callers
                // can treat both cases alike.
                return mZhangJiaImage.rectTransform.DOMove(mInitPos, 0.1f);
            }
            else
            {
                return mZhangJiaImage.rectTransform.DOMove(mInitPos, 0.6f);
            }
            
        }else
        {
            mZhangJiaImage.gameObject.SetActive(false);
            // Hiding returns null, so callers must check before chaining on the tween.
            return null;
        }
    }

    //部署庄家
    public Tween DeployZhuanagJia(bool isShow, Transform endTransform, bool noAnim = false)
    {
        return deployZhuanagJia(isShow, endTransform, noAnim);
    }

    /// <summary>
    /// Only changes sprites for the first min(slots, cards) entries; it neither shows nor hides
    /// open slots and ignores extra card ids.
    /// </summary>
    public void setOpenPokerSrpite(int[] mCardList, bool needShowHand = false, float waitTime = 0f)
    {
        setGray(false);
        for (var i = 0; i < mOpenPokerArray.Length; i++)
        {
            if (i < mCardList.Length)
            {
                mOpenPokerArray[i].sprite = Game4CardUtil.GetCardSprite(mCardList[i]);
                
            }
        }

        // Revealing needs both the flag and a hand-card root.
        if (mHandCardRoot != null && needShowHand)
        {
            showHandCard(waitTime);
        }
    }

    /// <summary>
    /// Shows every unopened slot, whatever the card count, and hides every mask.
    /// </summary>
    public void showHandCard(float waitTime = 0)
    {
        Debug.LogError("showHandCard");
        for (var i = 0; i < mUnOpenPokerArray.Length; i++)
        {
            mUnOpenPokerArray[i].gameObject.SetActive(true);
        }

        for (var i = 0; i < mOpenPokerMaskArray.Length; i++)
        {
            mOpenPokerMaskArray[i].gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Returns null while the marker is hidden, which deployZhuanagJia treats as "start at rest".
    /// </summary>
    public Transform getZhuanJiaPos()
    {
        if (mZhangJiaImage.gameObject.activeSelf)
        {
            return mZhangJiaImage.transform;
        }
        return null;
    }

    public Transform GetZhuanJiaPos()
    {
        return getZhuanJiaPos();
    }

    //显示头像点击详情
    private void onClickHeadButton()
    {

        // The click sound plays before either branch.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);

        // The seat's member id is compared with the logged-in account to choose between the
        // own-profile view and another player's view.
        if (GetPlayerId().Equals(LoginManager.GetInstance().GetAccountBaseInfo().id))
        {
            // The panel is shown first, then its UIGame4ProfilePage on the root object is told to
            // show the own profile.
            GameObject obj = MLPanelMgr.Show(MLPanelMgr.Game4Profile, false);
            if(obj != null)
            {
                UIGame4ProfilePage page = obj.GetComponent<UIGame4ProfilePage>();
                if(page != null)
                {
                    page.onClickPlayerInfo();
                }
               
            }
            
        }else
        {
            //点击玩家信息
            GameObject gameAction = MLPanelMgr.Show(MLPanelMgr.Game4Profile, false);
            if (gameAction != null)
            {
                // Every active UIGame4ProfilePage under the panel receives the bound member, so
                // this seat must already have a RoomMember.
                UIGame4ProfilePage[] pages = gameAction.GetComponentsInChildren<UIGame4ProfilePage>();
                if(pages!= null)
                {
                    foreach (UIGame4ProfilePage p in pages)
                    {
                        if (p != null)
                        {
                            p.onClickPlayer(mRoomMember);
                        }
                    }
                }
                                     
            }
        }

        
    }

    #region API

    public void setIsTest()
    {
        // Grays the head and the open card images only; unopened slots keep their tint.
        setGray(true);
        for (var i = 0; i < mOpenPokerArray.Length; i++)
        {
            mOpenPokerArray[i].color = mColorCardGray;
        }
    }

    public void SetIsTest()
    {
        setIsTest();
    }

    //设置房间成员
    public void setRoomMember(RoomMember roomMember)
    {
        // Stored first so GetPlayerId, GetChips and later clicks see the new member.
        mRoomMember = roomMember;
        SetNickName(roomMember.name);
        setPlayerChip(roomMember.jetton);

        int headId = 0;
        // A null or empty icon falls back to head 0; any other value must parse as an int or
        // int.Parse throws.
        if (!string.IsNullOrEmpty(roomMember.icon))
        {
            headId = int.Parse(roomMember.icon);
        }
        mHeadImage.sprite = HeadIconUtil.GetHeadIcon(headId);

        if (mZhangJiaImage != null)
        {
            bool isZhuang = UIGame4Root.GetInstance().isBanker(mRoomMember.chair);
        }

        // The card back is loaded from Resources on each call; if the path does not resolve, the
        // slots get a null sprite.
        var pokerBack = Resources.Load("Poker/card_back", typeof(Sprite)) as Sprite;
        for (var i = 0; i < mOpenPokerArray.Length; i++)
        {
            mOpenPokerArray[i].sprite = pokerBack;
            mOpenPokerArray[i].gameObject.SetActive(false);
        }

        for (var i = 0; i < mUnOpenPokerArray.Length; i++)
        {
            mUnOpenPokerArray[i].sprite = pokerBack;
            mUnOpenPokerArray[i].gameObject.SetActive(false);
        }

        for (var i = 0; i < mOpenPokerMaskArray.Length; i++)
        {
            mOpenPokerMaskArray[i].sprite = pokerBack;
            mOpenPokerMaskArray[i].gameObject.SetActive(false);
        }

        // The countdown is hidden here without being stopped; StopCountdown is the call that stops
        // it.
        mTimeCutdown.gameObject.SetActive(false);
        // Cancels pending label text so it cannot appear on the new member's seat.
        mCardTypeAndFeeShowTime = -1;
        if (mCardTypeAndFee != null)
        {
            mCardTypeAndFee.text = string.Empty;
        }
    }

    public void SetRoomMember(RoomMember roomMember)
    {
        setRoomMember(roomMember);
    }

    public void clearAll()
    {
        if (mAnimator != null)
        {
            // Disabling the animator stops it from driving the card transforms while the seat is
            // reset.
            mAnimator.enabled = false;
        }

        var pokerBack = Resources.Load("Poker/card_back", typeof(Sprite)) as Sprite;

        for (var i = 0; i < mOpenPokerArray.Length; i++)
        {
            mOpenPokerArray[i].sprite = pokerBack as Sprite;
            mOpenPokerArray[i].gameObject.SetActive(false);
            // Restores the white tint left by setIsTest.
            mOpenPokerArray[i].color = mColorCardWhite;
        }

        mCardTypeAndFeeShowTime = -1;
        if (mCardTypeAndFee != null)
        {
            mCardTypeAndFee.text = string.Empty;
        }

        for (var i = 0; i < mUnOpenPokerArray.Length; i++)
        {
            mUnOpenPokerArray[i].sprite = pokerBack as Sprite;
            mUnOpenPokerArray[i].gameObject.SetActive(false);
            // Restores the white tint left by SetHandCardGray or SendUnOpenPokerByServerData.
            mUnOpenPokerArray[i].color = mColorCardWhite;
            // Clears the highlight that SendUnOpenPokerByServerData turns on; this throws if the
            // "SelectPoker" child is missing.
            Transform trans = mUnOpenPokerArray[i].transform.Find("SelectPoker");
            trans.gameObject.SetActive(false);
        }

        for (var i = 0; i < mOpenPokerMaskArray.Length; i++)
        {
            mOpenPokerMaskArray[i].sprite = pokerBack as Sprite;
            mOpenPokerMaskArray[i].gameObject.SetActive(false);
        }

        if (mHandCardRoot != null)
        {
            // mHandCardRoot is expected to carry an Animator.
            Animator ani = mHandCardRoot.GetComponent<Animator>();
            ani.enabled = false;
        }
        mSendCardAnimation.resetSendCardAnimation();
        setGray(false);
        setWaitTextActive(false);

        // The "touxiang" child of the head image is the mark SetChips turns on for a zero-chip
        // all-in.
        mHeadImage.transform.Find("touxiang").gameObject.SetActive(false);
        if (mPlayerChip != null)
        {
            mPlayerChip.Init();
        }

    }

    public void ClearAll()
    {
        clearAll();
    }

    //隐藏全下标记
    public void hideAllInMark()
    {
        mHeadImage.transform.Find("touxiang").gameObject.SetActive(false);
    }

    public void HideAllInMark()
    {
        hideAllInMark();
    }

    //设置用户筹码
    public void setPlayerChip(long chips)
    {
        // MoneyUtil.FormatMoney produces the text from the raw chip count.
        string showStr = MoneyUtil.FormatMoney(chips);
        mChipsText.text = showStr;
        reAdjustChipTxt();
    }

    public void SetPlayerChip(long chips)
    {
        setPlayerChip(chips);
    }

    private void reAdjustChipTxt()
    {
    }

    #endregion

    /// <summary>
    /// Adding on enable and removing on disable keeps exactly one handler across repeated enable
    /// cycles.
    /// </summary>
    private void OnEnable()
    {
        if(mHeadButton !=null)
        {
            mHeadButton.onClick.AddListener(onClickHeadButton);
        }
    }
    private void OnDisable()
    {
        if (mHeadButton != null)
        {
            mHeadButton.onClick.RemoveListener(onClickHeadButton);
        }
    }

    /// <summary>
    /// Re-enables the animator that clearAll turned off and plays "kaipaifanpai" from normalized
    /// time 0 on layer 0.
    /// </summary>
    public void playOpenPokerAnimation()
    {
        if (mAnimator != null)
        {
            mAnimator.enabled = true;
            mAnimator.Play("kaipaifanpai", 0, 0.0f);
        }
    }

    /// <summary>
    /// Same clip and start point as playOpenPokerAnimation.
    /// </summary>
    public void playOpenPokerAnimationNormal()
    {
        if (mAnimator != null)
        {
            mAnimator.enabled = true;
            mAnimator.Play("kaipaifanpai", 0, 0.0f);
        }
    }

    /// <summary>
    /// Drops the serialized references when the seat is destroyed.
    /// </summary>
    void OnDestroy()
    {
        mHeadImage = null;
        mZhangJiaImage = null;
        mChipsText = null;
        mTimeCutdown = null;
        mHandCardRoot = null;
        mOpenPokerArray = null;
        mUnOpenPokerArray = null;
        mOpenPokerMaskArray = null;
        mHeadButton = null;
        mPlayerResult = null;
        mAnimator = null;
        mTargetTransform = null;
        mPlayerChip = null;
        mGetChipsAnimation = null;
    }

    /// <summary>
    /// A separate copy of setNickName's body, with the same 24/20 font rule.
    /// </summary>
    public void SetNickName(string nickName)
    {
        mNickName.fontSize = 24;
        mNickName.text = nickName;
        if (mNickName.preferredWidth > 150)
        {
            mNickName.fontSize = 20;
        }
    }

    /// <summary>
    /// Returns an empty string when no member is bound.
    /// </summary>
    public string GetPlayerId()
    {
        if (mRoomMember != null)
        {
           return mRoomMember.id;
        }
        return string.Empty;
    }

    public string getPlayerId()
    {
        return GetPlayerId();
    }

    /// <summary>
    /// Returns 0 and logs an error when no member is bound.
    /// </summary>
    public long GetChips()
    {
        if (mRoomMember != null)
        {
            return mRoomMember.jetton;
        }
        Debug.LogError("mRoomMember is NULL!!!!");
        return 0;
    }

    public long getChips()
    {
        return GetChips();
    }

    public UIGame4SendCardAnimation GetSendCardAnimation()
    {
        return mSendCardAnimation;
    }

    public UIGame4SendCardAnimation getSendCardAnimation()
    {
        return GetSendCardAnimation();
    }

    //是否是test
    public bool isTest = false;
    //testChips
    public int testChips = 0;

    /// <summary>
    /// Rebuilds the seat from a history record: name and win amount always, the rest only when
    /// bIsSet is true.
    /// </summary>
    public void SetHandCard(TexaspokerProto.hisMemberInfo hisMember, bool isZhuang)
    {
        int[] cards = hisMember.handCards;
        string icon = hisMember.icon;
        long jetton = hisMember.winJetton;
        int chait = hisMember.iChairId;
        bool bSet = hisMember.bIsSet;
        bool bPlay = hisMember.bIsPlay;
        Debug.LogError("SetNickName;" + hisMember.name);
        SetNickName(hisMember.name);
        setPlayerChip(jetton);


        // When bIsSet is false, only the name and the chip label change; head, marker and cards
        // keep their old state.
        if (bSet)
        {
            setGray(false);
            if (mPlayerChip != null)
            {
                mPlayerChip.Init();
            }
            // The label is cleared first, then replaced by the fee text with {MONEY} filled in
            // when a fee was charged.
            setCardTypeAndFee(string.Empty);
            if(hisMember.feeJetton > 0)
            {
                setCardTypeAndFee(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_FEE).Replace("{MONEY}", hisMember.feeJetton.ToString()));
            }
            // winJetton above zero counts as a win; zero or a negative value does not.
            mPlayerResult.isWin(jetton > 0);

            int headId = 0;
            // A null or empty icon maps to head 0; anything else must parse as an int.
            if (icon == null || (icon != null && icon.Length == 0))
            {
                headId = 0;
            }
            else
            {
                headId = int.Parse(icon);
            }
            mHeadImage.sprite = HeadIconUtil.GetHeadIcon(headId);


            if (mZhangJiaImage != null)
            {
                if (isZhuang)
                {
                     mZhangJiaImage.gameObject.SetActive(true);
                }else
                {
                    mZhangJiaImage.gameObject.SetActive(false);
                }
            }

            mTimeCutdown.gameObject.SetActive(false);
            // A folded player gets hidden hand cards, a gray head and the FOLD chip badge,
            // whatever bIsPlay says.
            if (hisMember.betState == (int)TPBetState.enTPBetState_FOLD)
            {
                for (var i = 0; i < mUnOpenPokerArray.Length; i++)
                {
                    mUnOpenPokerArray[i].gameObject.SetActive(false);
                }

                setGray(true);
                if (mPlayerChip != null)
                {
                    mPlayerChip.ShowType((ChipType)ChipType.FOLD);
                }
            }
            else
            {
                // Played hands show card faces in the unopened slots; with 2 slots and 1 card,
                // slot 0 gets the card and slot 1 is hidden.
                if (bPlay)
                {
                    for (var i = 0; i < mUnOpenPokerArray.Length; i++)
                    {
                        if (i < cards.Length)
                        {
                            mUnOpenPokerArray[i].sprite = Game4CardUtil.GetCardSprite(cards[i]);
                            mUnOpenPokerArray[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            mUnOpenPokerArray[i].gameObject.SetActive(false);
                        }
                    }
                   
                }else
                {
                    // Players not in the hand get no cards and a gray head.
                    for (var i = 0; i < mUnOpenPokerArray.Length; i++)
                    {
                        mUnOpenPokerArray[i].gameObject.SetActive(false);
                    }
                    setGray(true);
                }
                
            }
        }
    }

    /// <summary>
    /// A separate copy of SetHandCard's body, not a forwarder, so a change to one must be repeated
    /// in the other.
    /// </summary>
    public void setHandCard(TexaspokerProto.hisMemberInfo hisMember, bool isZhuang)
    {
        int[] cards = hisMember.handCards;
        string icon = hisMember.icon;
        long jetton = hisMember.winJetton;
        int chait = hisMember.iChairId;
        bool bSet = hisMember.bIsSet;
        bool bPlay = hisMember.bIsPlay;
        Debug.LogError("SetNickName;" + hisMember.name);
        SetNickName(hisMember.name);
        setPlayerChip(jetton);


        if (bSet)
        {
            setGray(false);
            if (mPlayerChip != null)
            {
                mPlayerChip.Init();
            }
            setCardTypeAndFee(string.Empty);
            if (hisMember.feeJetton > 0)
            {
                setCardTypeAndFee(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_FEE).Replace("{MONEY}", hisMember.feeJetton.ToString()));
            }
            mPlayerResult.isWin(jetton > 0);

            int headId = 0;
            if (icon == null || (icon != null && icon.Length == 0))
            {
                headId = 0;
            }
            else
            {
                headId = int.Parse(icon);
            }
            mHeadImage.sprite = HeadIconUtil.GetHeadIcon(headId);


            if (mZhangJiaImage != null)
            {
                if (isZhuang)
                {
                    mZhangJiaImage.gameObject.SetActive(true);
                }
                else
                {
                    mZhangJiaImage.gameObject.SetActive(false);
                }
            }

            mTimeCutdown.gameObject.SetActive(false);
            if (hisMember.betState == (int)TPBetState.enTPBetState_FOLD)
            {
                for (var i = 0; i < mUnOpenPokerArray.Length; i++)
                {
                    mUnOpenPokerArray[i].gameObject.SetActive(false);
                }

                setGray(true);
                if (mPlayerChip != null)
                {
                    mPlayerChip.ShowType((ChipType)ChipType.FOLD);
                }
            }
            else
            {
                if (bPlay)
                {
                    for (var i = 0; i < mUnOpenPokerArray.Length; i++)
                    {
                        if (i < cards.Length)
                        {
                            mUnOpenPokerArray[i].sprite = Game4CardUtil.GetCardSprite(cards[i]);
                            mUnOpenPokerArray[i].gameObject.SetActive(true);
                        }
                        else
                        {
                            mUnOpenPokerArray[i].gameObject.SetActive(false);
                        }
                    }

                }
                else
                {
                    for (var i = 0; i < mUnOpenPokerArray.Length; i++)
                    {
                        mUnOpenPokerArray[i].gameObject.SetActive(false);
                    }
                    setGray(true);
                }

            }
        }
    }

   public void showHand()
    {
       
    }

    public void ShowHand()
    {

    }

    /// <summary>
    /// clearAll restores the white tint.
    /// </summary>
    public void SetHandCardGray()
    {
        for (var i = 0; i < mUnOpenPokerArray.Length; i++)
        {
            mUnOpenPokerArray[i].color = mColorCardGray;
        }
    }

    public void setHandCardGray()
    {
        SetHandCardGray();
    }

    public void SendUnOpenPokerByServerData(TexaspokerProto.CmpPlayer player, int[] seedCards)
    {
        // player.holeCards must have at least one entry per unopened slot, since it is indexed by
        // slot.
        int[] cardList = player.cardList;
        for(int i = 0; i < mUnOpenPokerArray.Length; i++)
        {
            int index = -1;
            for(int k = 0; k < cardList.Length; k++)
            {
                // Slot i stays white if its hole card appears in player.cardList and is grayed
                // otherwise; with hole cards A and B and a cardList holding only A, slot 0 is
                // white and slot 1 is gray.
                if (cardList[k] == player.holeCards[i])
                {
                    index = i;
                    break;
                }
            }
            if(index == -1)
            {
                mUnOpenPokerArray[i].color = mColorCardGray;
            }else
            {
                mUnOpenPokerArray[i].color = mColorCardWhite;
            }
        }


        for (int i = 0; i < mUnOpenPokerArray.Length; i++)
        {
            int index = -1;
            for (int k = 0; k < seedCards.Length; k++)
            {
                // Hole cards found in seedCards get their "SelectPoker" highlight shown; this
                // method never hides one, and clearAll does.
                if (seedCards[k] == player.holeCards[i])
                {
                    index = i;
                    break;
                }
            }
            if(index >=0)
            {
                Transform trans = mUnOpenPokerArray[i].transform.Find("SelectPoker");
                trans.gameObject.SetActive(true);
            }
        }
    }

    public void sendUnOpenPokerByServerData(TexaspokerProto.CmpPlayer player, int[] seedCards)
    {
        SendUnOpenPokerByServerData(player, seedCards);
    }

    public void SetChips(long chips, bool isOption)
    {
        // The bound member's jetton is updated even when the label is missing, so GetChips
        // reflects the new value.
        if (mRoomMember != null)
        {
            mRoomMember.jetton = chips;
        }
        if (mChipsText != null)
        {
            setPlayerChip(chips);
            // A zero balance after an action replaces the formatted amount with the localized
            // all-in text and shows the "touxiang" mark.
            if(isOption && chips == 0)
            {
                mChipsText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_USER_GOLD_ALLIN);
                reAdjustChipTxt();
                mHeadImage.transform.Find("touxiang").gameObject.SetActive(true);
            }
        }
    }

    public void setChips(long chips, bool isOption)
    {
        SetChips(chips, isOption);
    }
    
    public void PlayChipAnimation(long startJetton, long targetJetton, long fee)
    {
        if(mGetChipsAnimation !=null)
        {
            // The chip animation runs only when the component is assigned, but the fee label below
            // is scheduled either way.
            mGetChipsAnimation.Play(startJetton, targetJetton, this);
        }
        // The fee text appears 1.5 seconds later through the Update deadline, replacing whatever
        // the label then shows.
        setCardTypeAndFee(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME4_FEE).Replace("{MONEY}", fee.ToString()), 1.5f);
    }

    public void playChipAnimation(long startJetton, long targetJetton, long fee)
    {
        PlayChipAnimation(startJetton, targetJetton, fee);
    }

    public void HideZhuang()
    {
        mZhangJiaImage.gameObject.SetActive(false); 
    }

    public void hideZhuang()
    {
        HideZhuang();
    }

    /// <summary>
    /// Maps a bet state to a chip badge: ALLIN, BET and RAISE share RIASE, and the new-player big
    /// blind uses BIG_BLIND.
    /// </summary>
    public void DealPlayerChip(TPBetState type, long jetton)
    {
        // States not listed in the switch fall through with this default, so they also show
        // BIG_BLIND.
        ChipType clip = ChipType.BIG_BLIND;
        switch (type)
        {
            case TPBetState.enTPBetState_ALLIN:
            case TPBetState.enTPBetState_BET:
            case TPBetState.enTPBetState_RAISE:
                {
                    clip = ChipType.RIASE;
                    break;
                }
            case TPBetState.enTPBetState_BIGBLIND:
                {
                    clip = ChipType.BIG_BLIND;
                    break;
                }
            case TPBetState.enTPBetState_SMALLBLIND:
                {
                    clip = ChipType.MIN_BLIND;
                    break;
                }
            case TPBetState.enTPBetState_CHECK:
                {
                    clip = ChipType.CHECK;
                    break;
                }
            case TPBetState.enTPBetState_CALL:
                {
                    clip = ChipType.CALL;
                    break;
                }
            case TPBetState.enTPBetState_FOLD:
                {
                    clip = ChipType.FOLD;
                    break;
                }
            case TPBetState.enTPBetState_BIGBLIND_NEWPLAYER:
                {
                    clip = ChipType.BIG_BLIND;
                    break;
                }
        }
        if (mPlayerChip != null)
        {
            mPlayerChip.ShowChip(clip, jetton, false);
        }
    }

    public void dealPlayerChip(TPBetState type, long jetton)
    {
        DealPlayerChip(type, jetton);
    }

    //显示手牌
    public void ShowHandCard(float waitTime = 0)
    {
        // A separate copy of showHandCard's body.
        Debug.LogError("showHandCard");
        for (var i = 0; i < mUnOpenPokerArray.Length; i++)
        {
            mUnOpenPokerArray[i].gameObject.SetActive(true);
        }

        for (var i = 0; i < mOpenPokerMaskArray.Length; i++)
        {
            mOpenPokerMaskArray[i].gameObject.SetActive(false);
        }
    }

    public void ResetChipPos()
    {
        if (mPlayerChip != null)
        {
            mPlayerChip.ResetChip();
        }
    }

    public void resetChipPos()
    {
        ResetChipPos();
    }

    /// <summary>
    /// Same sprite loop as setOpenPokerSrpite; isOrigin decides whether the hand is revealed
    /// afterwards.
    /// </summary>
    public void SetOpenPoker(int[] cards,bool isOrigin = false, float waitTime = 0)
    {
        setGray(false);
        for (var i = 0; i < mOpenPokerArray.Length; i++)
        {
            if (i < cards.Length)
            {
                mOpenPokerArray[i].sprite = Game4CardUtil.GetCardSprite(cards[i]);

            }
        }

        if (mHandCardRoot != null && isOrigin)
        {
            showHandCard(waitTime);
        }
    }

    public void HandPoker(int[] cards, bool isAnim)
    {
        // Open slots are hidden so that only the unopened slots carry this hand.
        for (var i = 0; i < mOpenPokerArray.Length; i++)
        {
            mOpenPokerArray[i].gameObject.SetActive(false);
        }

        for (var i = 0; i < mUnOpenPokerArray.Length; i++)
        {
            // Sprites change only for slots that have a card, but every unopened slot is shown, so
            // slots past the card count show their previous sprite.
            if (i < cards.Length)
            {
                mUnOpenPokerArray[i].sprite = Game4CardUtil.GetCardSprite(cards[i]);

            }
            mUnOpenPokerArray[i].gameObject.SetActive(true);
        }

        // Plays the open animation from the start, re-enabling the animator.
        playOpenPokerAnimation();

        // Cancels pending label text and clears the label for the new hand.
        mCardTypeAndFeeShowTime = -1;
        if (mCardTypeAndFee != null)
        {
            mCardTypeAndFee.text = string.Empty;
        }
    }

    public void handPoker(int[] cards, bool isAnim)
    {
        HandPoker(cards, isAnim);
    }
}
