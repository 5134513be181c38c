/*
 * Runs the table view for one seated player of a three-reel slot round, where the local user is
 * either that player or a watcher. MyStart registers the listeners and then calls EnterGameStart.
 * EnterGameStart reads the table JSON from the room-enter body, sets bet, line count and room
 * multiplier, and replays the last stored sub-message. Live messages pass through OnProcessNewMsg
 * and the sequence check in CheckNeedRevert, then go to ProgressRevCommand; requests sent from
 * here advance that same local sequence. Update fires auto and held-button spins from a shared
 * timer. The reel script reports status, wins, sounds and animations back through events.
 */
using ClientProto;
using SuperDragonProto;
using global::UnityEngine;
using System;
using System.Text;
using EGameSound = AudioKey;
using LanguageKeys = LocKey;
using EMB_BUTTON = MessageBoxResult;

namespace Game19
{
    /// <summary>
    /// 超级龙玩法根节点脚本
    /// </summary>
    internal sealed partial class UIGame19Root : MonoBehaviour
    {
        /// <summary>
        /// 水平排布方式
        /// </summary>
        [SerializeField]
        UIWhirlScp m_WhrilScp;


        /// <summary>
        /// 玩家信息脚本
        /// </summary>
        [Space(10)]
        [SerializeField]
        UIGame19PlayerInfo m_PlayerInfoScp;

        /// <summary>
        /// 游戏底部按钮脚本
        /// </summary>
        [SerializeField]
        UIGame19Button m_GameButtonScp;
        /// <summary>
        /// 游戏滚轴脚本
        /// </summary>
        [SerializeField]
        UIGame19ScrollWhirlScp m_ScrollWhirlScp;
        /// <summary>
        /// 游戏文字显示脚本
        /// </summary>
        [SerializeField]
        UIGame19Text m_GameTextScp;
        /// <summary>
        /// 游戏当中下注和转动的按钮
        /// </summary>
        [SerializeField]
        UIGame19SpinButton m_SpinButton;

        /// <summary>
        /// 游戏底部按钮脚本
        /// </summary>
        [Space(5)]
        [SerializeField]
        UIGame19Button m_GameButtonScpV;
        /// <summary>
        /// 游戏当中下注和转动的按钮
        /// </summary>
        [SerializeField]
        UIGame19SpinButton m_SpinButtonV;

        /// <summary>
        /// 游戏的主节点
        /// </summary>
        [Space(10)]
        [Header("Main Game")]
        [SerializeField]
        GameObject m_MainGameRoot;
        /// <summary>
        /// Vertical-layout twin of m_MainGameRoot. Each V-suffixed field mirrors its unsuffixed
        /// partner and gets the same calls. Every use of a V field in this class is null-checked,
        /// so these fields may be left unassigned.
        /// </summary>
        [SerializeField]
        GameObject m_MainGameRootV;
        /// <summary>
        /// 玩家没有操作权限的时候现实的内容
        /// </summary>
        [Space(10)]
        [Header("Audience not have")]
        [SerializeField]
        GameObject m_PlayerHaveMainGameBetRoot;
        /// <summary>
        /// Visible only while the local user is the seated player; SetPlayerScp switches it
        /// together with the main-game bet root.
        /// </summary>
        [SerializeField]
        GameObject m_PlayerHaveFreeGameRoot;
        /// <summary>
        /// Watcher-only root; SetPlayerScp always gives it the opposite value of the player roots.
        /// </summary>
        [SerializeField]
        GameObject m_ViewRootGo;

        /// <summary>
        /// Vertical copies of the three roots above; SetPlayerScp sets each to the same value as
        /// its horizontal partner.
        /// </summary>
        [Space(5)]
        [SerializeField]
        GameObject m_PlayerHaveMainGameBetRootV;
        [SerializeField]
        GameObject m_PlayerHaveFreeGameRootV;
        [SerializeField]
        GameObject m_ViewRootGoV;

        /// <summary>
        /// 帧动画的脚本
        /// </summary>
        [Space(10)]
        [Header("Animation")]
        [SerializeField]
        UIGame19FrameAnimation m_FrameAniScp;

        /// <summary>
        /// Vertical frame-animation script. Every animation call is repeated on it, but
        /// PlayFrameAni returns only what m_FrameAniScp reports.
        /// </summary>
        [SerializeField]
        UIGame19FrameAnimation m_FrameAniScpV;
        #region 成员变量


        /// <summary>
        /// 游戏当中线条的数量
        /// </summary>
        private int _iLineCount = 1;

        /// <summary>
        /// 当前房间的房间类型
        /// </summary>
        private float _roomType = 1f;

        /// <summary>
        /// 是否是我在玩
        /// </summary>
        private bool _bIsMyPlayNow = false;
        /// <summary>
        /// 游戏状态
        /// </summary> 
        private GameStates _curGameStatus = GameStates.enGameState_Init;
      
        /// <summary>
        /// 玩家状态   
        /// </summary>
        private PlayerStates _curPlayerStatus = PlayerStates.enPlayerState_Init;

        /// <summary>
        /// 本地接收跟移动本地时间
        /// </summary>
        private long _lLastServerTimestamp;
        /// <summary>
        /// 下注金额
        /// </summary>
        private float _iBetCount;

        /// <summary>
        /// 自动游戏次数
        /// </summary>
        private int _iAutoTimes = 0;
        /// <summary>
        /// 免费游戏次数
        /// </summary>
        private int _iFreeTimes = 0;

        /// <summary>
        /// 是否是自动游戏
        /// </summary>
        private bool _bIsAuto = false;

        /// <summary>
        /// 当前总得分
        /// </summary>
        private long _lCurTotalWin = 0;
        /// <summary>
        /// 当前游戏的序号
        /// </summary>
        internal int ism_iGameSeqIDModel { get; private set; }

        /// <summary>
        /// 游戏的序号
        /// </summary>
        internal string gameTypeId { get; private set; }

        /// <summary>
        /// 下注金额阵列
        /// 后台保持的金额单位
        /// </summary>
        private int[] _iBetAray;
        /// <summary>
        /// 自动游戏的时候的间隔时间
        /// </summary>
        [Header("Auto time")]
        private float _fAutoNextTime = 0.0f;
        /// <summary>
        /// 是否因为赔付暂停
        /// </summary>
        private bool _bIsAutoPasume = false;

        /// <summary>
        /// 是否免费游戏要中又触发
        /// </summary>
        [Header("free game")]
        private bool _bIsFreeGameAdd = false;
        /// <summary>
        /// 触发免费游戏奖励总共赢取
        /// </summary>
        private long _lFreeGameTotalWin = 0;

        /// <summary>
        /// 免费游戏允许的次数
        /// </summary>
        private int _iFreeGameAllowTimes;

        /// <summary>
        /// 本地重发游戏或重试的开始时间
        /// </summary>
        private float _fLocalResendOrRecetStartTime = -1;
        /// <summary>
        /// 是否存在游戏的循坏中
        /// </summary>
        internal bool isGameIng { get; set; }
        #endregion

        #region 脚本调用

        /// <summary>
        /// 免费游戏触发的那个协程对象
        /// </summary>
        private Coroutine _freeGameTriggerCor;

        /// <summary>
        /// 免费游戏快速的把钱加到玩家身上的协程对象
        /// </summary>
        private Coroutine _freeGameWinCor;

        /// <summary>
        /// 免费游戏当中展示的连线VFX的那个协程
        /// </summary>
        private Coroutine _freeGameShowLianhuaCor;
        #endregion

        #region 其他的内容

        /// <summary>
        /// 实例
        /// </summary>
        private static UIGame19Root _instance = null;


        /// <summary>
        /// 规则Root
        /// </summary>
        [Header("Rule")]
        private GameObject m_RuleRoot = null;
        /// <summary>
        /// 赔付率的缓存
        /// </summary>
        private GameOddsUnit[] _oddsCache;
        /// <summary>
        /// 退出框的游戏对士
        /// </summary>
        private GameObject _gTuichuBox;

        /// <summary>
        /// 记录是因为发赔付之后的踢人
        /// </summary>
        private bool _bKnickFromServerForGetoutAfterScroll = false;

        /// <summary>
        /// 踢人的的原因
        /// </summary>
        private string _sKnickReason;

        #endregion

        float tempScrollVal = 0;
        int tempIndex = 0;
        int tempWinType = 1;
        int colIndex = 0;
        int lineNume = 1;

        #region 属性

        /// <summary>
        /// 实例
        /// </summary>
        internal static UIGame19Root Instance
        {
            // Set in Awake and cleared in OnDestroy, so callers see null before this component
            // wakes and after it is destroyed.
            get { return _instance; }
        }

        /// <summary>
        /// 本地接收的服务器时间
        /// </summary>
        internal long LastServerTimestamp
        {
            // Holds the server timestamp from the table info on entry and from each live game
            // start. Replayed game starts leave it as it was.
            get { return _lLastServerTimestamp; }
        }

        /// <summary>
        /// 当前玩家状态
        /// </summary>
        internal PlayerStates CurPlayerStatus
        {
            get { return _curPlayerStatus; }
        }

        /// <summary>
        /// 得到当前的运行状态
        /// </summary>
        internal GameStates CurGameStatus
        {
            get { return _curGameStatus; }
        }

        /// <summary>
        /// 得到当前的线条数量
        /// </summary>
        internal int LinesCount
        {
            // Every assignment in this class sets the count to 1, so each total below equals the
            // display bet times 1.
            get { return _iLineCount; }
        }

