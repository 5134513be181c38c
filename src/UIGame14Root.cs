/*
 * Drives the table from three sources: the room-enter snapshot, parsed game sub-commands arriving
 * as GAME_MESSAGE events, and sit-down replies. InitTable rebuilds every seat and replays the
 * saved game state. The later handlers update seats, the play to beat and whose turn it is. The
 * hand itself lives in CardDataManager. This class feeds it server cards and polls which card
 * objects are raised each frame to keep its selection in step. It asks it whether a selection may
 * be played, then converts the cards back to server numbers and sends them.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using ClientProto;
using Big2Proto;
using Game14;
using NQPlayerMode = PointGame.PlayerMode;

/// <summary>
/// 大老二 (游戏 14) 的牌桌: 四个座位 (按椅子号), 坐下, 手牌 (CardDataManager 排序, 组合, 提示, 判断能否压过上家),
/// 滑动选牌 (SelectManager), 出牌, 结算, 房间里的聊天
/// </summary>
public class UIGame14Root : GameRoot<UIGame14Root>
{
    /// <summary>
    /// Sent with every play request to route it to this game.
    /// </summary>
    public const string GameId = "14";

    // 游戏消息的子命令
    public const int SUBS_GAME_START = 1;
    public const int SUBS_TURN = 2;
    public const int SUBS_PLAY_CARD = 3;
    public const int SUBS_GAME_RESULT = 4;

    private const int SEAT_COUNT = 4;
    private const int HAND_COUNT = 13;
    private const int GROUP_COUNT = 6;
    private const int CARD_TYPE_COUNT = 5;
    /// <summary>
    /// A hand card counts as selected when its local y is at least this value; SyncSelection reads
    /// the selection from card positions, not from click events.
    /// </summary>
    private const float CARD_UP_Y = 34f;

    // 滑动选牌: 手牌上的 CardMove 交给它
    public SelectManager cardManager;
    // 输赢的箭头: 0 赢, 1 输
    public Sprite[] Arrows;
    // 座位号的图, 按椅子号 + 1
    public Sprite[] SitNum;
    // 自己坐的椅子, 没坐下为 -1
    public int mCurSitNum = -1;

    [SerializeField]
    private UIGame14Player[] mPlayers;
    // 座位显示的位置 (自己坐下后自己在 0): 横屏, 竖屏
    [SerializeField]
    private Transform[] mPlayerPositions;
    [SerializeField]
    private Transform[] mLocalPositions;
    // 与 CardDataManager 的同名对象是同一批 (横屏一套, 竖屏 S 一套), 牌桌给其中的按钮接上点击
    [SerializeField]
    private Transform cardNormal;
    [SerializeField]
    private Transform cardNormalS;
    [SerializeField]
    private Transform groupCard;
    [SerializeField]
    private Transform groupCardS;
    [SerializeField]
    private Button groupBtn;
    [SerializeField]
    private Button groupBtnS;
    // 五张牌型的按钮: 顺子, 同花, 葫芦, 四带一, 同花顺
    [SerializeField]
    private GameObject[] gruopButton;
    [SerializeField]
    private GameObject[] gruopButtonS;
    [SerializeField]
    private Button mSortButton;
    [SerializeField]
    private Button mTipsButton;
    [SerializeField]
    private Button mPlayButton;
    [SerializeField]
    private Button mPassButton;
    [SerializeField]
    private Sprite[] mEmojAllSpriteLists;

    /// <summary>
    /// Taken from the same GameObject in Awake; it holds the hand, its groups and the rule checks.
    /// </summary>
    private CardDataManager mCardData;
    private bool mVertical;
    // 要压的上家牌 (服务器给的牌号), 牌型, 首轮必须带的牌 (CardDataManager 的数值)
    private Big2CardType mLastType;
    /// <summary>
    /// Each turn message replaces this with a new list, so a list handed out earlier is never
    /// changed here afterwards.
    /// </summary>
    private List<int> mLastCards = new List<int>();
    /// <summary>
    /// 0 when the turn names no required card; otherwise it is already converted by GetRealCardInt.
    /// </summary>
    private int mMustCard;

    /// <summary>
    /// 游戏消息 (子命令, privatedata) 转成牌桌读的消息体, 别的子命令不管
    /// </summary>
    public static object ParseGameMessage(int subcmd, string privatedata)
    {
        // The first parse picks up the shared wrapper fields such as logicSeq; the same JSON is
        // then parsed again into the sub-command's own type.
        Big2GameMessage msg = JsonUtility.FromJson<Big2GameMessage>(privatedata);
        msg.subcmd = subcmd;
        switch (subcmd)
        {
            case SUBS_GAME_START:
                msg.gameStart = JsonUtility.FromJson<SC_SUBS_GAME_START>(privatedata);
                break;
            case SUBS_TURN:
                msg.turn = JsonUtility.FromJson<SC_SUBS_TURN>(privatedata);
                break;
            case SUBS_PLAY_CARD:
                msg.playCard = JsonUtility.FromJson<SC_SUBS_PLAY_CARD>(privatedata);
                break;
            case SUBS_GAME_RESULT:
                msg.result = JsonUtility.FromJson<SC_SUBS_GAME_RESULT>(privatedata);
                break;
            default:
                // Unknown sub-commands yield null, and OnGameMessage drops them through its
                // as-cast.
                return null;
        }
        return msg;
    }

    protected override void Awake()
    {
        base.Awake();
        mCardData = GetComponent<CardDataManager>();
    }

    private void Start()
    {
        GlobalEventNotify.GetInstance().AddEventListener(EventKey.GAME_MESSAGE, OnGameMessage);
        GlobalEventNotify.GetInstance().AddEventListener(EventKey.ROOM_ENTER, OnRoomEnter);
        GlobalEventNotify.GetInstance().AddEventListener(EventKey.CHAT, OnChat);
        // Sit-down replies come through WsNetMgr rather than the event hub and are unregistered in
        // OnDestroy.
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CS_CMD_ROOM_SITDOWN, RspSitDown);

        mSortButton.onClick.AddListener(OnSortClick);
        mTipsButton.onClick.AddListener(OnTipsClick);
        mPlayButton.onClick.AddListener(OnPlayClick);
        mPassButton.onClick.AddListener(OnPassClick);
        groupBtn.onClick.AddListener(OnGroupClick);
        groupBtnS.onClick.AddListener(OnGroupClick);

        // 竖屏用 S 的一套, 另一套不显示; 没有手牌时组合, 组合按钮和牌型按钮都不显示
        mVertical = LoginManager.IsVerticalMode;
        (mVertical ? cardNormal : cardNormalS).gameObject.SetActive(false);
        (mVertical ? groupCard : groupCardS).gameObject.SetActive(false);
        groupBtn.gameObject.SetActive(false);
        groupBtnS.gameObject.SetActive(false);
        foreach (GameObject button in mVertical ? gruopButton : gruopButtonS)
        {
            button.SetActive(false);
        }
        GameObject[] typeButtons = CardTypeButtons();
        for (int i = 0; i < CARD_TYPE_COUNT; i++)
        {
            // Relies on the five five-card types being consecutive enum values starting at
            // straight, in the same order as the buttons.
            Big2CardType type = Big2CardType.straight + i;
            // type is a fresh local each iteration, so every listener keeps its own value instead
            // of the loop counter's final one.
            typeButtons[i].GetComponent<Button>().onClick.AddListener(() => OnCardTypeClick(type));
            typeButtons[i].SetActive(false);
        }
        for (int i = 1; i <= GROUP_COUNT; i++)
        {
            int index = i;
            // Group slots are named 1 to 6; index is copied for the same closure reason, while i
            // is used directly for the lookup.
            Groups().Find(i.ToString()).GetComponent<Button>().onClick.AddListener(() => OnCardGroupClick(index));
            Groups().Find(i.ToString()).gameObject.SetActive(false);
        }

        // The table is built from the room-enter body held by LobbyManager; a later ROOM_ENTER
        // event rebuilds it the same way.
        InitTable(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody());
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Checking without creating keeps teardown from making a new event hub just to
        // unsubscribe.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstance().RemoveEventListener(EventKey.GAME_MESSAGE, OnGameMessage);
            GlobalEventNotify.GetInstance().RemoveEventListener(EventKey.ROOM_ENTER, OnRoomEnter);
            GlobalEventNotify.GetInstance().RemoveEventListener(EventKey.CHAT, OnChat);
        }
        WsNetMgr.UnRegisterResponseListener(ProtoIndexes.CS_CMD_ROOM_SITDOWN, RspSitDown);
    }

    private void Update()
    {
        // Runs every frame because dragging, tips and clicks all move cards, and the selection is
        // read from their positions.
        SyncSelection();
    }

    #region 座位

    /// <summary>
    /// 进房应答: 各座位的玩家, 自己在桌上时座位转到自己在下方, 再恢复牌桌状态
    /// </summary>
    private void InitTable(SC_CMD_ROOM_ENTER_body body)
    {
        AccountBaseInfo account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        FixRoomBig2Info roomInfo = JsonUtility.FromJson<FixRoomBig2Info>(body.roomInfo.fixRoomPrivate);
        SC_SUBS_GAME_STATUS status = roomInfo.gameStatus;
        RoomMember[] members = body.memberlist ?? new RoomMember[0];
        // Our chair is found before seats are placed, because PlaceSeat rotates around it; if the
        // account sits in no chair it stays -1 and the viewer watches.
        mCurSitNum = -1;
        foreach (RoomMember member in members)
        {
            if (member.id == account.id)
            {
                mCurSitNum = member.chair;
            }
        }
        for (int i = 0; i < mPlayers.Length; i++)
        {
            mPlayers[i].DataInit();
            PlaceSeat(i);
        }
        foreach (RoomMember member in members)
        {
            // A member counts as playing only when a hand is running and their chair entry is
            // flagged isPlaying; anyone else is assembled with true, the value a fresh sit-down
            // passes.
            bool playing = status.isGaming && status.chairs != null && member.chair < status.chairs.Length && status.chairs[member.chair].isPlaying;
            mPlayers[member.chair].AssembleMember(member, !playing);
        }
        for (int i = 0; i < mPlayers.Length; i++)
        {
            mPlayers[i].SetPlayerMode(mCurSitNum < 0 ? NQPlayerMode.enPlayerMode_Watch : NQPlayerMode.enPlayerMode_Game);
        }
        // Buttons are hidden first; RestoreGameStatus shows them again through OnTurn if the saved
        // turn is ours.
        SetMyTurn(false);
        RestoreGameStatus(account, status);
    }

    // 座位放到显示的位置: 没坐下时按椅子号, 坐下后自己在 0
    private void PlaceSeat(int chair)
    {
        // Adding SEAT_COUNT before the modulo keeps the result non-negative, since C# % keeps the
        // left side's sign. Example: seated at chair 2, chair 1 gives (1 - 2 + 4) % 4 = 3 and
        // chair 2 gives 0.
        int selfPosition = mCurSitNum < 0 ? chair : (chair - mCurSitNum + SEAT_COUNT) % SEAT_COUNT;
        if (mVertical)
        {
            mPlayers[chair].setHaveFlagAndPosLocal(chair, selfPosition);
        }
        else
        {
            mPlayers[chair].setHaveFlagAndPos(chair, selfPosition);
        }
    }

    private void RspSitDown(ShadowInfo info)
    {
        SC_CMD_ROOM_SITDOWN_body body = info.Parse<SC_CMD_ROOM_SITDOWN>().body;
        // A failed sit-down only shows the message; no seat changes.
        if (!body.result)
        {
            GameManager.ShowMessage(body.errmsg, GameManager.MessageType.enType_Tip);
            return;
        }
        RoomMember member = body.member;
        // Every successful sit-down fills that chair, including other players' sit-downs; only our
        // own goes on to rotate the table.
        mPlayers[member.chair].AssembleMember(member, true, body);
        if (member.id != LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
        {
            return;
        }
        // 自己坐下: 座位转到自己在下方, 空座位不再显示坐下
        mCurSitNum = member.chair;
        // Every seat is re-placed and animated, because rotating around our chair shifts all
        // display positions.
        for (int i = 0; i < mPlayers.Length; i++)
        {
            PlaceSeat(i);
            if (mVertical)
            {
                mPlayers[i].PlayerMoveLocal();
            }
            else
            {
                mPlayers[i].PlayerMove();
            }
            mPlayers[i].SetPlayerMode(NQPlayerMode.enPlayerMode_Game);
        }
    }

    private void OnRoomEnter(int eventId, object data)
    {
        InitTable(LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody());
    }

    // 房间里的聊天: 说话人座位上的气泡
    private void OnChat(int eventId, object data)
    {
        SC_CMD_CHAT chat = (SC_CMD_CHAT)data;
        foreach (UIGame14Player player in mPlayers)
        {
            // Only seats flagged isHavePop whose id matches the speaker get the bubble; emoji
            // content picks from mEmojAllSpriteLists.
            if (player.isHavePop && player.GetID() == chat.body.playerId)
            {
                player.showTalk(chat.body.content.type == LobbyManager.CHAT_TYPE_EMOJ, chat.body.content.tent, mEmojAllSpriteLists);
            }
        }
    }

    public Transform GetPlayerPositionBySelfPosition(int selfPosition)
    {
        // The index is the display position computed in PlaceSeat, not the chair number.
        return mPlayerPositions[selfPosition];
    }

    public Transform GetLocalPositionBySelfPosition(int selfPosition)
    {
        return mLocalPositions[selfPosition];
    }

    /// <summary>
    /// 恢复牌桌: 各座位出过的牌, 自己的手牌, 轮到谁
    /// </summary>
    public void RestoreGameStatus(AccountBaseInfo account, SC_SUBS_GAME_STATUS status)
    {
        // Nothing is restored outside a running hand; InitTable has already reset the seats.
        if (status == null || !status.isGaming || status.chairs == null)
        {
            return;
        }
        // Bounded by both arrays, so a shorter chair list leaves the later seats untouched.
        for (int i = 0; i < mPlayers.Length && i < status.chairs.Length; i++)
        {
            mPlayers[i].SetChairStatus(status.chairs[i]);
        }
        // The hand is shown only when we are seated, that seat holds this account and cards exist;
        // a watcher gets none.
        if (mCurSitNum >= 0 && mPlayers[mCurSitNum].GetID() == account.id && status.handCards != null && status.handCards.Length > 0)
        {
            ShowHand(status.handCards);
        }
        // Replaying the saved turn restarts the countdown and the play to beat, and it may show
        // our buttons.
        OnTurn(status.turn);
    }

    /// <summary>
    /// 座位上的筹码数: isRoll 时从 from 滚到 chip
    /// </summary>
    public void SetBoardChip(long chip, Text text, bool isAdd, bool isRoll, System.Action onEnd, long from, bool isShort, float time)
    {
        // Without rolling, the text jumps straight to chip and onEnd runs at once.
        if (!isRoll)
        {
            text.text = MoneyUtil.FormatMoney(chip);
            if (onEnd != null)
            {
                onEnd();
            }
            return;
        }
        long shown = from;
        // The tween steps a local long from 'from' to chip over 'time' seconds, formatting each
        // step. OnComplete writes chip again so the final text is exact, then runs onEnd.
        DOTween.To(() => shown, x => { shown = x; text.text = MoneyUtil.FormatMoney(x); }, chip, time).OnComplete(() =>
        {
            text.text = MoneyUtil.FormatMoney(chip);
            if (onEnd != null)
            {
                onEnd();
            }
        });
    }

    #endregion

    #region 游戏消息

    private void OnGameMessage(int eventId, object data)
    {
        Big2GameMessage msg = data as Big2GameMessage;
        if (msg == null)
        {
            return;
        }
        // Only positive sequence numbers are stored, so a message whose JSON lacks logicSeq, and
        // so reads as 0, doesn't reset the last known value.
        if (msg.logicSeq > 0)
        {
            LogicSeq = msg.logicSeq;
        }
        switch (msg.subcmd)
        {
            case SUBS_GAME_START:
                OnGameStart(msg.gameStart);
                break;
            case SUBS_TURN:
                OnTurn(msg.turn);
                break;
            case SUBS_PLAY_CARD:
                OnPlayCard(msg.playCard);
                break;
            case SUBS_GAME_RESULT:
                OnGameResult(msg.result);
                break;
        }
    }

    // 开局: 桌上的人发牌, 自己的手牌排好序显示
    private void OnGameStart(SC_SUBS_GAME_START start)
    {
        for (int i = 0; i < mPlayers.Length; i++)
        {
            UIGame14Player player = mPlayers[i];
            // Seats without isHavePop are skipped and keep their previous display.
            if (!player.isHavePop)
            {
                continue;
            }
            player.ResetRound();
            player.SetIsGaming(false);
            // Every other seat gets HAND_COUNT face-down cards, one ShowCard call each; our own
            // seat shows real cards through ShowHand instead.
            if (i != mCurSitNum)
            {
                player.ResetDealCard();
                for (int k = 0; k < HAND_COUNT; k++)
                {
                    player.ShowCard(!mVertical);
                }
            }
        }
        // Watchers, or a start without cards, get no hand.
        if (mCurSitNum >= 0 && start.cards != null && start.cards.Length > 0)
        {
            ShowHand(start.cards);
        }
    }

    private void OnTurn(SC_SUBS_TURN turn)
    {
        mPlayers[turn.chair].SetCountDown(true, turn.total, turn.remain);
        mLastType = (Big2CardType)turn.lastType;
        mLastCards = new List<int>(turn.lastCards ?? new int[0]);
        // Converting once here lets OnTipsClick and CheckCanOut compare it directly with
        // CardDataManager's values.
        mMustCard = turn.mustCard > 0 ? mCardData.GetRealCardInt(turn.mustCard) : 0;
        // A watcher's mCurSitNum is -1, so no chair matches and the buttons stay hidden.
        SetMyTurn(turn.chair == mCurSitNum);
    }

    private void OnPlayCard(SC_SUBS_PLAY_CARD play)
    {
        UIGame14Player player = mPlayers[play.chair];
        // A missing or empty card list means a pass, which matches what OnPassClick sends.
        bool hasCards = play.cards != null && play.cards.Length > 0;
        player.SetCountDown(false);
        if (hasCards)
        {
            player.ShowPlayCard(play.cards, play.cardCount);
        }
        else
        {
            player.SetPassState(true);
        }
        if (play.chair == mCurSitNum)
        {
            SetMyTurn(false);
            if (hasCards)
            {
                // Our own accepted play is handed to CardDataManager as server card numbers, and
                // the type buttons are recomputed because the hand changed.
                mCardData.ClickCard(play.cards);
                RefreshCardTypeButtons();
            }
        }
    }

    public void OnPlayCardShow()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.BigTwo_PlayCard);
    }

    private void OnGameResult(SC_SUBS_GAME_RESULT result)
    {
        SetMyTurn(false);
        // A null result list counts as empty; each entry applies its offset and new total to that
        // chair.
        foreach (Big2Result one in result.results ?? new Big2Result[0])
        {
            mPlayers[one.chair].ChangeCoin(one.offset, one.sum);
        }
    }

    #endregion

    #region 手牌

    /// <summary>
    /// These three pick the portrait S copy when vertical, matching the copy that Start left
    /// visible.
    /// </summary>
    private Transform Hand()
    {
        return mVertical ? cardNormalS : cardNormal;
    }

    private Transform Groups()
    {
        return mVertical ? groupCardS : groupCard;
    }

    private GameObject[] CardTypeButtons()
    {
        return mVertical ? gruopButtonS : gruopButton;
    }

    // 新的手牌: 上一手打出去藏起来的牌位再显示出来, 排好序
    private void ShowHand(int[] cards)
    {
        // CardDataManager receives the server numbers and is fully enabled before the slots are
        // shown and sorted.
        mCardData.InitCard(new List<int>(cards));
        mCardData.EnableAll();
        // Both orientation copies show one slot per card, and slots hidden by earlier plays come
        // back. For example, 10 cards after a reconnect show slots 1 to 10 and hide 11 to 13.
        for (int i = 1; i <= HAND_COUNT; i++)
        {
            cardNormal.Find(i.ToString()).gameObject.SetActive(i <= cards.Length);
            cardNormalS.Find(i.ToString()).gameObject.SetActive(i <= cards.Length);
        }
        mCardData.OnAnalysisSortClick();
        for (int i = 1; i <= HAND_COUNT; i++)
        {
            // All thirteen slots in the active copy are lowered, hidden ones included, so no stale
            // raise feeds SyncSelection.
            Hand().Find(i.ToString()).GetComponent<CardMove>().SelectSwitch(false);
        }
        // Group slots in both copies stay hidden until grouping fills them.
        for (int i = 1; i <= GROUP_COUNT; i++)
        {
            groupCard.Find(i.ToString()).gameObject.SetActive(false);
            groupCardS.Find(i.ToString()).gameObject.SetActive(false);
        }
        RefreshCardTypeButtons();
    }

    // 五张牌型的按钮: 手牌或组合里有这种牌型才显示
    private void RefreshCardTypeButtons()
    {
        List<int> groupTypes = mCardData.GetGroupTypes();
        GameObject[] buttons = CardTypeButtons();
        for (int i = 0; i < CARD_TYPE_COUNT; i++)
        {
            // Button i shows when end() is true for type straight + i, or when the group list
            // holds the plain index i. For example, the full-house button (i = 2) checks
            // end(straight + 2) and groupTypes.Contains(2).
            buttons[i].SetActive(mCardData.end((int)Big2CardType.straight + i) || groupTypes.Contains(i));
        }
    }

    // 抬起的手牌 (滑动或点选, 提示) 就是选中的牌: 变了就交给 CardDataManager 判断牌型
    private void SyncSelection()
    {
        List<int> raised = new List<int>();
        // Child positions 0 to CardOriginalCount - 1 of the active copy are the card indices
        // passed on.
        for (int i = 0; i < mCardData.CardOriginalCount; i++)
        {
            if (Hand().GetChild(i).localPosition.y >= CARD_UP_Y)
            {
                raised.Add(i);
            }
        }
        // An equal count with every raised index already in cardIndex means an unchanged
        // selection, so ClickCardAll runs only when the raised set changes.
        if (raised.Count == mCardData.cardIndex.Count && raised.TrueForAll(mCardData.cardIndex.Contains))
        {
            return;
        }
        mCardData.ClickCardAll(raised);
    }

    private void SetMyTurn(bool myTurn)
    {
        mPlayButton.gameObject.SetActive(myTurn);
        mPassButton.gameObject.SetActive(myTurn);
        mTipsButton.gameObject.SetActive(myTurn);
    }

    private void OnSortClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
        mCardData.OnAnalysisSortClick();
    }

    private void OnGroupClick()
    {
        mCardData.OnAnalysisUNGroupClick();
        // Grouping or ungrouping changes which types are available, so the buttons are recomputed.
        RefreshCardTypeButtons();
    }

    private void OnCardGroupClick(int index)
    {
        // The group slot object is passed first, then ClickGroup gets its 1-based index.
        mCardData.OnCardNormalClick(Groups().Find(index.ToString()).gameObject);
        mCardData.ClickGroup(index);
    }

    // 提示: 能压过上家的下一组; 首轮自由出时选上必须带的牌
    private void OnTipsClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
        // A free lead (last type zero) with a required card selects that card directly. Otherwise
        // CheakSort searches using the last play's type both as the wanted type and as the type to
        // beat.
        if (mLastType == Big2CardType.zero && mMustCard > 0)
        {
            mCardData.SelectMustCard(mMustCard);
            return;
        }
        mCardData.CheakSort(mLastType, mLastCards, mLastType);
    }

    private void OnCardTypeClick(Big2CardType type)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
        // The clicked type is the one wanted, while the last play stays the one to beat.
        mCardData.CheakSort(type, mLastCards, mLastType);
    }

    // 出牌: 只有 CardDataManager 认为能压过上家的牌才发出
    private void OnPlayClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
        // Positions are read again here, so a card raised in this frame before Update ran is still
        // counted.
        SyncSelection();
        mCardData.CheckCanOut(mLastType, mLastCards, mMustCard);
        List<int> cards = mCardData.GetAcceptList();
        // The play is refused with a tip unless CheckCanOut set isOutOfLastCard and an accepted
        // list exists.
        if (!mCardData.isOutOfLastCard || cards == null)
        {
            GameManager.ShowMessage(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME14_CANNOT_PLAY), GameManager.MessageType.enType_Tip);
            return;
        }
        SendPlay(cards);
    }

    private void OnPassClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
        // An empty list is how a pass is sent.
        SendPlay(new List<int>());
    }

    private void SendPlay(List<int> cards)
    {
        CS_SUBS_PLAY_CARD req = new CS_SUBS_PLAY_CARD();
        req.cards = new int[cards.Count];
        for (int i = 0; i < cards.Count; i++)
        {
            req.cards[i] = ToServerCard(cards[i]);
        }
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GameId, SUBS_PLAY_CARD, JsonUtility.ToJson(req));
        // The buttons hide right after sending, without waiting for the server's play message.
        SetMyTurn(false);
    }

    // CardDataManager 的数值 (花色 * 100 + 点数, A 可能记作 14) 换回服务器的牌号, 与 GetRealCardInt 相反
    private static int ToServerCard(int card)
    {
        // Ranks above 13 drop by 13, so an ace stored as 14 becomes 1. Suit 4 adds 48, suit 2 adds
        // 32, suit 3 adds 16 and any other suit adds nothing. For example, 414 gives 1 + 48 = 49,
        // 305 gives 21 and 112 gives 12.
        int rank = card % 100 > 13 ? card % 100 - 13 : card % 100;
        switch (card / 100)
        {
            case 2:
                return rank + 32;
            case 3:
                return rank + 16;
            case 4:
                return rank + 48;
            default:
                return rank;
        }
    }

    /// <summary>
    /// 服务器牌号的牌面图
    /// </summary>
    public Sprite GetCardSprite(int card)
    {
        // Resources.Load returns null when no sprite exists at that path.
        return Resources.Load<Sprite>("Game14/Card/card_" + card);
    }

    #endregion
}
