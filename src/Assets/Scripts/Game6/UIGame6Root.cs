/*
 * Runs a card-table screen for a single seat. It builds the table from the room-enter data, reacts
 * to server game messages, sends the player's actions and plays the win presentation. MyStart must
 * run after Awake: it subscribes to global events 6, 9 and 14, wires the result control's
 * callbacks, and then calls InitRoomInfo. Each incoming game message first passes CheckNeedRevert,
 * which compares its logic sequence with LogicSeq and can request a scene revert; messages that
 * pass are dispatched by sub-command. Two poker views (card mode and sport mode) always receive
 * the same calls and only one is visible, while coroutine handles kept in fields let StopAllAni
 * cancel running animations before each new phase.
 */
using System;
using System.Collections;
using Game6;
using Poker7Proto;
using UnityEngine;
using UnityEngine.UI;


public partial class UIGame6Root : MonoBehaviour
{
    #region id
    /// <summary>
    /// These buttons are hooked up in AddButtonListeners and unhooked and then nulled in
    /// RemoveButtonListeners. MyStart and OnDestroy use them without null checks, so each one must
    /// be assigned in the inspector.
    /// </summary>
    [SerializeField]
    private Button mRulerButton;
    [SerializeField]
    private Button mExitButton;
    [SerializeField]
    private Button mSprotButton;
    [SerializeField]
    private Button mWinEffectButton;
    [SerializeField]
    private Button mCashierButton;
    [SerializeField]
    private Button mStopWinButoon;
    /// <summary>
    /// The room, player-name and round-id labels are rewritten by both InitRoomInfo and ResetTable,
    /// and ClearTexts nulls them on destroy.
    /// </summary>
    [SerializeField]

    private Text mRoomIdText;

    [SerializeField]
    private Text mPlayerNameText;
    [SerializeField]
    private Text mUniqueIdText;

    /// <summary>
    /// mTishiText is shown only in the NoPlayer state and mViewModeText only in the Watcher state;
    /// both start hidden on every table rebuild.
    /// </summary>
    [SerializeField]
    private Text mTishiText;
    [SerializeField]
    private Text mViewModeText;
    [SerializeField]
    private Animator mExitAni;

    /// <summary>
    /// The card-mode and sport-mode views get the same Init, animation and win calls everywhere, so
    /// switching modes never needs a resync; OnSwitchModeClick only toggles which root is active.
    /// </summary>
    [SerializeField]
    private UIGame6Poker mCardPoker;
    [SerializeField]
    private UIGame6Poker mSprotPoker;
    [SerializeField]
    private GameObject mCardPokerRoot;
    [SerializeField]
    private GameObject mSprotPokerRoot;
    [SerializeField]
    private UIGame6Chips mGameChips;
    [SerializeField]
    private UIGame6UserBar mUserBar;
    [SerializeField]
    private UIGame6ResultControl mGameResulet;


    public UIGame6Root() { }
    #endregion
    #region 参数
    /// <summary>
    /// GetSportModeImage indexes these arrays with the values that UIGame6Config returns; an index
    /// outside an array yields a null sprite and does not throw.
    /// </summary>
    [SerializeField]
    private Sprite[] mLYMNumAry;
    [SerializeField]
    private Sprite[] mLYMManAry;
    /// <summary>
    /// The mode button shows mLYMBtnCardSpt while the sport root is visible and mLYMBtnManSpt while
    /// the card root is visible.
    /// </summary>
    [SerializeField]
    private Sprite mLYMBtnCardSpt;
    [SerializeField]
    private Sprite mLYMBtnManSpt;
    /// <summary>
    /// Tells which of the two poker roots is active. OnSwitchModeClick flips it, and MyStart sets
    /// it to SPROT before the first flip so the table opens in CARD mode.
    /// </summary>
    internal enum enGameType
    {
        CARD  = 0,
        SPROT = 1
    }
    enGameType CurGameType;
    #endregion
    #region 音频播放
    /// <summary>
    /// Plays the jackpot clips through PlayEffectClip. The win-effect toggle mutes it, and
    /// UpdateBGSound reads its isPlaying every frame to pause or resume the shared background
    /// effect sound.
    /// </summary>
    [SerializeField]
    private AudioSource mEffectAudioSource;
    [SerializeField]
    private AudioClip m4kAudioClip;
    [SerializeField]
    private AudioClip m5kAudioClip;
    [SerializeField]
    private AudioClip mRoyalFlushAudioClip;
    [SerializeField]
    private AudioClip mStrFlushAudioClip;
    /// <summary>
    /// The win-effect button's second Image swaps between these two sprites when the toggle flips.
    /// </summary>
    [SerializeField]
    private Sprite mWinEffectBGPlaySprite;
    [SerializeField]
    private Sprite mWinEffectBGMuteSprite;
    [SerializeField]
    private Sprite[] mAllCardsSpt;
    /// <summary>
    /// Returns the inspector array itself, so a caller that writes into it changes the sprites
    /// every other caller sees.
    /// </summary>
    public Sprite[] GetAllCards()
    {
        return mAllCardsSpt;
    }

    private long mCurBonusCount;
    private int mCurState;
   
    #endregion
    #region 可能会用的布局文本数据
    /// <summary>
    /// MyStart replaces these placeholders in the localized scale tip: {CASH} becomes CoinToCash
    /// and {CHIPS} becomes "1".
    /// </summary>
    private readonly string INFO_CASH = "{CASH}";
    private readonly string INFO_CHIPS = "{CHIPS}";
    /// <summary>
    /// Holds the last value applied by SetFulValue, where a 0 from the server is stored as 1.
    /// ShowEditFulPage passes it to the edit page as the current setting.
    /// </summary>
    int CurFulVal = 1;
   
    /// <summary>
    /// True while bets can be placed. OnCallIn uses it to decide whether to show the bet/fold
    /// buttons again after a top-up, and sending a bet, comparing cards or a no-game status reset
    /// it to false.
    /// </summary>
    private bool IsStart = true;

    /// <summary>
    /// Set by the win-effect toggle and reset to true in MyStart. PlayEffectClip and UpdateBGSound
    /// read it to decide whether the background effect sound should pause around jackpot clips.
    /// </summary>
    bool IsPlayBGEffectSound = true;


    public enum enGameState
    {
        //无玩家
        NoPlayer = 0,
        //当前玩家
        Player = 1,
        //观察者
        Watcher = 2,
    }
    /// <summary>
    /// Derived by comparing the seated playerid with the logged-in account id: a match gives
    /// Player, a null id gives NoPlayer, and any other id gives Watcher.
    /// </summary>
    public enGameState mCurGameState = enGameState.Player;


    #endregion
    #region 协程逻辑数据
    /// <summary>
    /// The interval in seconds between frames of the waiting-card animation, and the delay before
    /// its first frame.
    /// </summary>
    float waitTime = 1;
    /// <summary>
    /// The card counts that the waiting animation shows in turn. It shows 1, 2, … 7 cards and then
    /// 0, then the index wraps, so one full cycle takes 8 × waitTime seconds.
    /// </summary>
    int[] tempIndex = new int[] { 1, 2, 3, 4, 5, 6, 7, 0 };
    /// <summary>
    /// Handles of running coroutines. StopAllAni and ClearCoroutines stop and clear each non-null
    /// handle, so any new coroutine that must be cancellable has to be stored in one of these.
    /// </summary>
    Coroutine WaitAniCor, ShowCardCor, ShowCardCor2, SelecCardCor, SelecCardCor2, EndWinCor;

    /// <summary>
    /// 是否开始统计赢额
    /// </summary>
    bool IsCountWin = false;
    #endregion
    #region 玩家信息

    /// <summary>
    /// 当前牌桌上玩家信息
    /// </summary>
    ChairStatus CurPlayerInfo;

    /// <summary>
    /// The cards the table currently shows. It comes from the hole cards, a hand-card message,
    /// ShowCards or a compare result, and OnCompareCards rebuilds both views from it.
    /// </summary>
    public int[] CurCard;
    #endregion

    #region 游戏牌局数据

    /// <summary>
    /// PacketJetton follows the server's allPacketJetton and is shown through SetCash. When the
    /// seat reports 0, InitRoomInfo falls back to the account coin.
    /// </summary>
    public long PacketJetton { get; set; }

    /// <summary>
    /// Follows the server's totalJetton or nowCoin. SendBet refuses to bet while it is below Blind,
    /// and SendCallIn and SendCallOut send it as nowCoin.
    /// </summary>
    public long HandJetton { get; set; }

    /// <summary>
    /// Blind, CoinToCash and CallInCoin are read once per InitRoomInfo from the room's private JSON
    /// and are not changed by game messages.
    /// </summary>
    public int Blind { get; private set; }

