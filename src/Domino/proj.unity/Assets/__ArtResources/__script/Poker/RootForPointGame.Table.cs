/*
 * Drives a 3D Domino point-game table from lobby events: Start subscribes to game-message,
 * room-enter and chat events, then builds the table from the room-enter body the lobby already
 * holds. UpdateRoom rotates server chair numbers onto seven fixed seat prefabs so the local
 * player's chair lands on seat 0, and gives every chair to m_3DController. OnGameMessage checks
 * the logicSeq of each sequenced payload with CheckNeedRevert and routes it by runtime type to a
 * handler that updates seats, the 3D table and the move-history text. History replies skip the
 * sequence check. Button listeners live between OnEnable and OnDisable, and event listeners are
 * removed in OnDestroy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using ClientProto;
using DG.Tweening;
using DominoProto;
using PointGame;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 3D 多米诺牌桌的另一半: 座位表, 进房应答, 游戏消息, 下注按钮, 历史页和返回页
/// </summary>
public partial class RootForPointGame
{
    // 座位预制体里的名字: 自己的位置是 "PlayerInfo_0 (0)"
    private const string SeatName = "PlayerInfo_0 ({0})";
    /// <summary>
    /// Awake caches exactly this many seat prefabs. UpdateRoom indexes them modulo the room's
    /// maxmember, so a room must not have more members than this.
    /// </summary>
    private const int MaxSeat = 7;
    /// <summary>
    /// Placeholder tokens that pkf and pjz replace by plain string substitution in the localized
    /// move-history templates.
    /// </summary>
    private const string MOVEHIS_KEY_NAME = "{NAME}";
    private const string MOVEHIS_KEY_MONEY = "{MONEY}";
    private const string MOVEHIS_KEY_CARDS = "{CARDS}";
    private const string MOVEHIS_KEY_TYPE = "{TYPE}";

    /// <summary>
    /// Returned by GetInstance. OnDestroy clears it only while it still refers to this table, so a
    /// newer table's reference is left alone.
    /// </summary>
    private static RootForPointGame _instance;

    [SerializeField]
    internal Point3DController m_3DController;
    [SerializeField]
    private Transform mPlayerRoot;
    [SerializeField]
    private GameObject[] mPlayerFivePtn;
    [SerializeField]
    private GameObject[] mPlayerSevenPtn;
    [SerializeField]
    private UIPointResultControl mGameResultControl;
    [SerializeField]
    private UIGamePointBuyJackpot mBuyJackpot;
    [SerializeField]
    private UIPointDragCard mDragCard;

    // 轮到自己时的下注条: 提示和按钮在它下面
    [SerializeField]
    private GameObject mUserBar;
    [SerializeField]
    private GameObject mTurnBar;

    [SerializeField]
    private Button mHistoryButton;
    [SerializeField]
    private Button mBackButton;
    [SerializeField]
    private Button mAddChipsButton;
    [SerializeField]
    private Animator mHisdtoryAnimator;
    [SerializeField]
    private Animator mBackAnimator;

    [SerializeField]
    private GameObject mTablePKGo;
    [SerializeField]
    private Transform[] mPkGoTf;
    [SerializeField]
    private float mPkTweenTime = 0.5f;
    [SerializeField]
    private float mPkWaitTime = 0.5f;

    [SerializeField]
    private Text mTableJackPotText;
    [SerializeField]
    private GameObject[] mGame5AllinChipsRoot;
    [SerializeField]
    private Text[] mGame5AllinChipsText;
    [SerializeField]
    private Sprite[] mChipsImage;
    [SerializeField]
    private Texture[] m_HeadTextureAry;
    [SerializeField]
    private Sprite[] cardFornt;
    [SerializeField]
    private Sprite[] mEmojAllSpriteLists;

    /// <summary>
    /// Taken from the room-enter body's gameid each time UpdateRoom runs.
    /// </summary>
    public string mGameID;
    // 点了哪个座位 (座位按名字写入)
    public int mCurSitNum = -1;

    private string mRoomID;
    /// <summary>
    /// Starts at -1 and is read through LogicSeq.
    /// </summary>
    private int mLogicSeq = -1;
    // 按座位号排的座位; 所有座位 (含这个房间用不到的)
    private List<UIPointPlayer> mGamePlayerList = new List<UIPointPlayer>();
    /// <summary>
    /// Seat components in prefab order, where index 0 is the local viewpoint, cached once in Awake.
    /// mGamePlayerList holds the same objects reordered by server chair.
    /// </summary>
    private UIPointPlayer[] mGame4PlayerArray = new UIPointPlayer[MaxSeat];
    private List<int> mPublicPokerList = new List<int>();
    private Text mBetNoticeText;
    private DominoUserBar mUserBarScp;
    private hisMemberInfo[] mHistoryMembers;

    private int mZhuangJiaChair;
    private int mPreSelectIndex;
    private bool mIsGameStart;
    private bool mIsStartPlayResult;
    private bool mChatPageIsChat;
    private int mOpenHistoryPageTimes;
    private Coroutine pkCoroutine;
    private Tweener mPkGoTweener;
    private Tween mTablePotChange;
    private int mCurChipsCount;
    private long mToJumpValue;
    private long mCurJumpValue;
    private long mJumpSpeed;
    private Coroutine mJumpCor;
    private float mCountAllTime;
    private float mCountSubTime;
    private float mCountTableTime;
    private float mCheckCardEndTime;
    // 出牌记录: 第 0 条是聊天页的读取状态
    private List<string> moveHistory = new List<string>() { UIPointChatPage.HistoryState.UnDone.ToString() };
    /// <summary>
    /// Starts at 1 because index 0 of moveHistory is the read-state entry, not a record.
    /// </summary>
    private int curHistoryStrHeadIndex = 1;

    public static RootForPointGame GetInstance()
    {
        return _instance;
    }

    /// <summary>心跳读取的逻辑序号</summary>
    public int LogicSeq
    {
        get { return mLogicSeq; }
    }

    /// <summary>
    /// The room's maxmember. This is how many chairs UpdateRoom lays out and the modulus of the
    /// seat rotation.
    /// </summary>
    public int CurRoomPlayerCount { get; private set; }

    /// <summary>
    /// minGold from the private room info, set in UpdateRoom.
    /// </summary>
    public long MinSitdownMon { get; private set; }

    public string GetRoomId()
    {
        return mRoomID;
    }

    public hisMemberInfo[] GetHistoryMembers()
    {
        return mHistoryMembers;
    }

    public void ShowTips(string tips)
    {
        GameManager.ShowMessage(tips, GameManager.MessageType.enType_Tip);
    }

    void Awake()
    {
        // bqap runs before any seat lookups.
        bqap();
        mBetNoticeText = mUserBar.transform.Find("mBetNoticeText").GetComponent<Text>();
        mUserBarScp = new DominoUserBar(mUserBar);
        for (int i = 0; i < MaxSeat; i++)
        {
            // Each name "PlayerInfo_0 (i)" must exist under mPlayerRoot and carry a UIPointPlayer,
            // or the chained GetComponent call fails.
            mGame4PlayerArray[i] = mPlayerRoot.Find(string.Format(SeatName, i)).GetComponent<UIPointPlayer>();
        }
    }

    void Start()
    {
        GlobalEventNotify.GetInstance().AddEventListener(EventKey.GAME_MESSAGE, OnGameMessage);
        GlobalEventNotify.GetInstance().AddEventListener(EventKey.ROOM_ENTER, OnRoomEnter);
        GlobalEventNotify.GetInstance().AddEventListener(EventKey.CHAT, OnChat);
        // The drag card's click goes to the 3D controller. EndPean resets it here, OnSendHandCard
        // calls StartPean on a later deal, and last-card or compare results call EndPean again.
        mDragCard.onClick = m_3DController.FeschBasicInfo;
        mDragCard.EndPean();
        mUserBar.SetActive(false);
        mTurnBar.SetActive(false);
        mTablePKGo.SetActive(false);
        // Builds from the cached room-enter body, so the table is filled even if no ROOM_ENTER
        // event arrives after this page starts.
        UpdateRoom();
    }

    void OnEnable()
    {
        // Added on enable and removed on disable in matching pairs, so re-enabling the table does
        // not register the handlers twice.
        mHistoryButton.onClick.AddListener(bqdz);
        mBackButton.onClick.AddListener(bqdv);
        mAddChipsButton.onClick.AddListener(pky);
    }

    void OnDisable()
    {
        mHistoryButton.onClick.RemoveListener(bqdz);
        mBackButton.onClick.RemoveListener(bqdv);
        mAddChipsButton.onClick.RemoveListener(pky);
    }

    void OnDestroy()
    {
        if (_instance == this)
        {
            _instance = null;
        }
        // The notifier is fetched without creation and null-checked, so teardown does not depend
        // on the notifier still existing.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(EventKey.GAME_MESSAGE, OnGameMessage);
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(EventKey.ROOM_ENTER, OnRoomEnter);
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEventListener(EventKey.CHAT, OnChat);
        }
    }

    private void OnRoomEnter(int eventId, object data)
    {
        UpdateRoom();
        // After the rebuild, pif runs.
        pif();
    }

    // 房间里的聊天: 说话人座位上的气泡
    private void OnChat(int eventId, object data)
    {
        bqbr((SC_CMD_CHAT)data);
    }

    /// <summary>
    /// 按进房应答摆桌子: 座位 (自己坐下时从自己的座位数起), 筹码, 进行中的手牌, 彩金
    /// </summary>
    private void UpdateRoom()
    {
        SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        // The private room data is a JSON string inside the enter body, parsed with JsonUtility
        // into DominoProto.FixRoomTexasInfo.
        DominoProto.FixRoomTexasInfo info = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(body.roomInfo.fixRoomPrivate);
        mGameID = body.gameid;
        mRoomID = body.roomid;
        CurRoomPlayerCount = body.roomInfo.maxmember;
        MinSitdownMon = info.minGold;
        int myChair = LMMonoSingleton<LobbyManager>.GetInstance().GetMyChairID();
        // A watcher has chair -1. Clamping to 0 makes the rotation start from chair 0, while the
        // mode below switches every seat to watch mode.
        int firstChair = Mathf.Max(myChair, 0);
        PlayerMode mode = myChair < 0 ? PlayerMode.enPlayerMode_Watch : PlayerMode.enPlayerMode_Game;

        mGamePlayerList.Clear();
        for (int i = 0; i < mGame4PlayerArray.Length; i++)
        {
            // All seven prefabs are initialised. Those at index CurRoomPlayerCount or above get
            // false, marking them as outside this room.
            mGame4PlayerArray[i].InitPlayerData(mode, i < CurRoomPlayerCount);
        }
        for (int chair = 0; chair < CurRoomPlayerCount; chair++)
        {
            // Adding CurRoomPlayerCount keeps the operand non-negative before the modulo. Example
            // with 5 players and my chair 3: chair 3 goes to seat 0, chair 4 to 1, chair 0 to
            // (0-3+5)%5=2, chair 1 to 3, chair 2 to 4.
            mGamePlayerList.Add(mGame4PlayerArray[(chair - firstChair + CurRoomPlayerCount) % CurRoomPlayerCount]);
        }

        m_3DController.Init(CurRoomPlayerCount);
        // Computes the seat index where chair 0 appears, matching the rotation above. With 5
        // players and my chair 3 this is (5-3)%5=2. With my chair 0 it is 5%5=0.
        m_3DController.InitPlayerInfo((CurRoomPlayerCount - firstChair) % CurRoomPlayerCount);
        for (int chair = 0; chair < CurRoomPlayerCount; chair++)
        {
            // Per chair in chair order, the seat gets the room turntable, the member and the room
            // id, and the 3D controller creates the chair's info and applies PlayerStandUp with
            // that member.
            RoomMember member = LobbyManager.GetMember(body, chair);
            mGamePlayerList[chair].SetCurRoomTurntable();
            mGamePlayerList[chair].SetPlayerMember(member, chair, mRoomID);
            m_3DController.CreatePlayerInfo(chair);
            m_3DController.PlayerStandUp(member);
        }
        // Restores hands listed in the room info. Only the local chair's cards are passed as
        // revealed, and only its seat also plays the deal display with a comma-joined card list.
        if (info.memberInfo != null)
        {
            foreach (hisMemberInfo hand in info.memberInfo)
            {
                m_3DController.SetPlayerCards(hand.iChairId, hand.handCards, hand.iChairId == myChair);
                if (hand.iChairId == myChair)
                {
                    mGamePlayerList[myChair].PlaySendCard(string.Join(",", hand.handCards));
                }
            }
        }
        // The buy-jackpot panel is initialised first, then given the three buy options and the
        // current bought value.
        mBuyJackpot.Init();
        mBuyJackpot.SetInfo(info.buyJackpot1, info.buyJackpot2, info.buyJackpot3);
        mBuyJackpot.SetBuyJackpotMoney(info.buyJackpotVal);
    }

    private void OnGameMessage(int eventId, object data)
    {
        // Anything that is not a GameEventData is ignored. After that, the payload is matched by
        // runtime type with "is" checks, in this order.
        GameEventData msg = data as GameEventData;
        if (msg == null)
        {
            return;
        }
        if (msg.data is SC_SUBS_SEND_HAND_CARD)
        {
            SC_SUBS_SEND_HAND_CARD deal = (SC_SUBS_SEND_HAND_CARD)msg.data;
            // A sequenced payload is handled only when CheckNeedRevert returns false for its
            // logicSeq. The same gate wraps every branch below except history.
            if (!CheckNeedRevert(deal.logicSeq))
            {
                OnSendHandCard(deal);
            }
        }
        else if (msg.data is SC_SUBS_NOTICE_BET)
        {
            SC_SUBS_NOTICE_BET notice = (SC_SUBS_NOTICE_BET)msg.data;
            if (!CheckNeedRevert(notice.logicSeq))
            {
                OnNoticeBet(notice);
            }
        }
        else if (msg.data is SC_SUBS_SEND_BET)
        {
            SC_SUBS_SEND_BET bet = (SC_SUBS_SEND_BET)msg.data;
            if (!CheckNeedRevert(bet.logicSeq))
            {
                OnSendBet(bet);
            }
        }
        else if (msg.data is SC_SUBS_COMP_CARDS_RES)
        {
            SC_SUBS_COMP_CARDS_RES res = (SC_SUBS_COMP_CARDS_RES)msg.data;
            if (!CheckNeedRevert(res.logicSeq))
            {
                pjf(res);
            }
        }
        else if (msg.data is SC_SUBS_ADD_CHIPS)
        {
            SC_SUBS_ADD_CHIPS addChips = (SC_SUBS_ADD_CHIPS)msg.data;
            if (!CheckNeedRevert(addChips.logicSeq))
            {
                piy(addChips);
            }
        }
        else if (msg.data is SC_SUBS_SHOW_LAST_CARD)
        {
            SC_SUBS_SHOW_LAST_CARD lastCard = (SC_SUBS_SHOW_LAST_CARD)msg.data;
            if (!CheckNeedRevert(lastCard.logicSeq))
            {
                OnShowLastCard(lastCard);
            }
        }
        else if (msg.data is SC_SUBS_QUERY_HISTORY)
        {
            // History replies carry no sequence check and are always cached.
            OnQueryHistory((SC_SUBS_QUERY_HISTORY)msg.data);
        }
    }

    /// <summary>
    /// 发牌: 第一次每人三张, 第二次每人一张; 自己的最后一张先盖着, 拖开偷看
    /// </summary>
    private void OnSendHandCard(SC_SUBS_SEND_HAND_CARD deal)
    {
        mIsGameStart = true;
        // The dealer chair is kept in mZhuangJiaChair and passed to ShowDPosition.
        mZhuangJiaChair = deal.iZhuangJiaChair;
        int myChair = LMMonoSingleton<LobbyManager>.GetInstance().GetMyChairID();
        // Only chairs listed in the deal are marked playing. Other seats keep whatever flag they
        // had.
        foreach (int chair in deal.chairs)
        {
            mGamePlayerList[chair].SetPlaying(true);
        }
        m_3DController.ShowDPosition(mZhuangJiaChair, true);
        piw(deal.cards, deal.delay, deal.isFirstDeal);
        // Watchers (chair -1) and seated players missing from deal.chairs skip the local display,
        // since Array.IndexOf returns -1 for an absent chair.
        if (myChair >= 0 && Array.IndexOf(deal.chairs, myChair) >= 0)
        {
            mGamePlayerList[myChair].PlaySendCard(string.Join(",", deal.cards));
            // Only a deal that is not the first enables the drag-to-peek card.
            if (!deal.isFirstDeal)
            {
                mDragCard.StartPean();
            }
        }
    }

    /// <summary>
    /// 轮到某座位: 头像上的计时圈; 轮到自己时显示下注条和提示
    /// </summary>
    private void OnNoticeBet(SC_SUBS_NOTICE_BET notice)
    {
        mTurnBar.SetActive(true);
        // All clocks are hidden first, so only the notified chair's timer is visible.
        m_3DController.HideAllCropClock();
        m_3DController.SetPlayerClock(notice.iCharId, notice.leftTime, notice.totalTime);
        bool isMyTurn = notice.iCharId == LMMonoSingleton<LobbyManager>.GetInstance().GetMyChairID();
        mUserBarScp.Show(notice, isMyTurn);
        // The prompt text comes from bqcb only on the local turn. Otherwise it is emptied, so a
        // prompt from an earlier turn does not linger.
        mBetNoticeText.text = isMyTurn ? bqcb(notice) : string.Empty;
    }

    /// <summary>
    /// 某座位下注: 座位上的本轮下注, 桌上的筹码和彩池, 出牌记录
    /// </summary>
    private void OnSendBet(SC_SUBS_SEND_BET bet)
    {
        // iCharId is a server chair used directly as an index into mGamePlayerList, so it must be
        // below CurRoomPlayerCount.
        UIPointPlayer player = mGamePlayerList[bet.iCharId];
        player.UpdateTurnScore((TPBetState)bet.betType, bet.betJetton);
        player.UpdatePlayerScore(bet.leftJetton);
        // A fold sets PlayerFold. Other bet types leave the flag as it was.
        if (bet.betType == (int)TPBetState.enTPBetState_FOLD)
        {
            player.PlayerFold = true;
        }
        m_3DController.HideAllCropClock();
        m_3DController.SetPlayerPrice((TPBetState)bet.betType, bet.iCharId, bet.leftJetton, bet.betJetton, true);
        m_3DController.SetChipPoolCount(bet.potJetton);
        // Only the local player's own bet hides the user bar.
        if (bet.iCharId == LMMonoSingleton<LobbyManager>.GetInstance().GetMyChairID())
        {
            mUserBar.SetActive(false);
        }
        // bqda records the move with the bettor's seat name, bet type and amount.
        bqda(player.GetPlayerName(), bet.betType, bet.betJetton);
    }

    private void OnShowLastCard(SC_SUBS_SHOW_LAST_CARD lastCard)
    {
        // Shows the chair's cards revealed on the 3D table and on its seat. For the local chair,
        // EndPean ends the peek started by the later deal.
        m_3DController.SetPlayerCards(lastCard.iCharId, lastCard.cards, true);
        mGamePlayerList[lastCard.iCharId].PlaySendCard(string.Join(",", lastCard.cards));
        if (lastCard.iCharId == LMMonoSingleton<LobbyManager>.GetInstance().GetMyChairID())
        {
            mDragCard.EndPean();
        }
    }

    private void OnQueryHistory(SC_SUBS_QUERY_HISTORY history)
    {
        // The reply is cached for GetHistoryMembers. The page is re-initialised only if it is
        // already open; otherwise only the cached array changes.
        mHistoryMembers = history.memberInfo;
        if (MLPanelMgr.IsOpen(MLPanelMgr.PointHistory))
        {
            MLPanelMgr.Show(MLPanelMgr.PointHistory, false).GetComponent<UIPointHistoryPage>().InitPage();
        }
    }

    #region 比牌结果 (UIPointResultControl 依次调用)

    internal void ShowPlayerCmpResult(CmpPlayer cmp)
    {
        // Reveals the compared chair's cards on its seat and on the 3D table. For the local chair,
        // EndPean closes the peek card as OnShowLastCard does.
        mGamePlayerList[cmp.CharId].ShowPlayerCmpResult(cmp, cmp.cardList);
        m_3DController.SetPlayerCards(cmp.CharId, cmp.cardList, true);
        if (cmp.CharId == LMMonoSingleton<LobbyManager>.GetInstance().GetMyChairID())
        {
            mDragCard.EndPean();
        }
    }

    internal void ShowPotCompare(int chair, PotCmpRes pot)
    {
        // chair is a server chair index into mGamePlayerList.
        mGamePlayerList[chair].PlayerPotCompare(pot);
    }

    #endregion

    /// <summary>
    /// 停掉上一次的比牌动画
    /// </summary>
    private void pji()
    {
        // Both handles are set to null after stopping, so calling this twice is harmless.
        // Kill(false) stops the DOTween tween without jumping it to its end values.
        if (this.pkCoroutine != null)
        {
            this.StopCoroutine(this.pkCoroutine);
            this.pkCoroutine = null;
        }
        if (this.mPkGoTweener != null)
        {
            this.mPkGoTweener.Kill(false);
            this.mPkGoTweener = null;
        }
    }

    /// <summary>
    /// PK 图标回到第 index 个大小
    /// </summary>
    private void pjh(int index)
    {
        // index must be within mPkGoTf. Only the scale is copied, not the position.
        this.mTablePKGo.transform.localScale = this.mPkGoTf[index].localScale;
    }

    private void pld(bool isShow)
    {
        this.mTablePKGo.SetActive(isShow);
    }

    /// <summary>
    /// 彩金数字跳到 mToJumpValue
    /// </summary>
    private IEnumerator pkq()
    {
        // Runs once per frame until the shown value equals mToJumpValue exactly.
        while (this.mCurJumpValue != this.mToJumpValue)
        {
            // Each step is a tenth of the remaining gap, with a floor of 1, so the count slows as
            // it nears the target. Example, from 0 to 1000 with mJumpSpeed 1: it adds 100, then
            // 90, then 81, down to single steps.
            long step = Math.Max(1, Math.Abs(this.mToJumpValue - this.mCurJumpValue) / 10);
            this.mCurJumpValue += this.mJumpSpeed * step;
            // D9 zero-pads to nine digits, so 1234 is shown as 000001234.
            this.mTableJackPotText.text = string.Format("{0:D9}", this.mCurJumpValue);
            yield return null;
        }
        this.mJumpCor = null;
    }

    /// <summary>
    /// 出牌记录: 比牌亮出的牌
    /// </summary>
    private void pkf(string playerName, int[] cards, int cardType)
    {
        // The localized template has {NAME}, {CARDS} and {TYPE} replaced. Cards are formatted from
        // logic codes by Point3DTestGame, and the type text comes from the Game5 poker class. bqdg
        // then receives the result.
        string text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5_MOVEHISTORY_RESULT);
        text = text.Replace(MOVEHIS_KEY_NAME, playerName);
        text = text.Replace(MOVEHIS_KEY_CARDS, Point3DTestGame.GetScpHandCardStrByLogic_Code(cards));
        text = text.Replace(MOVEHIS_KEY_TYPE, Game5.UIGame5PlayerPoker.GetCardTypeText(cardType));
        bqdg(text);
    }

    /// <summary>
    /// 出牌记录: 加了筹码
    /// </summary>
    private void pjz(string playerName, long money)
    {
        string text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME5_MOVEHISTORY_ADDCHIPS);
        text = text.Replace(MOVEHIS_KEY_NAME, playerName);
        // The amount is inserted with plain ToString, without digit grouping.
        text = text.Replace(MOVEHIS_KEY_MONEY, money.ToString());
        bqdg(text);
    }
}