        /// <summary>
        /// 当前房间的房间类型
        /// </summary>
        internal double roomType
        {
            // The stored float is widened to double. EnterGameStart replaces a zero room type with
            // 1, so the win displays that divide by this value never get zero from that path.
            get { return _roomType; }
        }

        /// <summary>
        /// 得到当前主游戏部分下注的金额
        /// </summary>
        internal float LocalNowBet
        {
            // A display value: the server's bet divided by ten. A server bet of 50 reads 5.0 here.
            // Outgoing requests multiply it back by ten.
            get { return _iBetCount; }
        }

        /// <summary>
        /// 是否当前是自己处于游戏当中
        /// </summary>
        internal bool IsMyPlayNow
        {
            get { return _bIsMyPlayNow; }
        }

        #endregion

        #region 服务器交互部分

        /// <summary>
        /// 当切换纵横版的时候设置
        /// </summary>
        /// <param name="type"></param>
        void OnChooseWhirlStatus(UIWhirlScp.Type type)
        {
            // Only the button set for the chosen orientation is refreshed. It receives the
            // negation of utilScript.IsOver().
            if (type == UIWhirlScp.Type.Horizontal)
            {
                if (m_GameButtonScp != null)
                {
                    m_GameButtonScp.RefreshWhirlButton(!utilScript.IsOver());
                }
            }
            else if (type == UIWhirlScp.Type.Vertical)
            {
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.RefreshWhirlButton(!utilScript.IsOver());
                }
            }
        }