    public int CoinToCash { get; private set; }

    public int CallInCoin { get; private set; }

    /// <summary>
    /// The last accepted message sequence. CheckNeedRevert checks it against incoming messages,
    /// OnBetSent advances it by one, and a failed check sets it to -1.
    /// </summary>
    public int LogicSeq { get; private set; }

    public int GameUniqueId { get; private set; }

    public int[] WinGetList { get; private set; }

    public int[] BetList { get; private set; }

    public int[] KeyCardList { get; private set; }

    public string GameId { get; private set; }

    public string RoomId { get; private set; }
    #endregion

    /// <summary>
    /// Set in Awake, so GetInstance returns whichever instance woke most recently.
    /// </summary>
    private static UIGame6Root _instance;

    public static UIGame6Root GetInstance() {
        return _instance;
    }

    #region 生命周期

    /// <summary>
    /// Registers the static instance before any other script can call GetInstance, then sets the
    /// screen orientation.
    /// </summary>
    private void Awake() {
        _instance = this;
        if (Input.deviceOrientation != DeviceOrientation.Portrait || Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown) {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
        } else {
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortraitUpsideDown = false;
        }
    }

    /// <summary>
    /// Must be called once after the scene loads. The order matters: the listeners and delegates
    /// are wired first, then InitRoomInfo fills CoinToCash, which the scale tip below uses.
    /// </summary>
    public void MyStart() {
        IsPlayBGEffectSound = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = false;
        // The background music loops (second argument true); the entry sound plays once.
        LMMonoSingleton<SoundManager>.GetInstance().PlayMusic(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_BG), true);
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_GAME_IN));
        // The event ids route to three handlers: 6 to a room-data refresh, 9 to game messages and
        // 14 to reconnects. OnDestroy removes the same three.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(6, new GlobalEventNotify.GlobalDelegate(HandleUpdateRoomDataEvent));
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(9, new GlobalEventNotify.GlobalDelegate(HandleGameMessageEvent));
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(14, new GlobalEventNotify.GlobalDelegate(HandleReconnectEvent));
        AddButtonListeners();
        // The result control's callbacks are assigned before InitRoomInfo because a room entered
        // in the CompareCard state passes its result to mGameResulet at once.
        mGameResulet.mMurniWin = new UIGame6ResultControl.MurniDelegate(OnMurniWin);
        mGameResulet.mJpWin = new UIGame6ResultControl.JappyDelegate(OnJappyWin);
        mGameResulet.mFullWin = new UIGame6ResultControl.WinDelegate(OnFullWin);
        mGameResulet.mOnlyWin = new UIGame6ResultControl.OnlyWDelegate(OnOnlyWin);
        mGameResulet.OnShowCard = new UIGame6ResultControl.ShowDelegate(OnShowCard);
        mGameResulet.mShadowWin = new UIGame6ResultControl.WinDelegate(OnShadowWin);
        // The cashier button is shown only when IsShowCashier is true and IsNoCashierLogin is
        // false.
        mCashierButton.gameObject.SetActive(LMMonoSingleton<LoginManager>.GetInstance().IsShowCashier());
        if (LMMonoSingleton<LoginManager>.GetInstance().IsNoCashierLogin()) {
            mCashierButton.gameObject.SetActive(false);
        }
        InitRoomInfo();
        LMMonoSingleton<LobbyManager>.GetInstance().GetBroadcastMsgs().Clear();
        // Example: with CoinToCash 100, the localized text has {CASH} replaced by "100" and
        // {CHIPS} replaced by "1" before it is shown as a two-second tip.
        ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_INFO_SCALE).Replace(INFO_CASH, CoinToCash.ToString()).Replace(INFO_CHIPS, "1"));
        // OnSwitchModeClick flips SPROT to CARD, so the table starts with the card root active and
        // the man sprite on the mode button.
        CurGameType = enGameType.SPROT;
        OnSwitchModeClick();
    }

    /// <summary>
    /// Skips the sound and event cleanup when GetInstanceWithoutCreate returns null. Removing with
    /// fresh delegate instances still works because C# delegate equality compares the target and
    /// the method.
    /// </summary>
    private void OnDestroy() {
        if (LMMonoSingleton<SoundManager>.GetInstanceWithoutCreate() != null) {
            LMMonoSingleton<SoundManager>.GetInstance().PlayEffectBGSound();
        }
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null) {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(6, new GlobalEventNotify.GlobalDelegate(HandleUpdateRoomDataEvent));
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(9, new GlobalEventNotify.GlobalDelegate(HandleGameMessageEvent));
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener(14, new GlobalEventNotify.GlobalDelegate(HandleReconnectEvent));
        }
        // RemoveButtonListeners nulls the button fields after unhooking them, so it must run only
        // once, here.
        RemoveButtonListeners();
        ClearTexts();
        ClearCoroutines();
    }

    private void AddButtonListeners() {
        mRulerButton.onClick.AddListener(OnRulerClick);
        mSprotButton.onClick.AddListener(OnSwitchModeClick);
        mWinEffectButton.onClick.AddListener(OnWinEffectClick);
        mExitButton.onClick.AddListener(OnExitClick);
        mCashierButton.onClick.AddListener(OnCashierClick);
        mStopWinButoon.onClick.AddListener(OnStopWinClick);
    }

    private void RemoveButtonListeners() {
        mRulerButton.onClick.RemoveListener(OnRulerClick);
        mRulerButton = null;
        mSprotButton.onClick.RemoveListener(OnSwitchModeClick);
        mSprotButton = null;
        mWinEffectButton.onClick.RemoveListener(OnWinEffectClick);
        mWinEffectButton = null;
        mExitButton.onClick.RemoveListener(OnExitClick);
        mExitButton = null;
        mCashierButton.onClick.RemoveListener(OnCashierClick);
        mCashierButton = null;
        mStopWinButoon.onClick.RemoveListener(OnStopWinClick);
        mStopWinButoon = null;
    }

    private void ClearTexts() {
        mRoomIdText = null;
        mPlayerNameText = null;
        mUniqueIdText = null;
    }

    /// <summary>
    /// Unlike StopAllAni, this also drops the exit animator, does not stop the result control and
    /// does not reset the shadow bonus. It is only meant for teardown.
    /// </summary>
    private void ClearCoroutines() {
        mExitAni = null;
        if (WaitAniCor != null) {
            StopCoroutine(WaitAniCor);
        }
        WaitAniCor = null;
        if (ShowCardCor != null) {
            StopCoroutine(ShowCardCor);
        }
        ShowCardCor = null;
        if (ShowCardCor2 != null) {
            StopCoroutine(ShowCardCor2);
        }
        ShowCardCor2 = null;
        if (SelecCardCor != null) {
            StopCoroutine(SelecCardCor);
        }
        SelecCardCor = null;
        if (SelecCardCor2 != null) {
            StopCoroutine(SelecCardCor2);
        }
        SelecCardCor2 = null;
        if (EndWinCor != null) {
            StopCoroutine(EndWinCor);
        }
        EndWinCor = null;
    }
    #endregion

    #region 游戏流程逻辑

    /// <summary>
    /// Closes the tips, edit-ful, chips and wait panels so that no dialog from the previous phase
    /// stays over the rebuilt table.
    /// </summary>
    private void ClosePages() {
        MLPanelMgr.Close(UIGame6Config.S_GAME6_TIPSPAGE);
        MLPanelMgr.Close(UIGame6Config.S_GAME6_EDITFULPAGE);
        MLPanelMgr.Close(UIGame6Config.S_GAME6_CHIPSPAGE);
        MLPanelMgr.Close(MLPanelMgr.Wait);
    }

    /// <summary>
    /// Pass false to keep the result control running. OnShowCard does this because the result
    /// control itself calls it in the middle of its playback.
    /// </summary>
    private void StopAllAni(bool stopResult = true) {
        if (mGameResulet != null && stopResult) {
            mGameResulet.Stop();
        }
        if (WaitAniCor != null) {
            StopCoroutine(WaitAniCor);
            WaitAniCor = null;
        }
        if (ShowCardCor != null) {
            StopCoroutine(ShowCardCor);
            ShowCardCor = null;
        }
        if (ShowCardCor2 != null) {
            StopCoroutine(ShowCardCor2);
            ShowCardCor2 = null;
        }
        if (SelecCardCor != null) {
            StopCoroutine(SelecCardCor);
            SelecCardCor = null;
        }
        if (SelecCardCor2 != null) {
            StopCoroutine(SelecCardCor2);
            SelecCardCor2 = null;
        }
        if (EndWinCor != null) {
            StopCoroutine(EndWinCor);
            EndWinCor = null;
        }
        // Clears any shadow-bonus amount left on the chips display from a previous result.
        if (mGameChips != null) {
            mGameChips.SetShadowBonusValue(0L);
        }
    }

    /// <summary>
    /// Rebuilds the whole table from the room-enter body kept by LobbyManager. It parses the
    /// private JSON, caches the room and seat values, decides the viewer state, initialises every
    /// view, and then restores the screen for the current game status.
    /// </summary>
    private void InitRoomInfo() {
        ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        // A missing enter body returns silently, while a missing room info or private string logs
        // an error and returns with nothing updated.
        if (enterBody == null) {
            return;
        }
        ClientProto.FixRoomInfo roomInfo = enterBody.roomInfo;
        if (roomInfo == null) {
            Debug.LogError("RoomInfo is null !!");
            return;
        }
        string privateInfo = roomInfo.fixRoomPrivate;
        if (privateInfo == null) {
            Debug.LogError("fixRoomPrivate is null !!");
            return;
        }
        // JsonUtility fills only fields that exist on PveRoomPoker7Info. gameStatus and nowPlayer
        // are used below without null checks, so the JSON must contain them.
        PveRoomPoker7Info pokerInfo = JsonUtility.FromJson<PveRoomPoker7Info>(privateInfo);
        Blind = pokerInfo.blind;
        CoinToCash = pokerInfo.coinToCash;
        CallInCoin = pokerInfo.callInCoin;
        LogicSeq = pokerInfo.gameStatus.logicSeq;
        CurPlayerInfo = pokerInfo.gameStatus.nowPlayer;
        GameUniqueId = pokerInfo.gameStatus.gameUniqueId;
        GameId = enterBody.gameid;
        RoomId = enterBody.roomid;
        CurCard = CurPlayerInfo.holeCards;
        HandJetton = CurPlayerInfo.totalJetton;
        // A 0 from the seat is treated as "not reported" and replaced by the account's coin.
        // Example: allPacketJetton 0 with an account coin of 5000 gives PacketJetton 5000.
        if (CurPlayerInfo.allPacketJetton == 0) {
            PacketJetton = LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin;
        } else {
            PacketJetton = CurPlayerInfo.allPacketJetton;
        }
        // The jackpot list is copied element by element, so WinGetList does not share the parsed
        // array. mWinGet must be present in the JSON.
        WinGetList = new int[pokerInfo.gameStatus.mWinGet.Length];
        for (int i = 0; i < pokerInfo.gameStatus.mWinGet.Length; i++) {
            WinGetList[i] = pokerInfo.gameStatus.mWinGet[i];
        }
        // When the seat has no bet list, BetList keeps its previous value. OnCompareCards2 later
        // reads it to draw the chip stacks.
        if (pokerInfo.gameStatus.nowPlayer.betLists != null) {
            BetList = new int[pokerInfo.gameStatus.nowPlayer.betLists.Length];
            for (int i = 0; i < BetList.Length; i++) {
                BetList[i] = pokerInfo.gameStatus.nowPlayer.betLists[i];
            }
        }
        mStopWinButoon.gameObject.SetActive(false);
        mTishiText.gameObject.SetActive(false);
        mViewModeText.gameObject.SetActive(false);
        mRoomIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_INFO_ROOM) + " " + RoomId;
        mPlayerNameText.text = CurPlayerInfo.playerNickName;
        mUniqueIdText.text = UIGame6Config.GetPeriodeStr(GameUniqueId);
        // The seated id is compared with the logged-in account id. Only the seated owner sees the
        // cash display, an empty seat shows the no-player hint, and anyone else becomes a watcher
        // with a "playing" tip.
        if (CurPlayerInfo.playerid != null && CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0) {
            mCurGameState = enGameState.Player;
            mGameChips.ShowCash();
        } else if (CurPlayerInfo.playerid == null) {
            mCurGameState = enGameState.NoPlayer;
            mTishiText.gameObject.SetActive(true);
            mGameChips.HideCash();
        } else {
            mGameChips.HideCash();
            mCurGameState = enGameState.Watcher;
            mViewModeText.gameObject.SetActive(true);
            ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_INFO_PALYING));
        }
        // Both views start with the seat's hole cards before the status branch below decides
        // whether to animate, reveal or replay a result over them.
        mCardPoker.Init(CurPlayerInfo.holeCards, false);
        mSprotPoker.Init(CurPlayerInfo.holeCards, false);
        mGameChips.Init(true);
        mGameChips.SetChipsInfo(pokerInfo.gameStatus);
        mGameChips.SetTFBetValue(CoinToCash.ToString());
        mUserBar.Init(mCurGameState, true);

        // Each game status restores its own button layout. None starts the waiting-card loop,
        // waitBet_1 opens betting, the two compare states replay results, and every other status
        // enables the bet/fold buttons.
        if (pokerInfo.gameStatus.gameStatus == GameState.enGameState_None) {
            IsStart = false;
            // An empty array makes ShowWaitAni use its built-in seven-card sequence.
            ShowWaitAni(new int[0]);
            mGameChips.HideCash();
            mUserBar.ShowCoinButton(false, false, 1);
            mUserBar.ShowBetFoldButton(true, false, false, false);
            mUserBar.ShowFulButton(false);
        } else if (pokerInfo.gameStatus.gameStatus == GameState.enGameState_waitBet_1) {
            IsStart = true;
            mUserBar.ShowCoinButton(false, true, 2);
            mUserBar.ShowBetFoldButton(false, true, true, false);
            mUserBar.ShowFulButton(true);
            mCardPoker.ShowLogo(true);
            mSprotPoker.ShowLogo(true);
        } else if (pokerInfo.gameStatus.gameStatus == GameState.enGameState_CompareCard) {
            // The result's cards replace the hole cards, and OnCompareCards is called with
            // isRevert true so the result control knows this is a replayed result.
            CurCard = pokerInfo.gameStatus.gameResult.cardList;
            HandJetton = pokerInfo.gameStatus.gameResult.nowPlayer.totalJetton;
            mUserBar.ShowCoinButton(false, false, 3);
            SC_SUBS_GAME_STATUS body = pokerInfo.gameStatus;
            mGameChips.SetChipsCount(GameState.enGameState_waitBet_3, false, body.nowPlayer.betLists);
            mGameChips.SetTFCrditValue(body.gameResult.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);
            OnCompareCards(body.gameResult, true);
        } else if (pokerInfo.gameStatus.gameStatus == GameState.enGameState_CompareCard_2) {
            CurCard = pokerInfo.gameStatus.gameResult.cardList;
            HandJetton = pokerInfo.gameStatus.gameResult.nowPlayer.totalJetton;
            mUserBar.ShowCoinButton(false, false, 3);
            SC_SUBS_GAME_STATUS body = pokerInfo.gameStatus;
            mGameChips.SetChipsCount(GameState.enGameState_waitBet_3, false, body.nowPlayer.betLists);
            mGameChips.SetTFCrditValue(body.gameResult.nowPlayer.totalJetton, false, true, false, 0f, -1f, false);
            OnCompareCards2(body.gameResult);
        } else {
            IsStart = true;
            mUserBar.ShowCoinButton(false, false, 3);
            mUserBar.ShowBFButton();
            mUserBar.ShowFulButton(false);
        }
        // The flag on the shared enter body is cleared after the tip, so the "revert over" tip
        // appears only once per reconnect.
        if (enterBody.isReconnect) {
            ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_REVERT_OVER));
            enterBody.isReconnect = false;
        }
        // An empty seat takes the ful setting from the game status, and an occupied seat takes it
        // from the player's own setting.
        if (CurPlayerInfo.playerid == null) {
            SetFulValue(pokerInfo.gameStatus.fullSet);
        } else {
            SetFulValue(CurPlayerInfo.fullSet);
        }
    }

    /// <summary>
    /// Used for full resyncs: room-data events, reconnects, and game starts in an unexpected
    /// status. Animations and panels are cleared first so InitRoomInfo starts from a clean table.
    /// </summary>
    private void RefreshRoom() {
        StopAllAni(true);
        ClosePages();
        InitRoomInfo();
    }

    /// <summary>
    /// Rebuilds the table from the cached CurPlayerInfo and room fields without parsing JSON again.
    /// This is the lightweight reset used between rounds once OnGameStart has replaced
    /// CurPlayerInfo.
    /// </summary>
    private void ResetTable() {
        StopAllAni(true);
        ClosePages();
        mStopWinButoon.gameObject.SetActive(false);
        IsCountWin = false;
        mTishiText.gameObject.SetActive(false);
        CurCard = CurPlayerInfo.holeCards;
        mRoomIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_INFO_ROOM) + " " + RoomId;
        mPlayerNameText.text = CurPlayerInfo.playerNickName;
        mUniqueIdText.text = UIGame6Config.GetPeriodeStr(GameUniqueId);
        if (CurPlayerInfo.playerid != null && CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0) {
            mCurGameState = enGameState.Player;
            mViewModeText.gameObject.SetActive(false);
        } else if (CurPlayerInfo.playerid == null) {
            mCurGameState = enGameState.NoPlayer;
            mTishiText.gameObject.SetActive(true);
            mViewModeText.gameObject.SetActive(false);
        } else {
            mCurGameState = enGameState.Watcher;
            mViewModeText.gameObject.SetActive(true);
        }
        // WinGetList is not refreshed by game messages, so the jackpot values shown here are the
        // ones read at the last InitRoomInfo.
        mGameChips.SetJappyValue(WinGetList);
        mCardPoker.Init(CurPlayerInfo.holeCards, false);
        mSprotPoker.Init(CurPlayerInfo.holeCards, false);
        mGameChips.Init(true);
        mUserBar.Init(mCurGameState, true);
        SetFulValue(CurPlayerInfo.fullSet);
    }

    /// <summary>
    /// Round start with no active game: the sound is stopped, the table is reset, the waiting-card
    /// loop starts, and only the first bet/fold button flag is set.
    /// </summary>
    private void StartWaitGame() {
        LMMonoSingleton<SoundManager>.GetInstance().StopSound();
        ResetTable();
        ShowWaitAni(new int[0]);
        mUserBar.ShowCoinButton(false, false, 1);
        mUserBar.ShowBetFoldButton(true, false, false, false);
        mUserBar.ShowFulButton(false);
    }

    /// <summary>
    /// Round start that goes straight to betting: the credit display shows HandJetton, coin button
    /// mode 2 and the ful button are enabled, and both views show their logo.
    /// </summary>
    private void StartBetGame() {
        LMMonoSingleton<SoundManager>.GetInstance().StopSound();
        ResetTable();
        mGameChips.SetTFCrditValue(HandJetton, false, true, false, 0f, -1f, false);
        mUserBar.SetGameStart();
        mUserBar.ShowCoinButton(false, true, 2);
        mUserBar.ShowBetFoldButton(false, true, true, false);
        mUserBar.ShowFulButton(true);
        mCardPoker.ShowLogo(true);
        mSprotPoker.ShowLogo(true);
        mGameChips.SetShadowBonusValue(0L);
    }

    /// <summary>
    /// This overwrites WaitAniCor without stopping the old coroutine. The callers have already run
    /// StopAllAni, through ResetTable or RefreshRoom, or nothing is running yet.
    /// </summary>
    private void ShowWaitAni(params int[] cardShow) {
        if (cardShow.Length == 0) {
            cardShow = new int[] { 66, 1, 65, 2, 13, 61, 45 };
        }
        WaitAniCor = StartCoroutine(WaitAniCoroutine(cardShow));
    }

    /// <summary>
    /// Loops until it is stopped. Each pass shows the first tempIndex[index] cards. Trace: counts
    /// go 1, 2, 3, 4, 5, 6, 7, 0, then index wraps to 0 and the count is 1 again. Array.Copy needs
    /// at least 7 entries in cards.
    /// </summary>
    private IEnumerator WaitAniCoroutine(int[] cards) {
        int[] showCards = null;
        int index = 0;
        yield return new WaitForSeconds(waitTime);
        while (true) {
            int count = tempIndex[index++];
            index = index % tempIndex.Length;
            showCards = new int[count];
            Array.Copy(cards, showCards, count);
            mCardPoker.ShowPokerAni(showCards);
            mSprotPoker.ShowPokerAni(showCards);
            yield return new WaitForSeconds(waitTime);
        }
    }

    /// <summary>
    /// Starts the card reveal on both views. Any reveal already running is stopped first so the two
    /// views never animate different hands.
    /// </summary>
    public void ShowCards(float delay, params int[] cardShow) {
        CurCard = cardShow;
        if (ShowCardCor != null) {
            StopCoroutine(ShowCardCor);
        }
        ShowCardCor = null;
        if (ShowCardCor2 != null) {
            StopCoroutine(ShowCardCor2);
        }
        ShowCardCor2 = null;
        // A hand that is not exactly 7 cards brings the bet/fold buttons back right away. A 7-card
        // hand leaves them as they are, and its reveal ends by fixing the hand and showing the
        // last three cards.
        if (cardShow.Length != 7) {
            mUserBar.ShowBetFoldButtonAfterSendCard();
        }
        ShowCardCor = StartCoroutine(mCardPoker.ShowCardAni2(cardShow, delay, () => {
            if (cardShow.Length == 7) {
                mCardPoker.SetHandCard(cardShow);
                mCardPoker.ShowLastThreeCard(true);
            }
        }));
        ShowCardCor2 = StartCoroutine(mSprotPoker.ShowCardAni2(cardShow, delay, () => {
            if (cardShow.Length == 7) {
                mSprotPoker.SetHandCard(cardShow);
                mSprotPoker.ShowLastThreeCard(true);
            }
        }));
    }

    /// <summary>
    /// This overwrites both selection handles without stopping them. StopAllAni, which OnShowCard
    /// and OnCompareCards2 run first, clears any earlier selection.
    /// </summary>
    private void SelectWinCards(params int[] cards) {
        SelecCardCor = StartCoroutine(mCardPoker.SelectWinCard(cards));
        SelecCardCor2 = StartCoroutine(mSprotPoker.SelectWinCard(cards));
    }

    /// <summary>
    /// Called by the result control when it reaches its card stage. It stops local coroutines but
    /// not the control itself, sets the server cards on both views and highlights keyCards.
    /// </summary>
    private void OnShowCard(int[] cards, int[] keyCards) {
        StopAllAni(false);
        mCardPoker.GetPokerFromServer(cards, false);
        mSprotPoker.GetPokerFromServer(cards, false);
        mCardPoker.ShowLastThreeCard(true);
        mSprotPoker.ShowLastThreeCard(true);
        SelectWinCards(keyCards);
    }

    /// <summary>
    /// 0 is mapped to 1 and any other value is kept. Example: SetFulValue(0) stores 1 and shows 1,
    /// and SetFulValue(4) stores and shows 4.
    /// </summary>
    private void SetFulValue(int value) {
        value = value == 0 ? 1 : value;
        CurFulVal = value;
        mGameChips.SetFulShow(value);
    }

    /// <summary>
    /// Accepts seq when it equals LogicSeq, LogicSeq + 1 or LogicSeq + 2, and then stores it.
    /// Example: LogicSeq 10 accepts seq 10, 11 or 12 (LogicSeq becomes that value), but seq 13 or 9
    /// sets LogicSeq to -1, sends a scene revert and returns true, so the caller drops the message.
    /// </summary>
    private bool CheckNeedRevert(int seq) {
        Debug.LogError("ISEQ:" + seq + ":" + LogicSeq);
        if (LogicSeq != seq && LogicSeq != seq - 1 && LogicSeq != seq - 2) {
            Debug.LogError("ProcessNeedRevertGame:" + seq + ":" + LogicSeq);
            LogicSeq = -1;
            // The heartbeat timestamp is set to 2 seconds ahead before the revert request is sent.
            WsNetMgr.SetLastSendHeartBeatTime(Time.realtimeSinceStartup + 2f);
            WsNetMgr.SendSceneRevert();
            return true;
        }
        LogicSeq = seq;
        return false;
    }

    /// <summary>
    /// Advances LogicSeq by one right after a bet is sent, so the server's reply, which carries the
    /// next sequence, still falls inside CheckNeedRevert's window.
    /// </summary>
    private void OnBetSent() {
        mUserBar.HideBFButton();
        LogicSeq = LogicSeq + 1;
        WsNetMgr.SetLastSendHeartBeatTime(Time.realtimeSinceStartup);
    }

    public int GetCurLogicSeq() {
        return LogicSeq;
    }
    #endregion

    #region 服务器消息处理

    private void HandleUpdateRoomDataEvent(int eventId, object data) {
        Debug.Log("==========HandleUpdateRoomDataEvent=========");
        RefreshRoom();
    }

    /// <summary>
    /// During a reconnect, a nonzero logic sequence that already equals LogicSeq means the table is
    /// current, so the refresh is skipped. A zero sequence, or a call outside a reconnect, always
    /// refreshes.
    /// </summary>
    private void HandleReconnectEvent(int eventId, object data) {
        ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
        if (enterBody == null) {
            return;
        }
        if (enterBody.isReconnect) {
            ClientProto.FixRoomInfo roomInfo = enterBody.roomInfo;
            PveRoomPoker7Info pokerInfo = JsonUtility.FromJson<PveRoomPoker7Info>(roomInfo.fixRoomPrivate);
            if (pokerInfo.gameStatus.logicSeq != 0 && pokerInfo.gameStatus.logicSeq == LogicSeq) {
                return;
            }
        }
        RefreshRoom();
    }

    /// <summary>
    /// Works in two passes: the first switch checks the sequence for the sub-commands that carry
    /// one, and the second switch dispatches only when no revert was requested. data must be a
    /// Game6Message, or the cast throws.
    /// </summary>
    private void HandleGameMessageEvent(int eventId, object data) {
        Game6Message msg = (Game6Message)data;
        bool needRevert = false;
        switch (msg.subcmd) {
        case 1:
            needRevert = CheckNeedRevert(msg.callIn.logicSeq);
            break;
        case 3:
            needRevert = CheckNeedRevert(msg.setFull.logicSeq);
            break;
        case 4:
            needRevert = CheckNeedRevert(msg.sendBet.logicSeq);
            break;
        case 6:
            needRevert = CheckNeedRevert(msg.handCard.logicSeq);
            break;
        case 7:
            needRevert = CheckNeedRevert(msg.compCards.logicSeq);
            break;
        case 9:
            needRevert = CheckNeedRevert(msg.gameStart.logicSeq);
            break;
        case 10:
            needRevert = CheckNeedRevert(msg.gameStatus.logicSeq);
            break;
        case 8:
            needRevert = CheckNeedRevert(msg.compCards.logicSeq);
            break;
        case 15:
            needRevert = CheckNeedRevert(msg.refreshBalance.logicSeq);
            break;
        }
        if (needRevert) {
            return;
        }
        // Sub-commands 2 and 5 reuse the call-in and bet handlers, and 2, 5 and 13 skip the
        // sequence check because the first switch has no case for them. Any sub-command not
        // listed, such as 14, is ignored.
        switch (msg.subcmd) {
        case 1:
            OnCallIn(msg.callIn);
            break;
        case 2:
            OnCallIn(msg.callIn);
            break;
        case 3:
            OnSetFull(msg.setFull);
            break;
        case 4:
            OnSendBet(msg.sendBet);
            break;
        case 5:
            OnSendBet(msg.sendBet);
            break;
        case 6:
            OnSendHandCard(msg.handCard);
            break;
        case 7:
            OnCompareCards(msg.compCards, false);
            break;
        case 9:
            OnGameStart(msg.gameStart);
            break;
        case 13:
            OnBackLobby(msg.backLobby);
            break;
        case 8:
            OnCompareCards2(msg.compCards);
            break;
        case 15:
            OnRefreshBalance(msg.refreshBalance);
            break;
        }
    }

    /// <summary>
    /// A zero nowCoin plays the chips-out sound. Otherwise, during betting, the bet/fold buttons
    /// come back. In both cases both balances and both displays take the server's values.
    /// </summary>
    private void OnCallIn(SC_SUBS_CALL_IN callIn) {
        if (callIn.nowCoin == 0L) {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_CHIPS_TAKEOUT));
        } else if (IsStart) {
            mUserBar.ShowBFButton();
        }
        MLPanelMgr.Close(MLPanelMgr.Wait);
        HandJetton = callIn.nowCoin;
        PacketJetton = callIn.allPacketJetton;
        mGameChips.SetTFCrditValue(callIn.nowCoin, true, true, false, 0f, -1f, false);
        mGameChips.SetCash(callIn.allPacketJetton, true);
    }

    /// <summary>
    /// Closes the wait and edit-ful panels that the request opened, then applies the confirmed
    /// setting through SetFulValue.
    /// </summary>
    private void OnSetFull(SC_SUBS_SET_FULL setFull) {
        MLPanelMgr.Close(MLPanelMgr.Wait);
        MLPanelMgr.Close(UIGame6Config.S_GAME6_EDITFULPAGE);
        SetFulValue(setFull.card);
    }

    /// <summary>
    /// The bet list is always copied and every animation is stopped, but balances, chip stacks and
    /// prizes are updated only when betType is 5.
    /// </summary>
    private void OnSendBet(SC_SUBS_SEND_BET sendBet) {
        BetList = new int[sendBet.betLists.Length];
        for (int i = 0; i < BetList.Length; i++) {
            BetList[i] = sendBet.betLists[i];
        }
        StopAllAni(true);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        mGameChips.Init(false);
        IsStart = false;
        MLPanelMgr.Close(MLPanelMgr.Wait);
        if (sendBet.betType == 5) {
            HandJetton = sendBet.totalJetton;
            PacketJetton = sendBet.allPacketJetton;
            mGameChips.SetTFCrditValue(sendBet.totalJetton, true, true, false, 0f, -1f, false);
            mGameChips.SetCash(sendBet.allPacketJetton, false);
            mGameChips.SetChipsCount((GameState)sendBet.mGameState, true, sendBet.betLists);
            mGameChips.SetChipsPrize(sendBet.murniWinGet);
        }
    }

    /// <summary>
    /// Starts a new hand: animations, panels, the win count-up and the no-player hint are cleared,
    /// the viewer state is recomputed from the seated id, and the cards are revealed over 6.5
    /// seconds.
    /// </summary>
    private void OnSendHandCard(SC_SUBS_SEND_HAND_CARD handCard) {
        StopAllAni(true);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        ClosePages();
        IsCountWin = false;
        mTishiText.gameObject.SetActive(false);
        CurCard = handCard.cardList;
        // There is no NoPlayer branch here: the seated id decides between Player and Watcher only.
        if (CurPlayerInfo.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) == 0) {
            mCurGameState = enGameState.Player;
        } else {
            mCurGameState = enGameState.Watcher;
        }
        IsStart = true;
        ShowCards(6.5f, handCard.cardList);
        mUserBar.ShowFulButton(false);
    }

    /// <summary>
    /// Resets both views to CurCard and hands the result to the result control, which later calls
    /// back into OnShowCard and the win handlers. isRevert is true only when a stored result is
    /// replayed from InitRoomInfo.
    /// </summary>
    private void OnCompareCards(SC_SUBS_COMP_CARDS_RES result, bool isRevert = false) {
        StopAllAni(true);
        ClosePages();
        mUserBar.ShowFulButton(false);
        IsStart = false;
        // The five win components are summed only to decide whether anything was won; HandJetton
        // takes the server's total here rather than this sum.
        long totalWin = result.nowPlayer.jpWin + result.nowPlayer.murniWin + result.nowPlayer.winJetton + result.nowPlayer.fullWin + result.nowPlayer.shadowWin;
        HandJetton = result.nowPlayer.totalJetton;
        IsCountWin = false;
        mCardPoker.Init(CurCard, false);
        mSprotPoker.Init(CurCard, false);
        mGameChips.Init(false);
        mUserBar.ShowBetFoldButton(false, false, false, false);
        // With no win, IsCountWin is set at once, so the stop-win path is open without waiting for
        // a win presentation.
        if (totalWin <= 0L) {
            IsCountWin = true;
            mUserBar.ShowBetFoldButton(false, false, false, false);
        }
        mGameResulet.SetResultData(result, this, isRevert);
    }

    /// <summary>
    /// Presents a CompareCard_2 result without the result control: the stop-win button appears for
    /// the seated player, the win lines and key cards are marked, and EndWinCoroutine plays each
    /// win type in turn.
    /// </summary>
    private void OnCompareCards2(SC_SUBS_COMP_CARDS_RES result) {
        if (mCurGameState == enGameState.Player) {
            mStopWinButoon.gameObject.SetActive(true);
        }
        StopAllAni(true);
        ClosePages();
        LMMonoSingleton<SoundManager>.GetInstance().StopSound();
        mUserBar.ShowFulButton(false);
        IsStart = false;
        long totalWin = result.nowPlayer.jpWin + result.nowPlayer.murniWin + result.nowPlayer.winJetton + result.nowPlayer.fullWin + result.nowPlayer.shadowWin;
        // Unlike OnCompareCards, the summed win is added to the local credit. Example: HandJetton
        // 1000 with winJetton 200 and shadowWin 50 becomes 1250.
        HandJetton = HandJetton + totalWin;
        IsCountWin = true;
        mGameChips.Init(false);
        mGameChips.SetChipsCount(GameState.enGameState_sendCard_4, false, BetList);
        // The user bar is put into watcher layout while the win presentation runs, whatever the
        // real viewer state is.
        mUserBar.Init(enGameState.Watcher, false);
        mCardPoker.StopCardAnimator();
        mSprotPoker.StopCardAnimator();
        mCardPoker.ShowLastThreeCard(false);
        mSprotPoker.ShowLastThreeCard(false);
        SelectWinCards(result.ShowKeyCard);
        mUserBar.ShowBetFoldButton(false, false, false, false);
        // Win rows are indexed by 10 - cardType. Example: cardType 7 marks row 3.
        if (result.nowPlayer.jpWin > 0L) {
            mGameChips.SetJappyValue(10 - result.cardType);
        }
        if (result.nowPlayer.shadowWin > 0L) {
            mGameChips.SetShadowBonusValue(result.nowPlayer.shadowWin);
        }
        if (result.nowPlayer.murniWin > 0L) {
            mGameChips.SetMurinWin(result.nowPlayer.murniWin, result.cardType, result.nowPlayer.winJetton);
        }
        if (result.nowPlayer.winJetton > 0L) {
            mGameChips.SetValueRed(10 - result.cardType, result.nowPlayer.winJetton);
        }
        LMMonoSingleton<SoundManager>.GetInstance().StopSound();
        PlayWinSound(totalWin);
        EndWinCor = StartCoroutine(EndWinCoroutine(result));
    }

    /// <summary>
    /// Plays the win types one after another, each waiting for the duration that the chips control
    /// returns: jackpot, full, murni, shadow, then the plain win. Types with no amount are skipped.
    /// </summary>
    private IEnumerator EndWinCoroutine(SC_SUBS_COMP_CARDS_RES result) {
        if (result.nowPlayer.jpWin > 0L) {
            print("jppy win");
            // This mutates the shared result. cardType 0 becomes 1, so the start index 10 -
            // cardType is at most 9, and after a jackpot winJetton is set to 0 because it was
            // already added into the jackpot amount, which makes the final plain-win stage skip.
            result.cardType = result.cardType == 0 ? 1 : result.cardType;
            UIGame6Chips.enJoppyType startType = (UIGame6Chips.enJoppyType)(10 - result.cardType);
            UIGame6Chips.enJoppyType endType = (UIGame6Chips.enJoppyType)(10 - result.jPCardType);
            float jappyTime = mGameChips.EndJappyWin(startType, endType, result.nowPlayer.jpWin + result.nowPlayer.winJetton);
            result.nowPlayer.winJetton = 0L;
            yield return new WaitForSeconds(jappyTime);
        }
        if (result.nowPlayer.fullWin > 0L) {
            mCardPoker.ShowFulWin();
            mSprotPoker.ShowFulWin();
            float fullTime = mGameChips.EndFullWIn(result.nowPlayer.fullWin);
            yield return new WaitForSeconds(fullTime);
        }
        if (result.nowPlayer.murniWin > 0L) {
            mCardPoker.ShowWinImg();
            mSprotPoker.ShowWinImg();
            float murniTime = mGameChips.EndMurinWin(result.nowPlayer.murniWin, result.cardType, result.nowPlayer.winJetton);
            yield return new WaitForSeconds(murniTime);
        }
        if (result.nowPlayer.shadowWin > 0L) {
            float shadowTime = mGameChips.EndShadowWin(result.nowPlayer.shadowWin);
            yield return new WaitForSeconds(shadowTime);
        }
        if (result.nowPlayer.winJetton > 0L) {
            float onlyTime = mGameChips.EndOnlyWin(result.nowPlayer.winJetton, result.cardType);
            yield return new WaitForSeconds(onlyTime);
        }
        yield return null;
    }

    /// <summary>
    /// Replaces the cached seat and round id first, because the reset paths below read
    /// CurPlayerInfo and GameUniqueId. None waits with a zero credit display, waitBet_1 opens
    /// betting, and any other status falls back to a full RefreshRoom.
    /// </summary>
    private void OnGameStart(SC_SUBS_GAME_START gameStart) {
        CurPlayerInfo = gameStart.nowPlayer;
        HandJetton = gameStart.nowPlayer.totalJetton;
        GameUniqueId = gameStart.gameUniqueId;
        mGameChips.SetChipsPrize(gameStart.murniWinGet);
        if (gameStart.gameStatus == GameState.enGameState_None) {
            StartWaitGame();
            mGameChips.SetTFCrditValue(0L, false, true, false, 0f, -1f, false);
        } else if (gameStart.gameStatus == GameState.enGameState_waitBet_1) {
            IsStart = true;
            StartBetGame();
        } else {
            IsStart = true;
            CurPlayerInfo = gameStart.nowPlayer;
            RefreshRoom();
        }
    }

    /// <summary>
    /// A failed leave request only closes the wait panel and shows the server's reason. A
    /// successful one acts only when the departing id is this account.
    /// </summary>
    private void OnBackLobby(SC_SUBS_ROOM_BACKLOBBY backLobby) {
        if (!backLobby.result) {
            MLPanelMgr.Close(MLPanelMgr.Wait);
            GameManager.ShowMessage(backLobby.reason, GameManager.MessageType.enType_Tip, string.Empty);
        } else if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(backLobby.levelPlayerId) == 0) {
            // The returned jetton is applied to the account only when it is above -999999999.
            if (backLobby.jetton > -999999999L) {
                LMMonoSingleton<LoginManager>.GetInstance().SetTwoCoin(backLobby.jetton);
            }
            // The home state and the localized back-lobby reason are set only while the game state
            // is active. The orientation is then restored for vertical-mode builds.
            if (MainRoot.GetCurGameState() == "CStateGame") {
                MainRoot.ChangeCtrl("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().SetBackLobbyReason(string.Empty);
                LMMonoSingleton<LobbyManager>.GetInstance().SetBackLobbyReason(GameManager.GetLocalizeMessage(backLobby.reason));
                Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().GetBackLobbyReason() + ":");
                if (LoginManager.IsVerticalMode) {
                    if (LMMonoSingleton<UIGame6PositionChange>.GetInstance().CurPositionType == UIGame6PositionChange.enPositionType.HorizontalScreen) {
                        if (Input.deviceOrientation != DeviceOrientation.Portrait || Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown) {
                            Screen.orientation = ScreenOrientation.LandscapeLeft;
                        }
                    } else {
                        Screen.orientation = ScreenOrientation.Portrait;
                    }
                }
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_GAME_OUT));
        }
    }

    /// <summary>
    /// Reply to RefreshBalance: closes its wait panel and shows the new allPacketJetton without
    /// animation.
    /// </summary>
    private void OnRefreshBalance(SC_SUBS_REFRESH_BALANCE balance) {
        MLPanelMgr.Close(MLPanelMgr.Wait);
        PacketJetton = balance.allPacketJetton;
        mGameChips.SetCash(balance.allPacketJetton, false);
    }
    #endregion

    #region 发送消息

    /// <summary>
    /// Sends sub-command 3. The reply arrives as the same sub-command and is applied in OnSetFull.
    /// </summary>
    public void SendSetFull(int card) {
        CS_SUBS_SET_FULL setFull = new CS_SUBS_SET_FULL() { card = card };
        string json = JsonUtility.ToJson(setFull);
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GameId, 3, json);
    }

    /// <summary>
    /// Sends sub-command 2 with the current HandJetton as nowCoin. The reply is dispatched to
    /// OnCallIn through the shared handler.
    /// </summary>
    public void SendCallOut(int count) {
        CS_SUBS_CALL_IN callOut = new CS_SUBS_CALL_IN() { nowCoin = HandJetton, callCoinCount = count };
        string json = JsonUtility.ToJson(callOut);
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GameId, 2, json);
        print("call out + " + json);
    }

    /// <summary>
    /// Sends sub-command 1 with the current HandJetton. The reply passes the sequence check and
    /// goes to OnCallIn.
    /// </summary>
    public void SendCallIn(int count) {
        CS_SUBS_CALL_IN callIn = new CS_SUBS_CALL_IN() { nowCoin = HandJetton, callCoinCount = count };
        string json = JsonUtility.ToJson(callIn);
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GameId, 1, json);
        print("call in + " + json);
    }

    /// <summary>
    /// Refuses to send, and returns false, while HandJetton is below Blind. Example: HandJetton 40
    /// with Blind 50 sends nothing. On success, OnBetSent hides the buttons and advances LogicSeq.
    /// </summary>
    public bool SendBet(int betType) {
        if (HandJetton < Blind) {
            return false;
        }
        print(DateTime.Now.Second + ":" + DateTime.Now.Millisecond + ":-----------------------send bet----------------------------------");
        CS_SUBS_SEND_BET sendBet = new CS_SUBS_SEND_BET() { betType = betType };
        string json = JsonUtility.ToJson(sendBet);
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GameId, 4, json);
        OnBetSent();
        return true;
    }

    /// <summary>
    /// Same as SendBet but without the Blind check, so it always sends and always returns true.
    /// </summary>
    public bool ForceSendBet(int betType) {
        CS_SUBS_SEND_BET sendBet = new CS_SUBS_SEND_BET() { betType = betType };
        string json = JsonUtility.ToJson(sendBet);
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GameId, 4, json);
        OnBetSent();
        return true;
    }

    /// <summary>
    /// Sends sub-command 8 with an empty bet body. The same id carries CompareCard_2 results when
    /// it comes back from the server.
    /// </summary>
    public void SendSave() {
        print("----------------------------send save-----------------------------");
        CS_SUBS_SEND_BET sendBet = new CS_SUBS_SEND_BET();
        string json = JsonUtility.ToJson(sendBet);
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GameId, 8, json);
    }

    /// <summary>
    /// Shows the wait panel and sends sub-command 15. OnRefreshBalance closes the panel when the
    /// reply arrives.
    /// </summary>
    public void RefreshBalance() {
        MLPanelMgr.Show(MLPanelMgr.Wait, false);
        SC_SUBS_REFRESH_BALANCE balance = new SC_SUBS_REFRESH_BALANCE();
        string json = JsonUtility.ToJson(balance);
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GameId, 15, json);
    }

    /// <summary>
    /// Type 2 sends a call-out of count 1 and any other type sends a call-in of count 1. The coin
    /// figures passed to OnCallCoin do not change what is sent.
    /// </summary>
    public void CallCoin(int type) {
        if (type == 2) {
            OnCallCoin(CoinToCash, CallInCoin, HandJetton, type);
        } else {
            OnCallCoin(CoinToCash, CallInCoin, PacketJetton, type);
        }
    }

    private void OnCallCoin(int coinToCash, int callInCoin, long coin, int type) {
        if (type == 2) {
            SendCallOut(1);
        } else {
            SendCallIn(1);
        }
    }
    #endregion

    #region 界面操作

    public void OpenEditFulPage() {
        ShowEditFulPage();
    }

    private void ShowEditFulPage() {
        GameObject page = MLPanelMgr.Show(UIGame6Config.S_GAME6_EDITFULPAGE, false);
        if (page != null) {
            UIGame6EditFULPage editPage = page.GetComponent<UIGame6EditFULPage>();
            if (editPage != null) {
                editPage.OpenEidtFULPage(CurFulVal);
            }
        }
    }

    public void ShowSaveButton() {
        mUserBar.ShowSaveButton();
    }

    /// <summary>
    /// Closes any tip first so a new tip replaces the old one instead of stacking, then shows it
    /// for 2 seconds.
    /// </summary>
    public void ShowTips(string tips) {
        MLPanelMgr.Close(UIGame6Config.S_GAME6_TIPSPAGE);
        GameObject page = MLPanelMgr.Show(UIGame6Config.S_GAME6_TIPSPAGE, false);
        if (page != null) {
            UITipsPage tipsPage = page.GetComponent<UITipsPage>();
            if (tipsPage != null) {
                tipsPage.ShowTips(tips, 2f);
            }
        }
    }

    /// <summary>
    /// The page returned by MLPanelMgr.Show is used without a null check, so the tishi panel must
    /// be registered.
    /// </summary>
    private void ShowMessageBox(MessageBoxType type, string title, string content, MessageBoxCallback callback) {
        GameObject page = MLPanelMgr.Show(UIGame6Config.S_GAME6_TISHIPAGE, false);
        UIMessageBoxPage tishiPage = page.GetComponent<UIMessageBoxPage>();
        if (tishiPage != null) {
            tishiPage.ShowMessageBox(type, title, content, callback);
        }
    }

    /// <summary>
    /// Only OK leaves: it marks the function, leaves the game, shows the wait panel and sends the
    /// raw back-lobby command. The reply is handled in OnBackLobby.
    /// </summary>
    private void OnEscapeMessageBox(MessageBoxResult result) {
        MLPanelMgr.Close(UIGame6Config.S_GAME6_TISHIPAGE);
        if (result == MessageBoxResult.enMessageBoxResult_OK) {
            LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(GameFunc.enFunc_SevenPage);
            LMMonoSingleton<GameManager>.GetInstance().LeaveGame(GameId);
            MLPanelMgr.Show(MLPanelMgr.Wait, false);
            string json = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY() { cmd = (int)ProtoIndexes.CMD_ROOM_BACKLOBBY });
            WsNetMgr.Send(json, false);
        }
    }

    private void OnRulerClick() {
        MLPanelMgr.Show(UIGame6Config.S_GAME6_RULERPAGE, false);
    }

    /// <summary>
    /// Flips which poker root is visible and updates the mode button's second Image to match. A
    /// CurGameType outside the two values changes nothing.
    /// </summary>
    private void OnSwitchModeClick() {
        if (CurGameType == enGameType.CARD) {
            mSprotPokerRoot.SetActive(true);
            mCardPokerRoot.SetActive(false);
            // GetComponentsInChildren includes the button's own Image, so index 1 needs at least
            // two Image components under the button.
            mSprotButton.transform.GetComponentsInChildren<Image>()[1].sprite = mLYMBtnCardSpt;
            CurGameType = enGameType.SPROT;
        } else if (CurGameType == enGameType.SPROT) {
            mSprotPokerRoot.SetActive(false);
            mCardPokerRoot.SetActive(true);
            mSprotButton.transform.GetComponentsInChildren<Image>()[1].sprite = mLYMBtnManSpt;
            CurGameType = enGameType.CARD;
        }
    }

    /// <summary>
    /// Muting or unmuting only the jackpot clip source also swaps the shared background effect
    /// sound when a clip is playing. UpdateBGSound then keeps the two consistent each frame.
    /// </summary>
    private void OnWinEffectClick() {
        if (IsPlayBGEffectSound) {
            IsPlayBGEffectSound = false;
            mWinEffectButton.GetComponentsInChildren<Image>()[1].sprite = mWinEffectBGMuteSprite;
            mEffectAudioSource.mute = true;
            if (mEffectAudioSource.isPlaying) {
                LMMonoSingleton<SoundManager>.GetInstance().PlayEffectBGSound();
            }
        } else {
            IsPlayBGEffectSound = true;
            mWinEffectButton.GetComponentsInChildren<Image>()[1].sprite = mWinEffectBGPlaySprite;
            mEffectAudioSource.mute = false;
            if (mEffectAudioSource.isPlaying) {
                LMMonoSingleton<SoundManager>.GetInstance().StopEffectBGSound();
            }
        }
    }

    /// <summary>
    /// Also bound to the Escape key in Update. LeaveGame runs before the confirmation dialog, but
    /// the back-lobby command is sent only when the player confirms with OK.
    /// </summary>
    private void OnExitClick() {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_CLICK));
        LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(GameFunc.enFunc_SevenPage);
        LMMonoSingleton<GameManager>.GetInstance().LeaveGame(GameId);
        ShowMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_ESCAPE_TABLE), new MessageBoxCallback(OnEscapeMessageBox));
    }

    /// <summary>
    /// The vertical bank page is opened on Windows players or under a non-default app identifier,
    /// and the Gartaro bank page otherwise. IsBankRequireRule changes only the extra fourth
    /// argument passed to the vertical page.
    /// </summary>
    private void OnCashierClick() {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_CLICK));
        print("cashier button click");
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer) {
            GameObject page = MLPanelMgr.Show(MLPanelMgr.Bank, false);
            if (page != null) {
                if (LoginManager.IsBankRequireRule) {
                    UIBankPageForVertical verticalPage = page.GetComponent<UIBankPageForVertical>();
                    if (verticalPage != null) {
                        verticalPage.OpenBankPage(true, false, RoomId, false);
                    }
                } else {
                    UIBankPageForVertical bankPage = page.GetComponent<UIBankPageForVertical>();
                    if (bankPage != null) {
                        bankPage.OpenBankPage(true, false, RoomId);
                    }
                }
            }
        } else {
            GameObject page = MLPanelMgr.Show(MLPanelMgr.BankGartaro, false);
            if (page != null) {
                UIBankGartaroPage bankPage = page.GetComponent<UIBankGartaroPage>();
                if (bankPage != null) {
                    bankPage.OpenBankPage(true, false, RoomId);
                }
            }
        }
    }

    /// <summary>
    /// Sends sub-command 14 with an empty body, and only for the seated player while IsCountWin is
    /// set. Otherwise the click does nothing.
    /// </summary>
    private void OnStopWinClick() {
        if (IsCountWin && mCurGameState == enGameState.Player) {
            CS_SUBS_SET_FULL stopWin = new CS_SUBS_SET_FULL();
            string json = JsonUtility.ToJson(stopWin);
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GameId, 14, json);
        }
    }
    #endregion

    #region 赢分表现

    /// <summary>
    /// The callbacks below are invoked by the result control as it plays a result from
    /// OnCompareCards; each one marks both views and forwards the amounts to the chips control.
    /// </summary>
    private void OnMurniWin(long murniWin, int cardType, long winJetton) {
        mCardPoker.ShowWinImg();
        mSprotPoker.ShowWinImg();
        mGameChips.SetMurinWin(murniWin, cardType, winJetton);
    }

    private void OnJappyWin(int startType, int endType, long win) {
        mCardPoker.ShowWinImg();
        mSprotPoker.ShowWinImg();
        print("jppy win");
        // A start type of 0 is raised to 1 before the 10 - type mapping, so the start index is at
        // most 9. Example: startType 3 gives enum value 7. The jackpot sound plays when the chips
        // animation calls back.
        startType = startType == 0 ? 1 : startType;
        UIGame6Chips.enJoppyType start = (UIGame6Chips.enJoppyType)(10 - startType);
        UIGame6Chips.enJoppyType end = (UIGame6Chips.enJoppyType)(10 - endType);
        mGameChips.PlayJappyBonus(start, end, win, () => PlayJappySound(end));
    }

    private void OnFullWin(long win) {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_FUL_GOLD));
        mCardPoker.ShowFulWin();
        mSprotPoker.ShowFulWin();
        mGameChips.SetFullWin(win);
    }

    /// <summary>
    /// Picks a card-type sound from 10 - cardType for values 0 to 3 and plays nothing for other
    /// values. It then tries the matching jackpot clip, which PlayJappySound ignores for types it
    /// does not list.
    /// </summary>
    private void OnOnlyWin(long win, int cardType) {
        if (10 - cardType == 0) {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_CARDTYPE_ROYALFLUSH));
        } else if (10 - cardType == 1) {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_CARDTYPE_5OFKIND));
        } else if (10 - cardType == 2) {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_CARDTYPE_STRAIGHTFLUSH));
        } else if (10 - cardType == 3) {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_CARDTYPE_4OFKIND));
        }
        PlayJappySound((UIGame6Chips.enJoppyType)(10 - cardType));
        mGameChips.SetOnlyWin(win, cardType);
    }

    private void OnShadowWin(long win) {
        mGameChips.SetShadowWin(win);
    }

    /// <summary>
    /// Any win above 100000 plays the big-win sound. Example: 100000 plays the normal win sound and
    /// 100001 plays the big one.
    /// </summary>
    private void PlayWinSound(long win) {
        bool isBigWin = win > 100000L;
        if (isBigWin) {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_GAME_WIN_BIG));
        } else {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.SevenPoker_GAME_WIN));
        }
    }

    /// <summary>
    /// Only four jackpot types have clips; any other type plays nothing.
    /// </summary>
    private void PlayJappySound(UIGame6Chips.enJoppyType type) {
        if (type == UIGame6Chips.enJoppyType.RoyalFlush) {
            PlayEffectClip(mRoyalFlushAudioClip);
        } else if (type == UIGame6Chips.enJoppyType.FiveOfKind) {
            PlayEffectClip(m5kAudioClip);
        } else if (type == UIGame6Chips.enJoppyType.StraightFlush) {
            PlayEffectClip(mStrFlushAudioClip);
        } else if (type == UIGame6Chips.enJoppyType.FourOfKind) {
            PlayEffectClip(m4kAudioClip);
        }
    }

    /// <summary>
    /// Maps the text keys to jackpot types. Each type accepts the bare key, an "m"-prefixed form
    /// and an "f"-suffixed form; five-of-kind has only the bare and "f" forms. Null, empty or
    /// unknown keys play nothing.
    /// </summary>
    internal void PlayJappySoundByKey(string key) {
        if (string.IsNullOrEmpty(key)) {
            return;
        }
        if (key.CompareTo("mROYAL") == 0 || key.CompareTo("mROYALf") == 0 || key.CompareTo("ROYAL") == 0 || key.CompareTo("ROYALf") == 0) {
            PlayJappySound(UIGame6Chips.enJoppyType.RoyalFlush);
        } else if (key.CompareTo("5K") == 0 || key.CompareTo("5Kf") == 0) {
            PlayJappySound(UIGame6Chips.enJoppyType.FiveOfKind);
        } else if (key.CompareTo("mSTR") == 0 || key.CompareTo("mSTRf") == 0 || key.CompareTo("STR") == 0 || key.CompareTo("STRf") == 0) {
            PlayJappySound(UIGame6Chips.enJoppyType.StraightFlush);
        } else if (key.CompareTo("m4K") == 0 || key.CompareTo("m4Kf") == 0 || key.CompareTo("4K") == 0 || key.CompareTo("4Kf") == 0) {
            PlayJappySound(UIGame6Chips.enJoppyType.FourOfKind);
        }
    }

    /// <summary>
    /// When the effect toggle is on, the shared background effect sound stops so the clip is heard
    /// alone. UpdateBGSound resumes it once the clip ends.
    /// </summary>
    private void PlayEffectClip(AudioClip clip) {
        if (IsPlayBGEffectSound) {
            LMMonoSingleton<SoundManager>.GetInstance().StopEffectBGSound();
        }
        mEffectAudioSource.clip = clip;
        mEffectAudioSource.Play();
    }

    /// <summary>
    /// Runs every frame from Update. With the toggle on, the background effect sound stops while a
    /// jackpot clip plays and restarts once the clip ends. With the toggle off, it is simply kept
    /// playing.
    /// </summary>
    private void UpdateBGSound() {
        if (mEffectAudioSource == null) {
            return;
        }
        if (IsPlayBGEffectSound) {
            if (mEffectAudioSource.isPlaying) {
                if (LMMonoSingleton<SoundManager>.GetInstance().HasEffectBGSoundPlayed()) {
                    LMMonoSingleton<SoundManager>.GetInstance().StopEffectBGSound();
                }
            } else if (!LMMonoSingleton<SoundManager>.GetInstance().HasEffectBGSoundPlayed()) {
                LMMonoSingleton<SoundManager>.GetInstance().PlayEffectBGSound();
            }
        } else if (!LMMonoSingleton<SoundManager>.GetInstance().HasEffectBGSoundPlayed()) {
            LMMonoSingleton<SoundManager>.GetInstance().PlayEffectBGSound();
        }
    }
    #endregion

    #region 筹码相关数据

    /// <summary>
    /// The config supplies both indices and the color. An index outside its sprite array leaves
    /// that out sprite null, so callers must handle null sprites.
    /// </summary>
    public void GetSportModeImage(int value, out Sprite manSprite, out Sprite numSprite, out Color color)
    {
        manSprite = null;
        numSprite = null;
        int numIndex, manIndex;
        UIGame6Config.GetSportModeImage(value, out numIndex, out manIndex, out color);
        if (0 <= numIndex && numIndex < mLYMNumAry.Length) {
            numSprite = mLYMNumAry[ numIndex ];
        }
        if (0 <= manIndex && manIndex < mLYMManAry.Length) {
            manSprite = mLYMManAry[ manIndex ];
        }
    }

    /// <summary>
    /// Each suit occupies a block of 16 ids and uses 13 of them. Example: card 20 is in 17–29, so
    /// cardNum is 4 and suit "H", which loads "Poker/4H". Ids outside the four blocks, such as 0,
    /// 14 or 62, return null without loading.
    /// </summary>
    public static Sprite GetCardSprite(int card)
    {
        Sprite sprite = null;
        int cardNum = 0;
        string suit = string.Empty;
        if (card >= 1 && card <= 13)
        {
            cardNum = card;
            suit = "D";
        }
        else if (card >= 17 && card <= 29)
        {
            cardNum = card - 16;
            suit = "H";
        }
        else if (card >= 33 && card <= 45)
        {
            cardNum = card - 32;
            suit = "C";
        }
        else if (card >= 49 && card <= 61)
        {
            cardNum = card - 48;
            suit = "S";
        }
        if (cardNum == 0 || suit.Length == 0)
        {
            return null;
        }
        sprite = Resources.Load("Poker/" + cardNum + suit, typeof(Sprite)) as Sprite;
        return sprite;

    }
    #endregion

    #region Update

    /// <summary>
    /// Polls three things each frame: Escape opens the exit dialog, the device tilt picks the
    /// layout, and the background effect sound is kept in step with the jackpot clip.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            OnExitClick();
        }

        if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
        {
            // Off Windows, a sideways tilt of at least 0.8 on the x axis switches to the vertical
            // layout and a tilt of at least 0.8 on the y axis switches to the horizontal one. If
            // both hold in the same frame, horizontal is applied last.
            if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f)
            {
                LMMonoSingleton<UIGame6PositionChange>.GetInstance().UIPositionChange(UIGame6PositionChange.enPositionType.VerticalScreen);
            }
            if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f)
            {
                LMMonoSingleton<UIGame6PositionChange>.GetInstance().UIPositionChange(UIGame6PositionChange.enPositionType.HorizontalScreen);
            }
        }

        UpdateBGSound();
    }
    #endregion
}