        /// <summary>
        /// 进入游戏的时候，从房间数据里面加载得到状态信息。
        /// </summary>
        void EnterGameStart()
        {
            // Reads the cached room-enter body. With none, nothing is initialised and the earlier
            // state stays as it was.
            SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (body == null)
            {
                return;
            }
            // Stops the free-game coroutines and clears win effects before any field below is
            // overwritten, so no old animation runs against new data.
            ClearAllViewBeforeDataChange();
            FixRoomInfo room = body.roomInfo;
            if (room == null)
            {
                Debug.LogError("RoomInfo is null !!");
            }
            var data = room.fixRoomPrivate;
            if (data == null)
            {
                Debug.LogError("fixRoomPrivate is null!!");
            }
            // fixRoomPrivate holds the table state as JSON; JsonUtility fills the TableInfo fields
            // by name.
            var curTableInfoData = JsonUtility.FromJson<TableInfo>(data);
            _bIsMyPlayNow = true;
            // Seeds the local sequence that CheckNeedRevert compares each incoming sequenced
            // message against.
            ism_iGameSeqIDModel = curTableInfoData.logicSeq;
            // A zero room type becomes 1, so the bet cost and the win displays that multiply or
            // divide by it stay usable.
            _roomType = curTableInfoData.roomType == 0.0f ? 1.0f : curTableInfoData.roomType;
            _iLineCount = 1;
            // The server bet is ten times the display value: a betCnt of 50 gives 5.0.
            _iBetCount = curTableInfoData.betCnt / 10f;
            // Clears the running flag, the auto pause, the free-game total and the pending start
            // deadline. This keeps Update from carrying an old auto spin or resend block into the
            // new table.
            isGameIng = false;
            _bIsAutoPasume = false;
            _lFreeGameTotalWin = 0;
            _fLocalResendOrRecetStartTime = -1;
            _iBetAray = curTableInfoData.betArry;
            _lLastServerTimestamp = curTableInfoData.curTimestamp;
            // The first member counts as the seated player, and their icon, coins and name fill
            // the player panel. When that id differs from the logged-in account, the local user
            // only watches.
            if (body.memberlist.Length > 0)
            {
                m_PlayerInfoScp.PlayerInit(body.memberlist[0].icon, body.memberlist[0].jetton, body.memberlist[0].name);
                if (body.memberlist[0].id.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
                {
                    _bIsMyPlayNow = false;
                }
            }
            // Applied after the member check so the player and watcher roots match the final value
            // of _bIsMyPlayNow.
            SetPlayerScp(_bIsMyPlayNow);
            m_GameTextScp.SetOrder(curTableInfoData.gameUniqueId.ToString());
            m_GameTextScp.SetRoomId(room.roomid);
            // The total bet shown is display bet times lines, e.g. 5.0 × 1 = 5. Room type is not
            // applied here, unlike the coin cost in RequestGameStart.
            var temp = Convert.ToInt64(_iBetCount * _iLineCount);
            m_GameTextScp.SetTotalBet(temp);
            m_GameTextScp.SetChangeCoin(0);
            // The cached odds are read later by OnGameStart's win tips and by the rule page.
            _oddsCache = curTableInfoData.gameOddsList;
            m_GameTextScp.RuleShow(curTableInfoData.gameOddsList);
            // Both button sets get the same chip list and held-reel list from the table info, so
            // the two layouts start alike.
            m_GameButtonScp.LockGameButton(true);
            m_GameButtonScp.ChgAuto(false, 0, false);
            m_GameButtonScp.SetChipNowShow();
            m_GameButtonScp.InitChipButton(curTableInfoData.betArry);
            m_GameButtonScp.InitFrozen(curTableInfoData.haveHoldReelList);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.LockGameButton(true);
                m_GameButtonScpV.ChgAuto(false, 0, false);
                m_GameButtonScpV.SetChipNowShow();
                m_GameButtonScpV.InitChipButton(curTableInfoData.betArry);
                m_GameButtonScpV.InitFrozen(curTableInfoData.haveHoldReelList);
            }
            // The auto count starts at zero, which also clears _bIsAuto.
            ChgAutoCount(0);
            m_GameTextScp.setLineCount(1);
            m_GameTextScp.SetPlayerBet(_iBetCount, _iLineCount);

            // Player state is applied before the last sub-message is replayed. That way
            // SetGameState has already reset roots and buttons when a replayed game start drives
            // the reels.
            SetPlayerState((PlayerStates)curTableInfoData.playerState, curTableInfoData.sceneInfo);
            ProgressSubData(curTableInfoData.lastSubMessage);

            GameObject gTips = MLPanelMgr.Show(MLPanelMgr.Tips, false);
            if (gTips != null)
            {
                UITipsPage tipsComponen = gTips.GetComponent<UITipsPage>();
                if (tipsComponen != null)
                {
                    // The localized format receives 1 and roomType as its two arguments.
                    string innerTxt = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_OPEN_ROOM_TIPS), 1, roomType);
                    tipsComponen.ShowTips(innerTxt, 2.0f);
                }
            }
        }


        /// <summary>
        /// 设置玩家所在位置
        /// </summary>
        /// <param name="isMyPlayNow"></param>
        internal void SetPlayerScp(bool isMyPlayNow)
        {
           // The field is set first and each toggle below reads it. The button branch reads the
           // parameter, which has the same value.
           _bIsMyPlayNow = isMyPlayNow;
            if (m_PlayerInfoScp != null)
            {
                m_PlayerInfoScp.ChangeBetStatus(_bIsMyPlayNow);
            }
            // The player-only roots follow the flag. The two view roots further down take the
            // opposite value, so from this call the player and watcher groups are never shown
            // together in one layout.
            if (m_PlayerHaveMainGameBetRoot != null)
            {
                m_PlayerHaveMainGameBetRoot.SetActive(_bIsMyPlayNow);
            }

            if (m_PlayerHaveMainGameBetRootV != null)
            {
                m_PlayerHaveMainGameBetRootV.SetActive(_bIsMyPlayNow);
            }
            if (m_PlayerHaveFreeGameRoot != null)
            {
                m_PlayerHaveFreeGameRoot.SetActive(_bIsMyPlayNow);
            }
            if (m_PlayerHaveFreeGameRootV != null)
            {
                m_PlayerHaveFreeGameRootV.SetActive(_bIsMyPlayNow);
            }
            if (m_ViewRootGo != null)
            {
                m_ViewRootGo.SetActive(!_bIsMyPlayNow);
            }

            if (m_ViewRootGoV != null)
            {
                m_ViewRootGoV.SetActive(!_bIsMyPlayNow);
            }
            // The vertical normal buttons are switched inside this block only when the horizontal
            // set exists. The luck button below is updated on the vertical set on its own.
            if (m_GameButtonScp != null)
            {
                if (isMyPlayNow)
                {
                    m_GameButtonScp.ShowMyNormalButton();
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.ShowMyNormalButton();
                    }
                    
                }
                else
                {
                    m_GameButtonScp.ShowAudienceNormalButton();
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.ShowAudienceNormalButton();
                    }
                }
                m_GameButtonScp.ChgLuckButton(isMyPlayNow);
            }
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.ChgLuckButton(isMyPlayNow);
            }
        }

        #endregion

        #region 游戏状态管理

        /// <summary>
        /// 设置玩家的状态
        /// </summary>
        /// <param name="state"></param>
        void SetPlayerState(PlayerStates state, string sceneInfo)
        {
            // Without a player info script, the state is not even stored.
            if (!m_PlayerInfoScp)
            {
                return;
            }
            _curPlayerStatus = state;
            switch (state)
            {
                // The enum's default value is handled like Init: the panel is cleared and the
                // common game view is restored.
                case default(PlayerStates):
                case PlayerStates.enPlayerState_Init:
                    m_PlayerInfoScp.ClearViewAsNoPlayer();
                    SetGameState(GameStates.enGameState_In_CommonGame);
                    break;
                case PlayerStates.enPlayerState_Sit:
                    m_PlayerInfoScp.ChgInTableStatus(false);
                    SetGameState(GameStates.enGameState_In_CommonGame);
                    break;
                // The playing-show state also restores the auto count recorded in sceneInfo,
                // through CommonGameShowScene.
                case PlayerStates.enPlayerState_Playing_CommonGame_Show:
                    m_PlayerInfoScp.ChgInTableStatus(false);
                    SetGameState(GameStates.enGameState_In_CommonGame);
                    CommonGameShowScene(sceneInfo);
                    break;
                // OffLine only clears the panel. It leaves the game state and the visible roots as
                // they were.
                case PlayerStates.enPlayerState_OffLine:
                    m_PlayerInfoScp.ClearViewAsNoPlayer();
                    break;
            }
        }

        /// <summary>
        /// 设置当前游戏所在的状态
        /// </summary>
        /// <param name="state"></param>
        void SetGameState(GameStates state)
        {
            // Both layouts and their parent objects are hidden first. Only Init and In_CommonGame
            // turn them back on, so any other state leaves the main game hidden.
            if (m_MainGameRoot != null)
            {
                m_MainGameRoot.SetActive(false);
                m_MainGameRoot.transform.parent.gameObject.SetActive(false);
            }
            if (m_MainGameRootV != null)
            {
                m_MainGameRootV.SetActive(false);
                m_MainGameRootV.transform.parent.gameObject.SetActive(false);
            }
            _curGameStatus = state;
            switch (state)
            {
                case GameStates.enGameState_Init:
                case GameStates.enGameState_In_CommonGame:
                    m_MainGameRoot.SetActive(true);
                    m_MainGameRoot.transform.parent.gameObject.SetActive(true);
                    if (m_MainGameRootV != null)
                    {
                        m_MainGameRootV.SetActive(true);
                        m_MainGameRootV.transform.parent.gameObject.SetActive(true);
                    }
                     
                    // Entering the common game resets the bottom buttons and the spin buttons on
                    // both layouts.
                    m_GameButtonScp.ResetGameButton(true);
                    if (m_GameButtonScpV != null)
                    {
                        m_GameButtonScpV.ResetGameButton(true);
                    }
                    m_SpinButton.ResetSpinButton();
                    if (m_SpinButtonV != null)
                    {
                        m_SpinButtonV.ResetSpinButton();
                    }
                    break;
                default:
                    break;
            }
        }

       
        #endregion

        private void Awake()
        {
            // Registers the singleton. MyStart is a separate call that must follow this to wire
            // events and load the table.
            _instance = this;
        }

        /// <summary>
        /// 游戏 Start 
        /// </summary>
        internal void MyStart()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayMusic(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(EGameSound.SUPERDRAGON_BGINGAME), true);
            // Clears any deferred kick left over from an earlier run of this component.
            _bKnickFromServerForGetoutAfterScroll = false;
            m_GameButtonScp.MyStart();
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.MyStart();
            }
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.MyStart();
            }
            if (m_SpinButton != null)
            {
                m_SpinButton.Init(this);
            }
            if (m_SpinButtonV != null)
            {
                m_SpinButtonV.Init(this);
            }
            // The reel script reports status changes, win totals, animations, sounds and big-win
            // effects through these events. OnDestroy removes each one.
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.onScrollStatusChangeEvent += OnScrollStatusChange;
                m_ScrollWhirlScp.onScrollWinEvent += OnScoreAccountOver;
                m_ScrollWhirlScp.onPlayScrollAniEvent += PlayFrameAni;
                m_ScrollWhirlScp.onPlaySound += OnPlaySoundEvent;
                m_ScrollWhirlScp.onStopSound += OnStopSoundEvent;
                m_ScrollWhirlScp.onStopFrameAniEvent += StopFrameAni;
                m_ScrollWhirlScp.onBigWinAniPlay += OnBigWinAniPlay;
                m_ScrollWhirlScp.onBigWinAniStop += OnBigWinAniStop;
            }

            // Must be set before EnterGameStart: ProgressSubData drops a replayed message whose
            // gameid differs from this value, and every outgoing game message carries it.
            gameTypeId = "19";    //游戏id
            LMMonoSingleton<LobbyManager>.GetInstance().GetBroadcastMsgs().Clear();
            // Live game messages arrive through GAME_MESSAGE. ROOM_ENTER calls
            // ProcessEnterRoomRev, which may run EnterGameStart again.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EventKey.GAME_MESSAGE, OnProcessNewMsg);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EventKey.ROOM_ENTER, ProcessEnterRoomRev);
            // Closing an earlier rule page drops its reference, so the next open builds a fresh
            // page with the odds loaded below.
            ControlRulePageViewClose();
            EnterGameStart();  //进入游戏逻辑
            m_GameTextScp.setBigWinTips(string.Empty);
            if (m_WhrilScp != null)
            {
                m_WhrilScp.AddHandFunction(OnChooseWhirlStatus);
            }
        }
        /// <summary>
        /// 响应滚轴状态的变化
        /// </summary>
        /// <param name="type"></param>
        void OnScrollStatusChange(UIGame19ScrollWhirlScp.WhirlStatus type)
        {
            // None means the reels are idle, so isGameIng clears and the spin buttons return to
            // default. Scrolling and Settlement both mark a round in progress, each with its own
            // stop label. Any other status changes nothing here.
            if (type == UIGame19ScrollWhirlScp.WhirlStatus.None)
            {
                isGameIng = false;
                if (m_SpinButton != null)
                {
                    m_SpinButton.SetLongStartSpinButton(UIGame19SpinButton.SpinButtonStatus.Defalut);
                }
                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetLongStartSpinButton(UIGame19SpinButton.SpinButtonStatus.Defalut);
                }
            }
            else if (type == UIGame19ScrollWhirlScp.WhirlStatus.Scrolling)
            {
                isGameIng = true;
                if (m_SpinButton != null)
                {
                    m_SpinButton.SetLongStartSpinButton(UIGame19SpinButton.SpinButtonStatus.StopScroll);
                }
                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetLongStartSpinButton(UIGame19SpinButton.SpinButtonStatus.StopScroll);
                }
            }
            else if (type == UIGame19ScrollWhirlScp.WhirlStatus.Settlement)
            {
                isGameIng = true;
                if (m_SpinButton != null)
                {
                    m_SpinButton.SetLongStartSpinButton(UIGame19SpinButton.SpinButtonStatus.StopSettlement);
                }
                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.SetLongStartSpinButton(UIGame19SpinButton.SpinButtonStatus.StopSettlement);
                }
            }
        }

        /// <summary>
        /// 初始化响应通知
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="param"></param>
        void ProcessEnterRoomRev(int eventId, object param)
        {
            SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (body == null)
            {
                return;
            }
            // On reconnect, a non-zero table sequence equal to the local one means no message was
            // missed, so the current view is kept. Every other case rebuilds it through
            // EnterGameStart.
            if (body.isReconnect)
            {
                FixRoomInfo room = body.roomInfo;
                var curTableInfoData = JsonUtility.FromJson<TableInfo>(room.fixRoomPrivate);
                if (curTableInfoData.logicSeq != 0 && curTableInfoData.logicSeq == ism_iGameSeqIDModel)
                {
                    return;
                }
            }
            EnterGameStart();
        }

        /// <summary>
        /// 下注倍数发生变化
        /// </summary>
        /// <param name="dtUnit"></param>
        void OnBetChange(SC_SUBS_BROAD_CHANGE_BET dtUnit)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(EGameSound.SUPERDRAGON_BETCHANGE));
            // The server bet is scaled down by ten, e.g. 100 becomes 10.0, and the total bet and
            // chip display follow it.
            _iBetCount = dtUnit.bet / 10f;
            m_GameTextScp.SetPlayerBet(_iBetCount, _iLineCount);
            m_GameTextScp.SetTotalBet(Convert.ToInt64(_iBetCount * _iLineCount));
            m_GameButtonScp.SetChipNowShow();
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetChipNowShow();
            }
        }

        /// <summary>
        /// 展示玩家的操作
        /// </summary>
        /// <param name="data"></param>
        void CommonGameShowScene(string data)
        {
            // sceneInfo is JSON with the remaining auto count. AutoResume(false) clears any pause
            // and schedules the next spin after the normal interval.
            var info = JsonUtility.FromJson<CommonGame_Show_Scene>(data);
            ChgAutoCount(info.remaindAutoTimes);
            AutoResume(false);
            m_GameButtonScp.ChgAuto(_bIsAuto, info.remaindAutoTimes, false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.ChgAuto(_bIsAuto, info.remaindAutoTimes, false);
            }
        }

        /// <summary>
        /// 游戏开始以下按键都不能操作了
        /// </summary>
        internal void LockAllButton()
        {
            // Passing false is the lock call that FrozenAuto also makes.
            m_GameButtonScp.LockGameButton(false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.LockGameButton(false);
            }
        }

        /// <summary>
        /// 当滚动结束的时候展示      
        /// </summary>
        /// <param name="winTotalScore"></param>
        /// <param name="winLineType"></param>
        internal void OnScoreAccountOver(long winTotalScore, long winLineType)
        {
            // Sends a hold request for each of the three reels with needGo true, which skips
            // ReqHoldReel's isGameIng check. A request still needs the local user to be the
            // player.
            m_GameTextScp.CloseRoll();
            ReqHoldReel(0, true);
            ReqHoldReel(1, true);
            ReqHoldReel(2, true);
            long cur = winTotalScore;
            long type = winLineType;
            if (m_GameButtonScp != null)
            {
                m_GameButtonScp.InitFrozen(null);
            }
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.InitFrozen(null);
            }
            if (winTotalScore > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(EGameSound.SUPERDRAGON_WINCHANGE));
            }
            // The win is shown in display units: 200 with room type 2 gives 100 after
            // utilScript.Round.
            m_GameTextScp.WinScoreOpen(utilScript.Round(cur / roomType), 0f, false);
            // isGameIng clears before ControlAutoGo, so Update can fire the next auto or held spin
            // after utilScript.AutoSpinInterval.
            isGameIng = false;
            if (_curGameStatus == GameStates.enGameState_In_CommonGame)
            {
                ControlAutoGo(false);
                m_GameButtonScp.ChgAuto(_bIsAuto, _iAutoTimes, false);
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.ChgAuto(_bIsAuto, _iAutoTimes, false);
                }
                if (m_PlayerInfoScp != null && cur > 0)
                {
                    m_PlayerInfoScp.ChangeCoin(true);
                }
                // A kick deferred by ProcessReceiveLeaveGame runs only here, after a result has
                // been settled; outside the common game it runs in the else branch.
                if (_bKnickFromServerForGetoutAfterScroll)
                {
                    KnickFromServerForGetoutAfterScroll();
                }
            }
            else if (_bKnickFromServerForGetoutAfterScroll)
            {
                KnickFromServerForGetoutAfterScroll();
            }
        }

        /// <summary>
        /// 从服务器得到的关闭回来
        /// </summary>
        void KnickFromServerForGetoutAfterScroll()
        {
            // Acts only while the main state is CStateGame, so a second call after leaving does
            // nothing.
            if (MainRoot.GetCurGameState() == "CStateGame")
            {
                MainRoot.ChangeCtrl("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().ShowLeaveRoomReason(GameManager.GetLocalizeMessage(_sKnickReason));
            }
        }

        /// <summary>
        /// 处理离开游戏的消息
        /// </summary>
        private void ProcessReceiveLeaveGame(SC_SUBS_LEAVE body)
        {
            // A leave for anyone other than the local account empties the seat and makes the local
            // user the player.
            if (body.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
            {
                SetPlayerState(PlayerStates.enPlayerState_Init, string.Empty);
                m_GameTextScp.SetChangeCoin(0);
                m_GameTextScp.SetTotalBet(0);
                SetPlayerScp(true);
                return;
            }
            // For the local leave, the confirmation box and the loading panel opened by
            // OnBackButtonClick and BackTolobby are closed.
            MLPanelMgr.Close(MLPanelMgr.MessageBox);
            _gTuichuBox = null;
            MLPanelMgr.Close(MLPanelMgr.Loading);
            if (body.result)
            {
                // Coins are updated only when jetton is above -999999999.
                if (body.jetton > -999999999L)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().SetTwoCoin(body.jetton);
                }
                _sKnickReason = body.reason;
                // A watcher leaves at once. A player whose reels are moving in the common game
                // waits for the result. Otherwise bMustOut forces an immediate exit, and anything
                // else is deferred until OnScoreAccountOver next runs.
                if (!IsMyPlayNow)
                {
                    KnickFromServerForGetoutAfterScroll();
                }
                else if (m_ScrollWhirlScp.GetMinWhirlStatus() != UIGame19ScrollWhirlScp.WhirlStatus.None && CurGameStatus == GameStates.enGameState_In_CommonGame)
                {
                    _bKnickFromServerForGetoutAfterScroll = true;
                }
                else if (body.bMustOut)
                {
                    KnickFromServerForGetoutAfterScroll();
                }
                else
                {
                    _bKnickFromServerForGetoutAfterScroll = true;
                }
            }
            else
            {
                // A failed leave only shows the reason as a tip.
                GameManager.ShowMessage(body.reason, GameManager.MessageType.enType_Tip, string.Empty);
            }
        }

        #region 供按钮调用的内容

       /// <summary>
       /// 设定自动转动的次数
       /// </summary>
       /// <param name="times"></param>
        internal void ProcessAuto(int times)
        {
            // Watchers cannot change auto. The request is sent and the local sequence advanced;
            // the count itself changes only when OnSetAutoTimes gets the answer.
            if (!_bIsMyPlayNow)
            {
                return;
            }
            var param = new CS_SUBS_SET_AUTO_TIMES() { autoTimes = times };
            string strJson = JsonUtility.ToJson(param);
            int subcmd = (int)SuperDragonSubCmd.SUBS_SET_AUTO_TIMES;
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, gameTypeId, subcmd, strJson);
            UpdateGameIndex();
        }

        /// <summary>
        /// 改变自动游戏次数
        /// </summary>
        /// <param name="cT"></param>
        void ChgAutoCount(int cT)
        {
            // Zero or a negative count turns auto off. A count of 5 sets _bIsAuto and stores 5.
            // Nothing here decrements it; each OnGameStart copies the server's autoTimes instead.
            if (cT <= 0)
            {
                _bIsAuto = false;
                _iAutoTimes = 0;
            }
            else
            {
                _bIsAuto = true;
                _iAutoTimes = cT;
                Debug.Log(DragonUtility.StringCacheA(4, "change auto bool to true" + _iAutoTimes));
            }
        }

        /// <summary>
        /// 控制自动可以继续
        /// </summary>
        /// <param name="nextImingW"></param>
        void AutoResume(bool nextImingW)
        {
            // The pause is cleared before scheduling, otherwise ControlAutoGo would cancel the
            // timer.
            _bIsAutoPasume = false;
            ControlAutoGo(nextImingW);
        }

        /// <summary>
        /// 控制自动中断
        /// </summary>
        void ControlAutoInterrupt()
        {
            // Marks auto as paused and cancels the scheduled spin. Only AutoResume and
            // EnterGameStart clear the pause.
            _bIsAutoPasume = true;
            _fAutoNextTime = -1;
        }
        #endregion

        #region Tips展示提示内容

        /// <summary>
        /// 展示提示的内容
        /// </summary>
        /// <param name="strTips"></param>
        internal void ShowOutGroupTips(string strTips)
        {
            GameObject objTip = MLPanelMgr.Show(MLPanelMgr.Tips, false);
            if (objTip != null)
            {
                UITipsPage tipsComponen = objTip.GetComponent<UITipsPage>();
                if (tipsComponen != null)
                {
                    // Shows the text for one second in the shared tips panel.
                    tipsComponen.ShowTips(strTips, 1f);
                }
            }
        }

        #endregion

        #region button

        /// <summary>
        /// 如果不是播放状态则就变量一下看，如果正在播动则快进
        /// </summary>
        internal void JumpScrollWhirl()
        {
            // Acts on the reel script's minimum status. Scrolling stops all three reels by speed,
            // and ScrollEnd skips the win display. Settlement first clears frame animations on
            // both layouts, then skips.
            if (m_ScrollWhirlScp.GetMinWhirlStatus() == UIGame19ScrollWhirlScp.WhirlStatus.Scrolling)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.StopScrollAutoBySpeed(new int[] { 0, 1, 2 });
                }
            }
            else if (m_ScrollWhirlScp.GetMinWhirlStatus() == UIGame19ScrollWhirlScp.WhirlStatus.ScrollEnd)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.SkipWin();
                }
            }
            else if (m_ScrollWhirlScp.GetMinWhirlStatus() == UIGame19ScrollWhirlScp.WhirlStatus.Settlement)
            {
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.NewClear();
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.NewClear();
                }
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.SkipWin();
                }
            }
        }

        /// <summary>
        /// 当按下按钮的时候
        /// </summary>
        /// <param name="buttonType"></param>
        internal void OnClickButton(UIGame19SpinButton.ClickType buttonType)
        {
            // Clicks are ignored outside the common game. Both spin buttons receive the click so
            // the two layouts stay in step.
            if (_curGameStatus == GameStates.enGameState_In_CommonGame)
            {
                if (m_SpinButton != null)
                {
                    m_SpinButton.ReceiveButtonControl(buttonType);
                }
                if (m_SpinButtonV != null)
                {
                    m_SpinButtonV.ReceiveButtonControl(buttonType);
                }
                // A long press starts a spin at once. While the spin button stays in LongStatus,
                // ControlAutoGo and Update keep scheduling further spins.
                if (buttonType == UIGame19SpinButton.ClickType.LongStatus)
                {
                    RequestGameStart();
                }
            }
        }


        /// <summary>
        /// 挡板打开
        /// </summary>
        internal void BaffleOpen()
        {
            if (m_FrameAniScp != null)
            {
                // Plays the baffle-open animation on both layouts.
                m_FrameAniScp.newBaffleOpen();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.newBaffleOpen();
            }
        }

        /// <summary>
        /// 帧动画Fire
        /// </summary>
        internal void NewFire()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.newFireorUL();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.newFireorUL();
            }

        }
        #endregion
        void Update()
        {
            // The timer fires only when it is scheduled (-1 means off), its time has passed, no
            // round is running and no start request is waiting for its answer. Spins start only in
            // Init or In_CommonGame, and only when auto is on or the spin button is held.
            if (_fAutoNextTime != -1 && _fAutoNextTime < Time.realtimeSinceStartup && !isGameIng && _fLocalResendOrRecetStartTime == -1)
            {
                if (_curGameStatus == GameStates.enGameState_In_CommonGame || _curGameStatus == GameStates.enGameState_Init)
                {
                    if (_bIsAuto)
                    {
                        // The timer is cleared before the request, so a refused RequestGameStart
                        // does not retry every frame. ChgAutoCount re-applies the same count.
                        _fAutoNextTime = -1;
                        ChgAutoCount(_iAutoTimes);
                        RequestGameStart();
                    }
                    else if (m_SpinButton != null && m_SpinButton.GetCurrentClickType() == UIGame19SpinButton.ClickType.LongStatus)
                    {
                        _fAutoNextTime = -1;
                        RequestGameStart();
                    }
                }
            }
            // Once RequestGameStart's deadline passes, the auto timer is cancelled. The deadline
            // stays set, so the block above stays off until OnGameStart clears it.
            if (_fLocalResendOrRecetStartTime != -1 && _fLocalResendOrRecetStartTime < Time.realtimeSinceStartup)
            {
                if (_curGameStatus == GameStates.enGameState_In_CommonGame || _curGameStatus == GameStates.enGameState_Init)
                {
                    _fAutoNextTime = -1;
                }
            }
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape opens or closes the leave confirmation.
                OnBackButtonClick();
            }
        }

        void OnDestroy()
        {
            // Undoes every subscription made in MyStart.
            if (m_WhrilScp != null)
            {
                m_WhrilScp.RemoveHandFunction(OnChooseWhirlStatus);
            }
            // Listeners are removed only if GetInstanceWithoutCreate returns an existing notifier.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(EventKey.GAME_MESSAGE, OnProcessNewMsg);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(EventKey.ROOM_ENTER, ProcessEnterRoomRev);
            }
            _gTuichuBox = null;
            _instance = null;
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.onScrollStatusChangeEvent -= OnScrollStatusChange;
                m_ScrollWhirlScp.onScrollWinEvent -= OnScoreAccountOver;
                m_ScrollWhirlScp.onPlayScrollAniEvent -= PlayFrameAni;
                m_ScrollWhirlScp.onPlaySound -= OnPlaySoundEvent;
                m_ScrollWhirlScp.onStopSound -= OnStopSoundEvent;
                m_ScrollWhirlScp.onStopFrameAniEvent -= StopFrameAni;
                m_ScrollWhirlScp.onBigWinAniPlay -= OnBigWinAniPlay;
                m_ScrollWhirlScp.onBigWinAniStop -= OnBigWinAniStop;
            }
            _sKnickReason = null;
        }

        /// <summary>
        /// 处理接收的消息
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="param"></param>
        void OnProcessNewMsg(int eventId, object param)
        {
            // Only SuperDragonMsg payloads are handled; other messages on the shared event are
            // ignored.
            if (param.GetType() != typeof(SuperDragonMsg))
            {
                return;
            }
            SuperDragonMsg cmd = (SuperDragonMsg)param;
            // A message that is out of step starts a scene revert inside CheckNeedRevert and is
            // dropped.
            if (IsNeedRevert(cmd))
            {
                return;
            }
            // Live messages pass isRevert false, so a game start also updates the stored server
            // timestamp.
            ProgressRevCommand(cmd, false);
        }

        /// <summary>
        /// 进入当前的界面
        /// </summary>
        void OnEnable()
        {
        }

        /// <summary>
        /// 停止自动
        /// </summary>
        internal void FrozenAuto()
        {
            // When auto is running and not already paused, it is paused and shown as off with the
            // remaining count kept. Otherwise both button sets get the lock call.
            if (!_bIsAutoPasume && _iAutoTimes != 0)
            {
                ControlAutoInterrupt();
                m_GameButtonScp.ChgAuto(false, _iAutoTimes, false);
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.ChgAuto(false, _iAutoTimes, false);
                }
            }
            else
            {
                m_GameButtonScp.LockGameButton(false);
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.LockGameButton(false);
                }
            }
        }

        /// <summary>
        /// 玩家更改了下注的倍数
        /// </summary>
        /// <param name="betIndex"></param>
        internal void PlayerChgBet(int betIndex)
        {
            // betIndex must lie within _iBetAray. The array holds server units, which are sent
            // unchanged. The local bet changes only when the broadcast comes back in OnBetChange.
            if (!_bIsMyPlayNow)
            {
                return;
            }
            if (_iBetAray == null)
            {
                return;
            }
            var param = new CS_SUBS_BROAD_CHANGE_BET() { bet = _iBetAray[betIndex] };
            string strJson = JsonUtility.ToJson(param);
            int subcmd = (int)SuperDragonSubCmd.SUBS_BROAD_CHANGE_BET;
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, gameTypeId, subcmd, strJson);
            UpdateGameIndex();
        }


        /// <summary>
        /// 这里也是都是处理用户信息消息的这里是带索引的
        /// </summary>
        /// <param name="totalData"></param>
        void ProgressSubData(string totalData)
        {
            // Called from EnterGameStart with the table's last stored sub-message; an empty string
            // means there is nothing to replay.
            if (string.IsNullOrEmpty(totalData))
            {
                return;
            }
            SC_CMD_GAME_MESSAGE cmd = JsonUtility.FromJson<SC_CMD_GAME_MESSAGE>(totalData);
            // A message for another game id is ignored.
            if (cmd.gameid.CompareTo(gameTypeId) != 0)
            {
                return;
            }
            try
            {
                SuperDragonMsg body;
                body = new SuperDragonMsg();
                body.subcmd = cmd.subcmd;
                bool success = true;
                switch ((SuperDragonSubCmd)cmd.subcmd)
                {
                    // A replayed game start drops its win line info, so OnGameStart skips the win
                    // tips and passes null to the reels. The player panel is also charged the
                    // current bet times room type and given the message's win and coin values.
                    case SuperDragonSubCmd.SUBS_GAME_START:         //开始游戏
                        body.gameStart = JsonUtility.FromJson<SC_SUBS_GAME_START>(cmd.body.privatedata);
                        body.gameStart.winPayLineInfo = null;
                        m_PlayerInfoScp.DealBet(Convert.ToInt64(_iBetCount * _iLineCount * roomType));
                        m_PlayerInfoScp.ScoreStartChage(body.gameStart.iTotalWinScore);
                        m_PlayerInfoScp.NewCoinView(body.gameStart.curJetton);
                        break;
                    case SuperDragonSubCmd.SUBS_LEAVE:              //离开
                        body.leave = JsonUtility.FromJson<SC_SUBS_LEAVE>(cmd.body.privatedata);
                        break;
                    case SuperDragonSubCmd.SUBS_BROAD_CHANGE_BET:       //改变下注的倍数放大过十倍的
                        body.changeBet = JsonUtility.FromJson<SC_SUBS_BROAD_CHANGE_BET>(cmd.body.privatedata);
                        break;
                    case SuperDragonSubCmd.SUBS_SET_AUTO_TIMES:              //设置自动游戏的次数
                        body.setAutoTimes = JsonUtility.FromJson<SC_SUBS_SET_AUTO_TIMES>(cmd.body.privatedata);
                        break;
                    // Refresh balance, hold reel and every other sub-command are not replayed.
                    default:
                        success = false;
                        break;
                }
                if (success)
                {
                    // Replayed messages skip IsNeedRevert and pass isRevert true, so the live
                    // sequence and timestamp are left alone.
                    ProgressRevCommand(body, true);
                }
            }
            catch (Exception e)
            {
                // Any exception from parsing or handling is logged with the sub-command and then
                // swallowed.
                Debug.LogError("reverce last command error! " + e.Message + " " + cmd.subcmd);
            }
        }

        /// <summary>
        /// 分发收到的子消息
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="isRevert"></param>
        void ProgressRevCommand(SuperDragonMsg msg, bool isRevert)
        {
            // Unknown sub-commands fall through with no action.
            switch (msg.subcmd)
            {
                case (int)SuperDragonSubCmd.SUBS_GAME_START:
                    OnGameStart(msg.gameStart, isRevert);
                    break;
                case (int)SuperDragonSubCmd.SUBS_LEAVE:
                    ProcessReceiveLeaveGame(msg.leave);
                    break;
                case (int)SuperDragonSubCmd.SUBS_BROAD_CHANGE_BET:
                    OnBetChange(msg.changeBet);
                    break;
                case (int)SuperDragonSubCmd.SUBS_SET_AUTO_TIMES:
                    OnSetAutoTimes(msg.setAutoTimes);
                    break;
                case (int)SuperDragonSubCmd.SUBS_REFRESH_BALANCE:
                    OnRefreshBalance(msg.refreshBalance);
                    break;
                case (int)SuperDragonSubCmd.SUBS_HOLD_REEL:
                    OnLuckyButtonChanged(msg.holdReel);
                    break;
            }
        }

        /// <summary>
        /// 判断消息的序号是否需要重新同步
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        bool IsNeedRevert(SuperDragonMsg msg)
        {
            // Only game start, bet change and hold reel are sequence-checked. Leave, auto count
            // and refresh balance are never sent back for a revert.
            bool needRevert = false;
            switch (msg.subcmd)
            {
                case (int)SuperDragonSubCmd.SUBS_GAME_START:
                    needRevert = CheckNeedRevert(msg.gameStart.logicSeq);
                    break;
                case (int)SuperDragonSubCmd.SUBS_BROAD_CHANGE_BET:
                    needRevert = CheckNeedRevert(msg.changeBet.logicSeq);
                    break;
                case (int)SuperDragonSubCmd.SUBS_REFRESH_BALANCE:
                    break;
                case (int)SuperDragonSubCmd.SUBS_HOLD_REEL:
                    needRevert = CheckNeedRevert(msg.holdReel.logicSeq);
                    break;
            }
            return needRevert;
        }

        /// <summary>
        /// 序号不连续的时候重新连接
        /// </summary>
        /// <param name="seq"></param>
        /// <returns></returns>
        bool CheckNeedRevert(int seq)
        {
            Debug.LogError("ISEQ:" + seq + ":" + ism_iGameSeqIDModel);
            // Accepts a sequence equal to the local one or up to two ahead. With local 10, a
            // sequence of 10, 11 or 12 passes and is stored. A 13 or 9 sets the local value to -1,
            // sets the heartbeat send time to two seconds from now and requests a scene revert.
            if (ism_iGameSeqIDModel != seq && ism_iGameSeqIDModel != seq - 1 && ism_iGameSeqIDModel != seq - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + seq + ":" + ism_iGameSeqIDModel);
                // With -1 stored, later messages pass only with a sequence of -1, 0 or 1 until
                // EnterGameStart reseeds it from the room-enter data.
                ism_iGameSeqIDModel = -1;
                WsNetMgr.SetLastSendHeartBeatTime(Time.realtimeSinceStartup + 2f);
                WsNetMgr.SendSceneRevert();
                return true;
            }
            ism_iGameSeqIDModel = seq;
            return false;
        }

        /// <summary>
        /// 本地的消息序号加一
        /// </summary>
        void UpdateGameIndex()
        {
            // Called after sending auto count, bet change and game start requests. Hold-reel and
            // balance requests do not advance it.
            ism_iGameSeqIDModel = ism_iGameSeqIDModel + 1;
        }

        /// <summary>
        /// 收到开始游戏的结果
        /// </summary>
        /// <param name="body"></param>
        /// <param name="isRevert"></param>
        void OnGameStart(SC_SUBS_GAME_START body, bool isRevert)
        {
            // Coins are shown first. Clearing the pending-request deadline lets Update schedule
            // auto spins again.
            m_PlayerInfoScp.NewCoinView(body.curJetton);
            _lFreeGameTotalWin = 0;
            _fLocalResendOrRecetStartTime = -1;
            if (!isRevert)
            {
                _lLastServerTimestamp = body.timestamp;
            }
            ClearAllViewBeforeDataChange();
            _iBetCount = body.iBet / 10f;
            _iLineCount = 1;
            // Integer division by 100: 12345 becomes 123. That value is what the reels and the win
            // tips receive.
            _lCurTotalWin = body.iTotalWinScore / 100L;
            m_GameTextScp.SetChangeCoin(0);
            SetGameState(GameStates.enGameState_In_CommonGame);
            m_GameTextScp.SetTotalBet(Convert.ToInt64(_iBetCount * _iLineCount));
            // The player panel gets the bet cost in room terms: 5.0 × 1 × 2 = 10.
            m_PlayerInfoScp.ScoreStartChage(Convert.ToInt64(_iBetCount * _iLineCount * roomType));
            // Reel faces are converted and set, then the win line is set, and only then does
            // WhirlingIn start the spin from the server timestamp.
            int[][] lineBlock = ConvertLineBlock(body.iLineBolck);
            m_ScrollWhirlScp.SetWinLine(lineBlock);
            m_ScrollWhirlScp.SetScrollWinLine(body.winPayLineInfo, _lCurTotalWin, body.winType);
            m_ScrollWhirlScp.WhirlingIn(body.timestamp);
            if (m_GameButtonScp != null)
            {
                m_GameButtonScp.InitFrozen(null);
            }
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.InitFrozen(null);
            }
            // The server's remaining auto count replaces the local one. The buttons show auto as
            // active only when it is on and not paused.
            ChgAutoCount(body.autoTimes);
            m_GameButtonScp.ChgAuto(_bIsAuto && !_bIsAutoPasume, body.autoTimes, true);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.ChgAuto(_bIsAuto && !_bIsAutoPasume, body.autoTimes, true);
            }
            m_GameTextScp.SetOrder(body.periode.ToString());
            if (body.winPayLineInfo != null)
            {
                StringBuilder winTips = new StringBuilder();
                // Tips are built only for a positive winType. Odds are read at winType - 1, so
                // winType 1 reads the first cached entry. A zero winType leaves the tip empty.
                if (body.winType > 0)
                {
                    winTips.AppendFormat("Periode : {0} \n", body.periode);
                    winTips.Append(GetSingleLine(body.winPayLineInfo, body.winType) + "\n");
                    winTips.AppendFormat("Bet amount: {0} \n", _iBetCount);
                    winTips.AppendFormat("Odds : {0} \n", _oddsCache[body.winType - 1].odds);
                    winTips.AppendFormat("Win total {0} \n", utilScript.Round(_lCurTotalWin / roomType));
                    winTips.Append("......................................\n");
                }
                m_GameTextScp.setBigWinTips(winTips.ToString());
            }
        }

        /// <summary>
        /// 把服务器的列数据转换为滚轴的显示数据
        /// </summary>
        /// <param name="lineBlock"></param>
        /// <returns></returns>
        int[][] ConvertLineBlock(SymbolList[] lineBlock)
        {
            // Null input passes null on to SetWinLine.
            if (lineBlock == null)
            {
                return null;
            }
            // The result is indexed [row][col], the transpose of the server's column lists. It is
            // fixed at 3 by 3, so the input must have at most three columns of at most three
            // symbols.
            int[][] result = new int[][] { new int[3], new int[3], new int[3] };
            for (int col = 0; col < lineBlock.Length; col++)
            {
                for (int row = 0; row < lineBlock[col].Symbol.Length; row++)
                {
                    // In every column except index 1, a zero symbol becomes a random value from 1
                    // to 3, since the int overload of Random.Range excludes its upper bound. For
                    // column 0 given [0,2,0], rows 0 and 2 get random values and row 1 gets 2.
                    if (col != 1 && lineBlock[col].Symbol[row] == 0)
                    {
                        result[row][col] = UnityEngine.Random.Range(1, 4);
                    }
                    else
                    {
                        result[row][col] = lineBlock[col].Symbol[row];
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 收到设置自动次数的结果
        /// </summary>
        /// <param name="body"></param>
        void OnSetAutoTimes(SC_SUBS_SET_AUTO_TIMES body)
        {
            // Takes the server's auto count, updates both button sets with LockGameButton(true),
            // and through AutoResume(true) schedules the next spin for the current moment.
            ChgAutoCount(body.autoTimes);
            m_GameButtonScp.ChgAuto(_bIsAuto, body.autoTimes, false);
            m_GameButtonScp.LockGameButton(true);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.ChgAuto(_bIsAuto, body.autoTimes, false);
                m_GameButtonScpV.LockGameButton(true);
            }
            AutoResume(true);
        }

        /// <summary>
        /// 收到刷新余额的结果
        /// </summary>
        /// <param name="body"></param>
        void OnRefreshBalance(SC_SUBS_REFRESH_BALANCE body)
        {
            // Shows the refreshed balance and calls ChangeCoin(false).
            m_PlayerInfoScp.NewCoinView(body.allPacketJetton);
            m_PlayerInfoScp.ChangeCoin(false);
        }

        /// <summary>
        /// 请求刷新余额
        /// </summary>
        internal void RequestRefreshBalance()
        {
            // A balance refresh is refused unless the reel script's minimum status is None. This
            // request does not advance the local sequence.
            if (m_ScrollWhirlScp.GetMinWhirlStatus() != UIGame19ScrollWhirlScp.WhirlStatus.None)
            {
                return;
            }
            var param = new SC_SUBS_REFRESH_BALANCE();
            string strJson = JsonUtility.ToJson(param);
            int subcmd = (int)SuperDragonSubCmd.SUBS_REFRESH_BALANCE;
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, gameTypeId, subcmd, strJson);
        }

        /// <summary>
        /// 根据状态判断是否可以更改下注
        /// </summary>
        /// <returns></returns>
        internal bool CanChangeBet()
        {
            bool reVal = false;
            // True only for the local seated player in Init or In_CommonGame, with the reel
            // script's minimum status at None.
            if (!IsMyPlayNow)
            {
                return false;
            }
            if (CurGameStatus == GameStates.enGameState_Init || CurGameStatus == GameStates.enGameState_In_CommonGame)
            {
                if (m_ScrollWhirlScp.GetMinWhirlStatus() == UIGame19ScrollWhirlScp.WhirlStatus.None)
                {
                    reVal = true;
                }
            }
            return reVal;
        }

        /// <summary>
        /// 请求游戏点击的请求
        /// 成功点击为TRUE，点击失败为False
        /// </summary>
        /// <returns></returns>
        internal bool RequestGameStart()
        {
            bool reVal = false;
            // Returns false for a watcher, while a round runs, or when TakeMoney refuses the cost.
            if (!_bIsMyPlayNow)
            {
                return reVal;
            }
            Debug.Log("send game start + " + isGameIng);
            if (isGameIng)
            {
                return reVal;
            }
            // The cost is display bet × lines × room type: 5.0 × 1 × 2 = 10. On a shortfall an
            // auto run is stopped; a manual spin shows a tip instead.
            bool cicCheck = m_PlayerInfoScp.TakeMoney(Convert.ToInt64(_iBetCount * _iLineCount * roomType));
            if (!cicCheck)
            {
                if (_bIsAuto)
                {
                    StopAutoGame();
                }
                else
                {
                    ShowOutGroupTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_TIPS_COIN_SHORTAGE));
                }
                return reVal;
            }
            // The bet goes back to server units: 5.0 × 10 = 50.
            var param = new CS_SUBS_GAME_START() { iBet = Convert.ToInt32(_iBetCount * 10f), bIsAuto = _bIsAuto };
            string strJson = JsonUtility.ToJson(param);
            int subcmd = (int)SuperDragonSubCmd.SUBS_GAME_START;
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, gameTypeId, subcmd, strJson);
            UpdateGameIndex();
            // Chips are hidden only for manual spins.
            if (!_bIsAuto)
            {
                m_GameButtonScp.SetChipHideView();
                if (m_GameButtonScpV != null)
                {
                    m_GameButtonScpV.SetChipHideView();
                }
            }
            // Sets the deadline that blocks auto spins in Update until OnGameStart clears it or
            // the time passes.
            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + utilScript.LocalResendTime;
            reVal = true;
            return reVal;
        }

        /// <summary>
        /// 执行按钮的点击
        /// </summary>
        /// <param name="index"></param>
        internal bool CommonGameClickButton(int index)
        {
            bool result = false;
            // With reels idle, a press starts a spin and, if the request went out, disables both
            // spin buttons. In any other status it asks to hold the reel at index.
            if (m_ScrollWhirlScp.GetMinWhirlStatus() == UIGame19ScrollWhirlScp.WhirlStatus.None)
            {
                if (RequestGameStart())
                {
                    result = true;
                    if (m_SpinButton != null)
                    {
                        m_SpinButton.SetLongStartSpinButton(UIGame19SpinButton.SpinButtonStatus.CanNotClick);
                    }

                    if (m_SpinButtonV != null)
                    {
                        m_SpinButtonV.SetLongStartSpinButton(UIGame19SpinButton.SpinButtonStatus.CanNotClick);
                    }
                }
            }
            else
            {
                result = ReqHoldReel(index);
            }
            return result;
        }

        /// <summary>
        /// 请求停住指定的滚轴
        /// </summary>
        /// <param name="index"></param>
        /// <param name="needGo"></param>
        /// <returns></returns>
        internal bool ReqHoldReel(int index, bool needGo = false)
        {
            bool sel = false;
            // Parsed as (!isGameIng && !needGo) || !IsMyPlayNow. A watcher never sends, and with
            // no round running only needGo lets the request through. True means the request was
            // sent, not that the reel stopped.
            if (!isGameIng && !needGo || !IsMyPlayNow)
            {
                return sel;
            }
            var param = new CS_SUBS_HOLD_REEL() { reel = index };
            string strJson = JsonUtility.ToJson(param);
            int subcmd = (int)SuperDragonSubCmd.SUBS_HOLD_REEL;
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, gameTypeId, subcmd, strJson);
            sel = true;
            return sel;
        }

        /// <summary>
        /// 开启自动
        /// </summary>
        void ControlAutoGo(bool isNow = false)
        {
            bool nextImingWeiConditionW = false;
            // Scheduling is allowed when auto is not paused, or when the spin button is held even
            // if paused. _bIsAuto is not checked here; Update decides whether to fire.
            if (_bIsAutoPasume)
            {
                nextImingWeiConditionW = false;
            }
            else
            {
                nextImingWeiConditionW = true;
            }
            if (m_SpinButton != null && m_SpinButton.GetCurrentClickType() == UIGame19SpinButton.ClickType.LongStatus)
            {
                nextImingWeiConditionW = true;
            }

            if (nextImingWeiConditionW)
            {
                // isNow schedules for the current time; otherwise the spin waits
                // utilScript.AutoSpinInterval.
                if (isNow)
                {
                    _fAutoNextTime = Time.realtimeSinceStartup;
                }
                else
                {
                    _fAutoNextTime = Time.realtimeSinceStartup + utilScript.AutoSpinInterval;
                }
            }
            else
            {
                _fAutoNextTime = -1;
            }
        }

        /// <summary>
        /// 自动游戏因为金额不足停止
        /// </summary>
        internal void StopAutoGame()
        {
            // Auto stops locally first, then the server is told with a zero count, and its reply
            // reaches OnSetAutoTimes.
            ChgAutoCount(0);
            m_GameButtonScp.LockGameButton(true);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.LockGameButton(true);
            }
            ProcessAuto(0);
        }

        /// <summary>
        /// 刷新自动游戏的显示并继续自动
        /// </summary>
        internal void RefreshAutoView()
        {
            // Both button sets are refreshed. Auto resumes after the interval when the count is
            // positive, and a held spin button also reschedules.
            m_GameButtonScp.LockGameButton(true);
            m_GameButtonScp.ChgAuto(_bIsAuto, _iAutoTimes, false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.LockGameButton(true);
                m_GameButtonScpV.ChgAuto(_bIsAuto, _iAutoTimes, false);
            }
            if (_iAutoTimes > 0)
            {
                AutoResume(false);
            }
            if (m_SpinButton != null && m_SpinButton.GetCurrentClickType() == UIGame19SpinButton.ClickType.LongStatus)
            {
                ControlAutoGo(false);
            }
        }

        /// <summary>
        /// 主游戏部分的展示状态
        /// </summary>
        internal void ControlMainGame()
        {
            // Starts a spin like CommonGameClickButton, but also requires the common game and a
            // spin button that is not CanNotClick. While Scrolling it requests holds on all three
            // reels, which is ignored without a running round. In Settlement it clears animations
            // and skips the win.
            if (m_ScrollWhirlScp.GetMinWhirlStatus() == UIGame19ScrollWhirlScp.WhirlStatus.None && CurGameStatus == GameStates.enGameState_In_CommonGame && m_SpinButton.GetCurrentSpinButtonStatus() != UIGame19SpinButton.SpinButtonStatus.CanNotClick)
            {
                if (RequestGameStart())
                {
                    m_SpinButton.SetLongStartSpinButton(UIGame19SpinButton.SpinButtonStatus.CanNotClick);
                    if (m_SpinButtonV != null)
                    {
                        m_SpinButtonV.SetLongStartSpinButton(UIGame19SpinButton.SpinButtonStatus.CanNotClick);
                    }
                }
            }
            else if (m_ScrollWhirlScp.GetMinWhirlStatus() == UIGame19ScrollWhirlScp.WhirlStatus.Scrolling)
            {
                ReqHoldReel(0);
                ReqHoldReel(1);
                ReqHoldReel(2);
            }
            else if (m_ScrollWhirlScp.GetMinWhirlStatus() == UIGame19ScrollWhirlScp.WhirlStatus.Settlement)
            {
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.NewClear();
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.NewClear();
                }
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.SkipWin();
                }
            }
        }

        /// <summary>
        /// 从头开始游戏，清理当前显示
        /// </summary>
        internal void GameRestart()
        {
            // Clears effects and coroutines, then resets roots and buttons through the common game
            // state.
            ClearAllViewBeforeDataChange();
            SetGameState(GameStates.enGameState_In_CommonGame);
        }

        string GetSingleLine(int[] arrForColumn, int winType)
        {
            // Builds the symbol line and win-type text for the win tips; a null array yields only
            // the win-type part.
            StringBuilder tempDebug = new StringBuilder();
            if (arrForColumn != null)
            {
                for (int nIndx = 0; nIndx < arrForColumn.Length; nIndx++)
                {
                    tempDebug.Append(returnTestColor(arrForColumn[nIndx]));
                }
            }
            tempDebug.Append("\nWinType: ");
            tempDebug.Append(returnTestResult(winType));
            return tempDebug.ToString();
        }

        /// <summary>
        /// 图标的显示名字
        /// </summary>
        /// <param name="symbol"></param>
        /// <returns></returns>
        string returnTestColor(int symbol)
        {
            // Values outside the listed symbols give an empty string.
            string color = string.Empty;
            switch ((DragonSymbolType)symbol)
            {
                case DragonSymbolType.enDragon_EMPTY:
                    color = "None ";
                    break;
                case DragonSymbolType.enDragon_BLUE:
                    color = "Blue ";
                    break;
                case DragonSymbolType.enDragon_BLACK:
                    color = "Black ";
                    break;
                case DragonSymbolType.enDragon_RED:
                    color = "Red ";
                    break;
                default:
                    break;
            }
            return color;
        }

        /// <summary>
        /// 赢取类型的显示名字
        /// </summary>
        /// <param name="winType"></param>
        /// <returns></returns>
        string returnTestResult(int winType)
        {
            string result = string.Empty;
            switch ((WinSuperDragonType)winType)
            {
                case WinSuperDragonType.enWinSuperDragonType_NONE:
                    result = "None ";
                    break;
                case WinSuperDragonType.enWinSuperDragonType_BLUE:
                    result = "Blue ";
                    break;
                case WinSuperDragonType.enWinSuperDragonType_BLACK:
                    result = "Black ";
                    break;
                case WinSuperDragonType.enWinSuperDragonType_RED:
                    result = "Red ";
                    break;
                case WinSuperDragonType.enWinSuperDragonType_ANY:
                    result = "Any ";
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// 处理下注金额加1或者减1
        /// </summary>
        /// <param name="previewOrNext"></param>
        internal bool PlayerChgBetAddOrMinsOne(int previewOrNext)
        {
            bool _success = false;
            if (!_bIsMyPlayNow)
            {
                return _success;
            }
            if (!CanChangeBet())
            {
                return _success;
            }
            // Finds the current bet in _iBetAray by comparing in server units, then steps by
            // previewOrNext and wraps around. With [10, 20, 50] and a bet of 2.0, +1 picks 50 and
            // -1 picks 10. From 10, -1 wraps to 50. When no entry matches, index 0 is sent without
            // stepping.
            int _iBetIndex = 0;
            for (int nIndex = 0; nIndex < _iBetAray.Length; nIndex++)
            {
                if (Convert.ToInt64(_iBetCount * 10f) == _iBetAray[nIndex])
                {
                    _iBetIndex = nIndex + previewOrNext;
                    break;
                }
            }
            if (_iBetIndex < 0)
            {
                _iBetIndex = _iBetAray.Length - 1;
            }
            if (_iBetIndex >= _iBetAray.Length)
            {
                _iBetIndex = 0;
            }
            var param = new CS_SUBS_BROAD_CHANGE_BET() { bet = _iBetAray[_iBetIndex] };
            string strJson = JsonUtility.ToJson(param);
            int subcmd = (int)SuperDragonSubCmd.SUBS_BROAD_CHANGE_BET;
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, gameTypeId, subcmd, strJson);
            UpdateGameIndex();
            _success = true;
            return _success;
        }

        /// <summary>
        /// 清理全部的DATA
        /// </summary>
        void ClearAllViewBeforeDataChange()
        {
            // Each coroutine is stopped only if running, and its handle is cleared either way.
            if (_freeGameTriggerCor != null)
            {
                StopCoroutine(_freeGameTriggerCor);
            }
            _freeGameTriggerCor = null;
            if (_freeGameShowLianhuaCor != null)
            {
                StopCoroutine(_freeGameShowLianhuaCor);
            }
            _freeGameShowLianhuaCor = null;
            if (_freeGameWinCor != null)
            {
                StopCoroutine(_freeGameWinCor);
            }
            _freeGameWinCor = null;
            if (m_GameTextScp != null)
            {
                m_GameTextScp.CloseRoll();
            }
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.HideWinSymbol();
            }
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.NewClear();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.NewClear();
            }
        }



        /// <summary>
        /// 显示规则
        /// </summary>
        internal void ControlRulePageViewOpen()
        {
            // A cached rule page is simply shown again and keeps the odds it was given when it was
            // created.
            if (m_RuleRoot != null)
            {
                m_RuleRoot.SetActive(true);
                return;
            }
            m_RuleRoot = MLPanelMgr.Show(MLPanelMgr.Game19Rule, GameType.SuperDragon.ToString());
            if (m_RuleRoot != null)
            {
                UIGame19RulePage rule = m_RuleRoot.GetComponent<UIGame19RulePage>();
                if (rule != null)
                {
                    rule.SetValue(_oddsCache);
                }
            }
        }

        /// <summary>
        /// 关闭规则
        /// </summary>
        internal void ControlRulePageViewClose()
        {
            if (m_RuleRoot != null)
            {
                MLPanelMgr.Close(MLPanelMgr.Game19Rule);
                // Dropping the reference makes the next open create and fill the panel again.
                m_RuleRoot = null;
            }
        }
        /// <summary>
        /// 返回按钮
        /// </summary>
        internal void OnBackButtonClick()
        {
            // Works as a toggle: a second press closes the open confirmation.
            if (_gTuichuBox != null)
            {
                MLPanelMgr.Close(MLPanelMgr.MessageBox);
                _gTuichuBox = null;
            }
            else
            {
                _gTuichuBox = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
                // The box's result goes to button75Click.
                UIMessageBoxPage page = _gTuichuBox.GetComponent<UIMessageBoxPage>();
                if (page != null)
                {
                    page.ShowMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL,
                    LMMonoSingleton<LocManager>.GetInstance().GetString(LanguageKeys.KEY_NOTICE_TITLE),
                    LMMonoSingleton<LocManager>.GetInstance().GetString(LanguageKeys.KEY_BACKPAGE_BACK_MAKESURE), button75Click);
                }
            }
        }

        /// <summary>
        /// 当用户点击了返回就直接离开游戏
        /// </summary>
        internal void BackTolobby()
        {
            // Shows the loading panel and sends the back-to-lobby command. ProcessReceiveLeaveGame
            // closes that panel when the local leave arrives.
            LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(GameFunc.enFunc_SuperDragon);
            MLPanelMgr.Show(MLPanelMgr.Loading, false);
            string strJson = JsonUtility.ToJson(new CS_CMD_ROOM_BACKLOBBY() { cmd = (int)ProtoIndexes.CMD_ROOM_BACKLOBBY });
            WsNetMgr.Send(strJson, false);
        }

        /// <summary>
        /// 从设置界面点击是就离开游戏
        /// </summary>
        /// <param name="btnType"></param>
        void button75Click(EMB_BUTTON btnType)
        {
            // OK leaves; any other result closes the box so a later Escape opens a new one.
            if (btnType == EMB_BUTTON.enMessageBoxResult_OK)
            {
                BackTolobby();
            }
            else
            {
                MLPanelMgr.Close(MLPanelMgr.MessageBox);
                _gTuichuBox = null;
            }
        }

        /// <summary>
        /// 播放帧动画
        /// </summary>
        /// <param name="buttonIndex"></param>
        /// <param name="aniType"></param>
        internal bool PlayFrameAni(int buttonIndex, UIGame19FrameAnimation.AniType aniType)
        {
            // Fire uses newFire and every other type uses atGameScene. The return comes only from
            // the horizontal script; when that script is missing the result is false and the
            // vertical one is not called either.
            bool sel = false;
            if (m_FrameAniScp != null)
            {
                if (aniType != UIGame19FrameAnimation.AniType.Fire)
                {
                    sel = m_FrameAniScp.atGameScene(buttonIndex, aniType);
                    if (m_FrameAniScpV != null)
                    {
                        m_FrameAniScpV.atGameScene(buttonIndex, aniType);
                    }
                }
                else
                {
                    sel = m_FrameAniScp.newFire(buttonIndex);
                    if (m_FrameAniScpV != null)
                    {
                        m_FrameAniScpV.newFire(buttonIndex);
                    }
                }
            }
            return sel;
        }
        /// <summary>
        /// 停止帧动画
        /// </summary>
        internal void StopFrameAni()
        {
            // Clears frame animations on both layouts when the reel script asks.
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.NewClear();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.NewClear();
            }
        }

        /// <summary>
        /// 当发生大奖的时候展示
        /// </summary>
        internal void OnBigWinAniPlay()
        {
            if (m_FrameAniScp != null)
            {
                // Starts the big-win light effect on both layouts; OnBigWinAniStop ends it.
                m_FrameAniScp.squeezLight();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.squeezLight();
            }
        }

        /// <summary>
        /// 当大奖展示结束的时候设置
        /// </summary>
        internal void OnBigWinAniStop()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.StopSqueezLight();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.StopSqueezLight();
            }
        }
        /// <summary>
        /// 滚轴滚到指定的帧数的时候由滚轴调用来播放音效
        /// </summary>
        /// <param name="sound"></param>
        /// <param name="repeat"></param>
        internal void OnPlaySoundEvent(EGameSound sound, bool repeat)
        {
            // Repeating sounds play as looping music; others play once as effects.
            if (repeat)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlayMusic(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(sound), true);
            }
            else
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(sound));
            }
        }

        /// <summary>
        /// 滚到指定的帧数停止音效
        /// </summary>
        /// <param name="sound"></param>
        /// <param name="repeat"></param>
        internal void OnStopSoundEvent(EGameSound sound, bool repeat)
        {
            // The repeat flag is ignored, and the sound is stopped by its path.
            LMMonoSingleton<SoundManager>.GetInstance().StopSound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(sound));
        }

        /// <summary>
        /// 显示大赢家
        /// </summary>
        /// <param name="sel"></param>
        internal void OnShowDaYinJiaTips(string sel)
        {
            int value = -1;
            // The big-win sound plays only when the text parses as an integer from 0 to 4.
            if (int.TryParse(sel, out value) && 0 <= value && value <= 4)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(EGameSound.SUPERDRAGON_WINBIG));
            }
        }

        /// <summary>
        /// 继续免费游戏
        /// </summary>
        internal void FreeGameGoOn()
        {
            // Returns early for a watcher, while a round runs, or when no free spins remain.
            if (!_bIsMyPlayNow)
            {
                return;
            }

            Debug.Log("send free game + " + isGameIng + " " + _iFreeTimes);
            if (isGameIng)
            {
                return;
            }
            if (_iFreeTimes <= 0)
            {
                return;
            }
        }

        /// <summary>
        /// 响应幸运按钮的改变
        /// </summary>
        /// <param name="body"></param>
        void OnLuckyButtonChanged(SC_SUBS_HOLD_REEL body)
        {
            // Hold results are ignored when no round is running. Otherwise the listed reels are
            // stopped by speed and shown as frozen on both layouts.
            if (!isGameIng)
            {
                return;
            }
            if (m_ScrollWhirlScp != null)
            {
                m_ScrollWhirlScp.StopScrollAutoBySpeed(body.haveHoldReel);
            }
            if (m_GameButtonScp != null)
            {
                m_GameButtonScp.InitFrozen(body.haveHoldReel);
            }
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.InitFrozen(body.haveHoldReel);
            }
        }
    }
}
