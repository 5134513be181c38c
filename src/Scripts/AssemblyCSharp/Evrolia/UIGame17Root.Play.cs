/*
 * Runs the five-dragon slot room on screen. MyStart starts the UI parts, hooks the reel events and
 * listens for game and room-enter events. SetUpTable then builds the table from the room-enter
 * reply, and each game message after that is sequence-checked and dispatched to a handler. The
 * handlers update shared fields (bet, wins, free-game and jackpot flags, game state) and drive the
 * reels, whose status and win events come back through SetWhirling and SettleWin. Player actions
 * go out as JSON game messages and set a five-second reply deadline, which reply handlers clear to
 * -1. Horizontal parts are required, while each V counterpart is optional and touched only when
 * assigned.
 */
using System;
using Game17New;
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>
    /// 五龙房间的另一半: 页面上的部件, 进房, 游戏消息 (GEN 9) 的处理, 按钮发出的请求, 离开
    /// </summary>
    internal sealed partial class UIGame17Root
    {
        /// <summary>
        /// The horizontal parts are used without null checks and must be assigned in the scene; the
        /// matching V fields may be left empty, and every use of them is guarded.
        /// </summary>
        [SerializeField]
        private UIGame17Button m_GameButtonScp;
        [SerializeField]
        private UIGame17Button m_GameButtonScpV;
        [SerializeField]
        private UIGame17SpinButton m_SpinButton;
        [SerializeField]
        private UIGame17Text m_GameTextScp;
        [SerializeField]
        private UIGame17PlayerInfo m_PlayerInfoScp;
        [SerializeField]
        private UIGame17NewScrollWhirlScp m_ScrollWhirlScp;
        [SerializeField]
        private UIGame17NewScrollWhirlScp m_ScrollWhirlScpV;
        [SerializeField]
        private UIGame17FrameAnimation m_FrameAniScp;
        [SerializeField]
        private UIGame17FrameAnimation m_FrameAniScpV;
        [SerializeField]
        private UIGame17Jackpot m_JackpotScp;
        [SerializeField]
        private UIGame17Jackpot m_JackpotScpV;
        [SerializeField]
        private UIBroadcastForVertical m_BroadcastScp;
        [SerializeField]
        private GameObject m_FreeLianhuaRoot;
        [SerializeField]
        private GameObject m_FreeLianhuaRootV;
        [SerializeField]
        private Image m_LianhuaChar;
        [SerializeField]
        private Image m_LianhuaCharV;
        [SerializeField]
        private Sprite m_PlusSpt;
        [SerializeField]
        private Sprite m_MultSpt;

        /// <summary>
        /// Set in Awake and cleared in OnDestroy only by the same object, so GetInstance returns
        /// null once this room is gone.
        /// </summary>
        private static UIGame17Root _instance;

        /// <summary>
        /// The gamble and dragon-choice pages are opened as panels. These references are null while
        /// a page is closed, and handlers that need a page return early on null.
        /// </summary>
        private GameObject m_GambleRoot;
        private UIGame17Gamble m_GambleScp;
        private GameObject m_SelectDragonRoot;
        private UIGame17ChoiceDragonPage m_SelectDragonPage;
        /// <summary>
        /// Holds the open leave confirmation box. Non-null means the box is showing, which
        /// AskToLeave uses to toggle it.
        /// </summary>
        private GameObject _gTuichuBox;

        // 服务器的游戏号, 选中的龙, 桌子已按进房应答摆好
        private string _gameId = string.Empty;
        private string _selectedDragon = string.Empty;
        /// <summary>
        /// Stays false until SetUpTable has applied the room-enter reply; OnGameMessage drops every
        /// message before that.
        /// </summary>
        private bool _bTableReady;

        /// <summary>
        /// Last accepted logic sequence from the server. CheckNeedRevert sets it to -1 when it asks
        /// for a scene revert.
        /// </summary>
        private int _logicSeq;
        private bool _bIsMyPlayNow;
        private bool _bIsWhirlingNow;
        private bool _bIsAuto;
        private int _iAutoTimes;
        private bool _bIsAutoPasume;
        /// <summary>
        /// -1 means no automatic spin is scheduled; PauseAuto and a non-long press clear it back to
        /// -1.
        /// </summary>
        private float _fAutoNextTime = -1f;
        private float _fUpdateJackpotPoolTime = -1f;
        /// <summary>
        /// Bet tiers from the table, kept in tenths. _iBetCount holds the current per-line bet in
        /// whole units, so tier 25 is a bet of 2.5.
        /// </summary>
        private int[] _iBetAray;
        private float _iBetCount;
        private long _lCurTotalWin;
        /// <summary>
        /// Shown by EndFreeGame and then reset to 0 for the next free game.
        /// </summary>
        private long _lFreeGameTotalWin;
        /// <summary>
        /// Latest gamble amount from the server. It is paid out by OnGambleClose and cleared by
        /// ClearGamble.
        /// </summary>
        private long _lGambleAmount;
        private long _lJackpotScore;
        private long _lLastServerTimestamp;
        private int _iFreeTimes;
        private int _iFreeGameAllowTimes;
        /// <summary>
        /// These two flags mean the current spin leads into a free game or a jackpot. While either
        /// is set, the spin win is not queued as pending on the player panel.
        /// </summary>
        private bool _bIsFreeGameWill;
        private bool _bIsJackpotWIll;
        private bool _bIsFreeGameAdd;
        /// <summary>
        /// Set when a leave arrives mid-spin and is not forced, so the lobby switch waits for the
        /// reels. MyStart and BackToLobby clear it.
        /// </summary>
        private bool _bKnickFromServerForGetoutAfterScroll;
        private string _sKnickReason = string.Empty;

        internal static UIGame17Root GetInstance()
        {
            return _instance;
        }

        /// <summary>心跳带的逻辑序号</summary>
        internal int LogicSeq
        {
            get { return GetLogicSeq(); }
        }

        /// <summary>
        /// Registers the instance in Awake, before any Start runs, so other components can reach
        /// the room through GetInstance during their own Start.
        /// </summary>
        private void Awake()
        {
            _instance = this;
        }

        private void Start()
        {
            MyStart();
        }

        private void Update()
        {
            Tick();
        }

        /// <summary>
        /// Undoes what MyStart set up: the static instance, the two event listeners, and the gamble
        /// and dragon-choice panels.
        /// </summary>
        private void OnDestroy()
        {
            // The static is cleared only while it still points here, so a newer room that
            // registered first keeps its entry.
            if (_instance == this)
            {
                _instance = null;
            }
            // The notifier is checked for null first; listener removal is skipped when none
            // exists.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(EventKey.GAME_MESSAGE, OnGameMessage);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(EventKey.ROOM_ENTER, OnRoomEnter);
            }
            MLPanelMgr.Close(MLPanelMgr.Game17Gamble);
            MLPanelMgr.Close(MLPanelMgr.Game17ChoiceDragon);
        }

        /// <summary>
        /// Must run once before any message is handled. It resets the deferred-leave flag, starts
        /// each part, hooks the reels, clears old broadcasts, subscribes to events, and finally
        /// sets up the table.
        /// </summary>
        internal void MyStart()
        {
            SetGameId(UIRoomSlotMachine.GameDragonId);
            LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(GameFunc.enFunc_FiveDragon);
            LMMonoSingleton<SoundManager>.GetInstance().PlayMusic(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_BG_DRAGON), true);
            _bKnickFromServerForGetoutAfterScroll = false;
            m_GameButtonScp.MyStart();
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.MyStart();
            }
            m_SpinButton.Init(this);
            // Only the horizontal reel's status and win events are hooked. The vertical reel is
            // started and fed the same data but never drives state.
            m_ScrollWhirlScp.MyStart();
            m_ScrollWhirlScp.onScrollStatusChangeEvent += OnScrollStatusChange;
            m_ScrollWhirlScp.onScrollWinEvent += OnScrollWin;
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.MyStart();
            }
            m_JackpotScp.MyStart();
            // Both jackpot panels report a dragon turn to the same SendTurnOverDragon.
            m_JackpotScp.onTurnOverDragon = SendTurnOverDragon;
            if (m_JackpotScpV != null)
            {
                m_JackpotScpV.MyStart();
                m_JackpotScpV.onTurnOverDragon = SendTurnOverDragon;
            }
            m_BroadcastScp.mCurGameId = GetGameId();
            // Clears broadcasts left from earlier games before the room's own broadcasts arrive.
            LMMonoSingleton<LobbyManager>.GetInstance().GetBroadcastMsgs().Clear();
            // Listeners are added before SetUpTable; any message arriving before the table is
            // ready is dropped by OnGameMessage.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EventKey.GAME_MESSAGE, OnGameMessage);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EventKey.ROOM_ENTER, OnRoomEnter);
            m_GameTextScp.SetSpecialTextForShow(string.Empty);
            SetUpTable();
        }

        #region 进房

        /// <summary>
        /// 按进房应答摆好桌子; 还没进这个游戏的房间 (老虎机大厅刚打开本页) 时先进房, 进房应答再打开本页
        /// </summary>
        private void SetUpTable()
        {
            // A false result from EnterSlotGameRoom ends the setup here and leaves _bTableReady
            // false, so game messages stay ignored until a later call succeeds.
            if (!LMMonoSingleton<LobbyManager>.GetInstance().EnterSlotGameRoom(GetGameId(), GameFunc.enFunc_FiveDragon, MLPanelMgr.Game17))
            {
                return;
            }
            ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            // The room's fixRoomPrivate string carries the table as JSON, and JsonUtility fills a
            // TableInfo from it.
            Dragons5Proto.TableInfo tableInfo = JsonUtility.FromJson<Dragons5Proto.TableInfo>(enterBody.roomInfo.fixRoomPrivate);
            SetLogicSeq(tableInfo.logicSeq);
            _iBetAray = tableInfo.betList;
            // iBet is in tenths: an iBet of 25 gives a per-line bet of 2.5.
            _iBetCount = tableInfo.iBet / 10f;
            // A zero or negative line count keeps the current _iLineCount.
            if (tableInfo.iLineCount > 0)
            {
                _iLineCount = tableInfo.iLineCount;
            }
            ClientProto.RoomMember me = LMMonoSingleton<LobbyManager>.GetInstance().GetSelfMember();
            // Without a self member the room is view-only: _bIsMyPlayNow stays false, and spin,
            // bet, gamble, pool and dragon requests return early.
            _bIsMyPlayNow = me != null;
            if (me != null)
            {
                m_PlayerInfoScp.SetPlayer(me.name, me.coin);
            }
            m_GameTextScp.SetGameRoomIdText(enterBody.roomid);
            ShowBet(m_GameTextScp, m_PlayerInfoScp, _iBetCount, _iLineCount, GetMoneyUnit());
            m_GameButtonScp.InitBetMenu(_iBetAray);
            // The jackpot pool is shown with immediate set to true only here, at first layout;
            // later updates pass false.
            UpdateJackpotPool(tableInfo.GrandScore, tableInfo.MajorScore, tableInfo.MinorScore, tableInfo.MiniScore, true);
            // Marked ready before ApplyPlayerState and StartAuto, so restored state and any later
            // message work on a laid-out table.
            _bTableReady = true;
            ApplyPlayerState((PlayerStates)tableInfo.playerState, tableInfo.sceneJson);
            StartAuto();
        }

        // 押注显示: 每线押注, 总押注 (新版五龙也用)
        internal static void ShowBet(UIGame17Text gameText, UIGame17PlayerInfo playerInfo, float betCount, int lineCount, double unit)
        {
            // Total bet is per-line bet × lines × money unit, rounded to the nearest whole number
            // by Convert.ToInt64: 2.5 × 25 × 100 gives 6250.
            long totalBet = Convert.ToInt64(betCount * lineCount * unit);
            gameText.SetGameOneBetText(betCount, totalBet);
            gameText.SetGameTotalBetText(totalBet);
            gameText.SetLineCountText(lineCount);
            playerInfo.SetTotalBet(totalBet);
        }

        internal string GetGameId()
        {
            return _gameId;
        }

        internal int GetLogicSeq()
        {
            return _logicSeq;
        }

        private void SetLogicSeq(int seq)
        {
            _logicSeq = seq;
        }

        // 金额单位
        internal double GetMoneyUnit()
        {
            // The room type value serves as the money unit that scales bets and amounts.
            return _roomType;
        }

        // 每线押注
        internal double GetLineBet()
        {
            // For example, a per-line bet of 2.5 with a unit of 100 gives 250.
            return _iBetCount * GetMoneyUnit();
        }

        internal GameStates GetPlayState()
        {
            return _curGameStatus;
        }

        /// <summary>
        /// 逻辑序号接不上 (漏了消息) 时请服务器恢复场景
        /// </summary>
        private bool CheckNeedRevert(int seq)
        {
            // Accepts a sequence equal to the stored one or one or two ahead of it. With 10
            // stored, seq 10, 11 or 12 is accepted and stored, while 9 or 13 starts a revert.
            if (GetLogicSeq() != seq && GetLogicSeq() != seq - 1 && GetLogicSeq() != seq - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + seq + ":" + GetLogicSeq());
                // The stored sequence is reset to -1, and the last heartbeat send time is set 2
                // seconds into the future before the scene revert is requested.
                SetLogicSeq(-1);
                WsNetMgr.SetLastSendHeartBeatTime(Time.realtimeSinceStartup + 2f);
                WsNetMgr.SendSceneRevert();
                return true;
            }
            SetLogicSeq(seq);
            return false;
        }

        #endregion

        #region 游戏消息

        private void OnGameMessage(int eventId, object eventData)
        {
            Dragons5Message command = eventData as Dragons5Message;
            // Messages of other types, and any message before the table is ready, are ignored.
            if (command == null || !_bTableReady)
            {
                return;
            }
            HandleMessage(command, false);
        }

        private void HandleMessage(Dragons5Message command, bool isRestored)
        {
            // Restored messages replayed from a scene skip the sequence check.
            if (!isRestored && CheckMessageNeedsRevert(command))
            {
                return;
            }
            DispatchMessage(command, isRestored);
        }

        // 普通一局的结果
        private void OnGameStart(Dragons5Proto.SC_SUBS_GAME_START gameStart, bool isRestored)
        {
            // Order matters here: last round's effects and the jackpot panel are hidden, the
            // fields are set, then each reel gets its symbols and win lines before StartScroll.
            HideLastRoundEffects();
            m_JackpotScp.Show(false);
            if (m_JackpotScpV != null)
            {
                m_JackpotScpV.Show(false);
            }
            // A reply has arrived, so the deadline set by WaitForReply is cleared.
            _fLocalResendOrRecetStartTime = -1f;
            if (!isRestored)
            {
                // Restored results keep the previous server timestamp.
                _lLastServerTimestamp = gameStart.timestamp;
            }
            _lCurTotalWin = gameStart.iTotalWinScore;
            _bIsFreeGameWill = gameStart.bHaveSmallGame;
            _bIsJackpotWIll = gameStart.bHaveJackPot;
            _bOpenGamble = gameStart.bOpenGamble;
            _iFreeGameAllowTimes = gameStart.rmaindSelectDragonTimes;
            // Each spin result that arrives while auto is on uses up one auto count.
            if (_bIsAuto)
            {
                SetAutoTimes(_iAutoTimes - 1);
            }
            m_PlayerInfoScp.SetTotalBet(Convert.ToInt64(_iBetCount * _iLineCount * GetMoneyUnit()));
            // Coin is shown minus this spin's win, so the balance does not jump before the reels
            // stop. For example, curJetton 10000 with a win of 600 shows 9400.
            m_PlayerInfoScp.SetCoin(gameStart.curJetton - gameStart.iTotalWinScore);
            // Only a plain win is queued as pending; a spin leading into a free game or jackpot
            // does not add it here.
            if (!_bIsFreeGameWill && !_bIsJackpotWIll)
            {
                m_PlayerInfoScp.AddPendingWin(gameStart.iTotalWinScore);
            }
            SetGameState(GameStates.enGameState_In_CommonGame);
            // A RedEnvelopeTimes of 0 or 1 shows no lotus value; a value of 3 shows 3 with the '+'
            // mark.
            bool hasRedEnvelope = gameStart.RedEnvelopeTimes > 1;
            if (hasRedEnvelope)
            {
                SetLianhuaValue(gameStart.RedEnvelopeTimes, '+');
            }
            // Both reels get the same columns and win lines. When present, the vertical reel
            // starts before the horizontal one.
            m_ScrollWhirlScp.SetLines(ToReelColumns(gameStart.iLineBolck), hasRedEnvelope);
            m_ScrollWhirlScp.SetWinLines(gameStart.winPayLineInfo, _lCurTotalWin);
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.SetLines(ToReelColumns(gameStart.iLineBolck), hasRedEnvelope);
                m_ScrollWhirlScpV.SetWinLines(gameStart.winPayLineInfo, _lCurTotalWin);
                m_ScrollWhirlScpV.StartScroll(gameStart.timestamp);
            }
            m_ScrollWhirlScp.StartScroll(gameStart.timestamp);
        }

        // 免费游戏的一局
        private void OnSmallGameStart(Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START smallGameStart, bool isRestored)
        {
            ShowSmallGameResult(smallGameStart, isRestored);
        }

        private void OnJackpotPool(Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL jackpotPool)
        {
            UpdateJackpotPool(jackpotPool.GrandScore, jackpotPool.MajorScore, jackpotPool.MinorScore, jackpotPool.MiniScore, false);
        }

        // 进入彩金翻龙
        private void OnJackpotStart(Dragons5Proto.SC_SUBS_GAME_START_JACKPOT startJackpot)
        {
            // Only records the score and the flag; the turnover state is entered later by
            // OnJackpotWon.
            _lJackpotScore = startJackpot.jackPotScore;
            _bIsJackpotWIll = true;
        }

        // 选了龙: 播龙的动画, 还能选就更新次数, 选完开始免费游戏
        private void OnSelectDragon(Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON selectDragon)
        {
            _fLocalResendOrRecetStartTime = -1f;
            _selectedDragon = selectDragon.SelectWildName;
            _iFreeGameAllowTimes = selectDragon.rmaindSelectDragonTimes;
            // Free spins left is the total minus the current count: 10 total with 3 current leaves
            // 7.
            _iFreeTimes = selectDragon.curTotalFreeTimes - selectDragon.curFreeTimes;
            _bOpenGamble = selectDragon.bOpenGamble;
            m_GameTextScp.SetFreeGameAllowTimeText(_iFreeGameAllowTimes);
            m_GameTextScp.SetFreeGameCurrAndTotalTimesText(selectDragon.curFreeTimes, selectDragon.curTotalFreeTimes);
            m_GameTextScp.SetLineCountText(selectDragon.PayLineNum);
            UpdateJackpotPool(selectDragon.GrandScore, selectDragon.MajorScore, selectDragon.MinorScore, selectDragon.MiniScore, false);
            // With the page closed, the counts are still updated but no animation plays, and the
            // state does not move to the small game here.
            if (m_SelectDragonPage == null)
            {
                return;
            }
            // Copied to a local so the animation callback uses the count from this message, even
            // if the field changes before the animation ends.
            int allowTimes = _iFreeGameAllowTimes;
            m_SelectDragonPage.PlayDragonAni5Col(selectDragon.SelectWildName, () =>
            {
                // While picks remain, the page stays open for the next choice. At 0 picks it
                // closes, and the free game begins with ScheduleNextAuto(true).
                if (allowTimes > 0)
                {
                    m_SelectDragonPage.SetAllowSelectTime(allowTimes);
                    return;
                }
                CloseSelectDragonPage();
                SetGameState(GameStates.enGameState_In_SmallGame);
                ScheduleNextAuto(true);
            });
        }

        // 有人离开: 自己离开时回大厅
        private void OnLeave(Dragons5Proto.SC_SUBS_LEAVE leave)
        {
            // Leave notices about other players are ignored.
            if (leave.levelPlayerId != LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
            {
                return;
            }
            // The leave box and the loading panel are closed whatever the result.
            MLPanelMgr.Close(MLPanelMgr.MessageBox);
            _gTuichuBox = null;
            MLPanelMgr.Close(MLPanelMgr.Loading);
            // On failure the server's reason is shown and the player stays in the room.
            if (!leave.result)
            {
                GameManager.ShowMessage(leave.reason, GameManager.MessageType.enType_Tip, string.Empty);
                return;
            }
            // Only a jetton above -999999999 updates the stored coin.
            if (leave.jetton > -999999999)
            {
                LMMonoSingleton<LoginManager>.GetInstance().SetTwoCoin(leave.jetton);
            }
            _sKnickReason = leave.reason;
            // When the reels are spinning and the leave is not forced, the flag defers the lobby
            // switch until the spin ends. Otherwise the switch happens now.
            if (IsWhirling() && !leave.bMustOut)
            {
                _bKnickFromServerForGetoutAfterScroll = true;
            }
            else
            {
                BackToLobby();
            }
        }

        private void OnChangeBet(Dragons5Proto.SC_SUBS_BROAD_CHANGE_BET changeBet)
        {
            _fLocalResendOrRecetStartTime = -1f;
            // Same tenths rule as at setup; the local bet changes only when the server broadcasts
            // it.
            _iBetCount = changeBet.bet / 10f;
            ShowBet(m_GameTextScp, m_PlayerInfoScp, _iBetCount, _iLineCount, GetMoneyUnit());
            m_GameButtonScp.HideBetRoot();
        }

        // 比倍开始: 打开比倍页
        private void OnGambleStart(Dragons5Proto.Gamble_Scene gambleStart)
        {
            _fLocalResendOrRecetStartTime = -1f;
            // The state is set before the page opens, and the scene object is passed on
            // re-serialized as JSON.
            SetGameState(GameStates.enGameState_In_GAMBLE);
            OpenGamblePage();
            ShowGambleScene(JsonUtility.ToJson(gambleStart));
        }

        // 比倍猜了一次: 翻牌, 历史, 新的比倍分
        private void OnGambleSelect(Dragons5Proto.SC_SUBS_GAMBLE_SELECT gambleSelect)
        {
            _fLocalResendOrRecetStartTime = -1f;
            _lGambleAmount = gambleSelect.GambleAmount;
            m_PlayerInfoScp.SetTotalWin(gambleSelect.GambleAmount);
            if (m_GambleScp == null)
            {
                return;
            }
            m_GambleScp.TurnOverCard((CardSelect)gambleSelect.selectNextCardSuit, gambleSelect.cardNumber);
            m_GambleScp.SetHistory(gambleSelect.cardColorHistory);
            // The server amount is converted to display units: 500 with a unit of 100 gives 5, so
            // a suit guess shows 20 and a color guess shows 10.
            long gambleAmount = Game17Const.ToLongValue(gambleSelect.GambleAmount / GetMoneyUnit());
            m_GambleScp.SetGambleAmount(gambleAmount);
            m_GambleScp.SetSuitToWin(gambleAmount * 4L);
            m_GambleScp.SetColorToWin(gambleAmount * 2L);
            // A win tweens the leave amount up to the new gamble amount; a loss sets it to 0.
            if (gambleSelect.bWin)
            {
                m_GambleScp.ShowWin();
                m_GambleScp.TweenLeaveWin(gambleAmount);
            }
            else
            {
                m_GambleScp.SetLeaveWin(0L);
            }
        }

        private void OnAutoTimes(Dragons5Proto.SC_SUBS_SET_AUTO_TIMES autoTimes)
        {
            _fLocalResendOrRecetStartTime = -1f;
            // The server's count replaces the local one. If auto is still on after that,
            // ResumeAuto(false) is called.
            SetAutoTimes(autoTimes.autoTimes);
            if (_bIsAuto)
            {
                ResumeAuto(false);
            }
            m_GameButtonScp.SetSpinState(_bIsAuto, _iAutoTimes, _bIsAuto);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetSpinState(_bIsAuto, _iAutoTimes, _bIsAuto);
            }
        }

        // 收分, 比倍结束
        private void OnGambleClose()
        {
            _fLocalResendOrRecetStartTime = -1f;
            // Pays out the last gamble amount, which is passed as both arguments.
            SettleWin(_lGambleAmount, _lGambleAmount);
        }

        private void OnRefreshBalance(Dragons5Proto.SC_SUBS_REFRESH_BALANCE refreshBalance)
        {
            ShowBalance(refreshBalance);
        }

        private void OnQueryJackpotPool()
        {
            // The pool reply only clears the deadline; the pool values themselves arrive in
            // OnJackpotPool.
            _fLocalResendOrRecetStartTime = -1f;
        }

        #endregion

        #region 转轴

        // 服务器的 15 个图案 (按列) 排成 5 列 (新版五龙也用)
        internal static int[][] ToReelColumns(int[] lineBlock)
        {
            // The layout is column-major, with index x*3+y. So lineBlock[4] lands in column 1 row
            // 1, and lineBlock[14] in column 4 row 2.
            int[][] lines = new int[5][];
            for (int x = 0; x < lines.Length; x++)
            {
                lines[x] = new int[3];
                for (int y = 0; y < 3; y++)
                {
                    int index = x * 3 + y;
                    // A null or short array fills the missing cells with 0, so the result always
                    // has 5 columns of 3.
                    lines[x][y] = lineBlock != null && index < lineBlock.Length ? lineBlock[index] : 0;
                }
            }
            return lines;
        }

        private void OnScrollStatusChange(UIGame17NewScrollWhirlScp.ScrollStatus status)
        {
            // Any status other than Null counts as whirling, including ScrollEnd. Bet and spin
            // controls stay locked until the reel returns to Null.
            SetWhirling(status != UIGame17NewScrollWhirlScp.ScrollStatus.Null);
        }

        // 转完: 赢分
        private void OnScrollWin(long totalWin, long winDelta)
        {
            // Settles the reel's total win together with the jackpot score recorded by
            // OnJackpotStart or RestoreJackpot.
            SettleWin(totalWin, _lJackpotScore);
        }

        internal bool IsWhirling()
        {
            return _bIsWhirlingNow;
        }

        private void SetWhirling(bool whirling)
        {
            _bIsWhirlingNow = whirling;
            // The third argument is true only while spinning in auto.
            m_GameButtonScp.SetSpinState(_bIsAuto, _iAutoTimes, whirling && _bIsAuto);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetSpinState(_bIsAuto, _iAutoTimes, whirling && _bIsAuto);
            }
            // Bet buttons are locked during a spin, and the spin button switches to its stop mode
            // until the reel is idle again.
            if (whirling)
            {
                m_GameButtonScp.DisableBetButtons();
                m_SpinButton.SetButtonStatus(UIGame17SpinButton.EnButtonStatus.StopScroll);
            }
            else
            {
                m_GameButtonScp.EnableBetButtons();
                m_SpinButton.SetButtonStatus(UIGame17SpinButton.EnButtonStatus.Defalut);
            }
        }

        // 收起上一局的效果
        private void HideLastRoundEffects()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.StopAllAnimation();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.StopAllAnimation();
            }
            m_GameButtonScp.ShowGambleButton(false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.ShowGambleButton(false);
            }
        }

        private void UpdateJackpotPool(long grandScore, long majorScore, long minorScore, long miniScore, bool immediate)
        {
            ShowJackpotPool(grandScore, majorScore, minorScore, miniScore, immediate);
        }

        #endregion

        #region 状态

        private void SetGameState(GameStates state)
        {
            _curGameStatus = state;
            // The bet menu button shows only in Init or CommonGame, the same states where
            // StartSpin and CanChangeBet allow action.
            bool common = state == GameStates.enGameState_Init || state == GameStates.enGameState_In_CommonGame;
            m_GameButtonScp.ShowBetMenuButton(common);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.ShowBetMenuButton(common);
            }
            // Only the turnover state shows the jackpot panels; OnGameStart hides them again at
            // the next spin.
            if (state == GameStates.enGameState_In_TURNOVER_DRAGON)
            {
                m_JackpotScp.Show(true);
                if (m_JackpotScpV != null)
                {
                    m_JackpotScpV.Show(true);
                }
            }
        }

        private void ApplyAutoTimes(int autoTimes)
        {
            SetAutoTimes(autoTimes);
            // Unlike SetWhirling, the spinning mark is always false here.
            m_GameButtonScp.SetSpinState(_bIsAuto, _iAutoTimes, false);
            if (m_GameButtonScpV != null)
            {
                m_GameButtonScpV.SetSpinState(_bIsAuto, _iAutoTimes, false);
            }
        }

        // 暂停自动
        private void PauseAuto()
        {
            // Sets the pause flag and drops any scheduled auto spin.
            _bIsAutoPasume = true;
            _fAutoNextTime = -1f;
        }

        // 断线回来: 免费游戏中
        private void RestoreSmallGame(string sceneJson)
        {
            Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START smallGame = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START>(sceneJson);
            // If parsing yields null, the free-game fields are left unchanged and no auto spin is
            // scheduled.
            if (smallGame == null)
            {
                return;
            }
            // Remaining is total minus used: 10 total with 4 used leaves 6.
            _iFreeTimes = smallGame.curTotalFreeTimes - smallGame.curUseFreeTimes;
            _iFreeGameAllowTimes = smallGame.rmaindSelectDragonTimes;
            m_GameTextScp.SetFreeGameCurrAndTotalTimesText(smallGame.curUseFreeTimes, smallGame.curTotalFreeTimes);
            ScheduleNextAuto(false);
        }

        // 断线回来: 彩金翻龙中
        private void RestoreJackpot(string sceneJson)
        {
            // If the scene parses to null, the jackpot score keeps its old value.
            Dragons5Proto.SC_SUBS_GAME_START_JACKPOT jackpot = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_START_JACKPOT>(sceneJson);
            if (jackpot != null)
            {
                _lJackpotScore = jackpot.jackPotScore;
            }
        }

        // 转出免费游戏: 选龙
        private void OnFreeGameWon(bool hasWin)
        {
            _bIsFreeGameWill = false;
            // With dragon picks left, the choice page opens and OnSelectDragon enters the free
            // game after the last pick. With none left, the free game starts now.
            if (_iFreeGameAllowTimes > 0)
            {
                OpenSelectDragonPage();
            }
            else
            {
                SetGameState(GameStates.enGameState_In_SmallGame);
                ScheduleNextAuto(true);
            }
        }

        // 转出彩金: 翻龙
        private void OnJackpotWon(bool hasWin)
        {
            _bIsJackpotWIll = false;
            // The player status is set directly here and reset to Sit by EndJackpot.
            _curPlayerStatus = PlayerStates.enPlayerState_TurnOver_Dragon;
            SetGameState(GameStates.enGameState_In_TURNOVER_DRAGON);
            m_GameTextScp.SetJackpotWinValueText(_lJackpotScore);
        }

        // 免费游戏打完
        private void EndFreeGame()
        {
            CloseSelectDragonPage();
            // The total is shown before it is reset to 0 for the next free game.
            m_GameTextScp.SetFreeGameTotalWinText(_lFreeGameTotalWin);
            m_PlayerInfoScp.ShowCoin(true);
            _lFreeGameTotalWin = 0L;
            BackToCommonGame();
            // Gamble is offered only when _lCurTotalWin, the win from the last common spin, is
            // above 0.
            m_GameButtonScp.ShowGambleButton(_lCurTotalWin > 0L);
            ScheduleNextAuto(false);
        }

        // 翻龙结束
        private void EndJackpot(long totalWin, long jackpotScore)
        {
            _curPlayerStatus = PlayerStates.enPlayerState_Sit;
            m_PlayerInfoScp.SetTotalWin(totalWin);
            m_PlayerInfoScp.ShowCoin(true);
            // The jackpot score is cleared so the next reel win settles with 0.
            _lJackpotScore = 0L;
            BackToCommonGame();
            ScheduleNextAuto(false);
        }

        // 比倍结束
        private void EndGamble()
        {
            CloseGamblePage();
            ScheduleNextAuto(false);
        }

        private void ClearGamble()
        {
            // Drops the gamble amount before returning to the common game.
            _lGambleAmount = 0L;
            BackToCommonGame();
        }

        // 关掉选龙页
        private void CloseSelectDragonPage()
        {
            // Does nothing when the page is already closed.
            if (m_SelectDragonRoot != null)
            {
                MLPanelMgr.Close(MLPanelMgr.Game17ChoiceDragon);
                m_SelectDragonRoot = null;
                m_SelectDragonPage = null;
            }
        }

        // 被请出或离开: 回到大厅
        private void BackToLobby()
        {
            // The deferred-leave flag is cleared first. The scene switch and the reason message
            // happen only while the current state is CStateGame.
            _bKnickFromServerForGetoutAfterScroll = false;
            if (MainRoot.GetCurGameState() == "CStateGame")
            {
                MainRoot.ChangeCtrl("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().ShowLeaveRoomReason(GameManager.GetLocalizeMessage(_sKnickReason));
            }
        }

        #endregion

        #region 请求

        // 请求发出后等应答
        private void WaitForReply()
        {
            // Sets a deadline 5 seconds from now; handlers of the matching replies reset it to -1.
            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + 5f;
        }

        /// <summary>
        /// 开始一局 (Spin); 转动中或等应答时不发
        /// </summary>
        internal bool StartSpin()
        {
            if (!_bIsMyPlayNow || IsWhirling())
            {
                return false;
            }
            // In free-game, gamble or turnover state, the method returns false without sending.
            if (_curGameStatus != GameStates.enGameState_Init && _curGameStatus != GameStates.enGameState_In_CommonGame)
            {
                return false;
            }
            SendStart(3);
            return true;
        }

        // 免费游戏的一局
        private void StartFreeSpin()
        {
            if (!_bIsMyPlayNow || IsWhirling())
            {
                return;
            }
            SendStart(2);
        }

        // 开始一局: 普通一局子命令 3, 免费游戏的一局子命令 2
        private void SendStart(int subCommand)
        {
            // The body is a default-constructed request. The sub-command (3 for common, 2 for
            // free) picks the kind of spin.
            Dragons5Proto.CS_SUBS_SET_AUTO_TIMES request = new Dragons5Proto.CS_SUBS_SET_AUTO_TIMES();
            string json = JsonUtility.ToJson(request);
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetGameId(), subCommand, json);
            WaitForReply();
            // The reels are marked whirling as soon as the request goes out, so a second press is
            // refused by IsWhirling before the reply.
            SetWhirling(true);
        }

        // 定时查询奖池
        private void QueryJackpotPool()
        {
            if (_bIsMyPlayNow)
            {
                SendQueryJackpotPool();
            }
        }

        /// <summary>
        /// Spin 键短按: 停着就开始一局, 转动中就停下或跳过
        /// </summary>
        internal void SpinOrSkip()
        {
            // The horizontal reel's status decides the action for both reels.
            UIGame17NewScrollWhirlScp.ScrollStatus status = m_ScrollWhirlScp.GetStatus();
            if (status == UIGame17NewScrollWhirlScp.ScrollStatus.Null)
            {
                // In the free game a press goes to StartFreeSpin, which, unlike TryStartFreeSpin,
                // does not check _iFreeTimes.
                if (_curGameStatus == GameStates.enGameState_In_SmallGame)
                {
                    StartFreeSpin();
                }
                else
                {
                    StartSpin();
                }
                return;
            }
            if (status == UIGame17NewScrollWhirlScp.ScrollStatus.Scrolling)
            {
                m_ScrollWhirlScp.StopScroll();
                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.StopScroll();
                }
            }
            else if (status == UIGame17NewScrollWhirlScp.ScrollStatus.ScrollEnd)
            {
                m_ScrollWhirlScp.SkipScrollEnd();
                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.SkipScrollEnd();
                }
            }
        }

        /// <summary>
        /// Spin 键长按: 按住自动转, 再长按取消
        /// </summary>
        internal void OnSpinLongPress(UIGame17SpinButton.EnClickStatus status)
        {
            if (status == UIGame17SpinButton.EnClickStatus.LongStatus)
            {
                // A long press schedules auto spins; any other press status cancels the next
                // scheduled spin.
                ScheduleNextAuto(true);
            }
            else
            {
                _fAutoNextTime = -1f;
            }
        }

        // 自动停止键
        internal void StopAuto()
        {
            // Asks the server for 0 auto times; the local count changes only when OnAutoTimes
            // arrives.
            SendAutoTimes(0);
        }

        // 免费游戏键
        internal void TryStartFreeSpin()
        {
            if (_curGameStatus == GameStates.enGameState_In_SmallGame && _iFreeTimes > 0)
            {
                StartFreeSpin();
            }
        }

        // 现在能改押注
        internal bool CanChangeBet()
        {
            return _bIsMyPlayNow && _iBetAray != null && !IsWhirling()
                && (_curGameStatus == GameStates.enGameState_Init || _curGameStatus == GameStates.enGameState_In_CommonGame);
        }

        /// <summary>
        /// 押注加减一档 (到头从另一头开始)
        /// </summary>
        internal void ChangeBetStep(int step)
        {
            if (!CanChangeBet())
            {
                return;
            }
            // If the current bet matches no tier, the index stays 0 and the first tier is sent
            // whatever the step.
            int index = 0;
            for (int i = 0; i < _iBetAray.Length; i++)
            {
                // The comparison is in tenths: a _iBetCount of 2.5 matches tier 25.
                if (Convert.ToInt64(_iBetCount * 10f) == _iBetAray[i])
                {
                    index = i + step;
                    break;
                }
            }
            // The index wraps at both ends. With tiers {10,20,50} at 50, a step of +1 gives index
            // 3, which wraps to 0; at 10, a step of -1 gives the last tier.
            if (index < 0)
            {
                index = _iBetAray.Length - 1;
            }
            if (index >= _iBetAray.Length)
            {
                index = 0;
            }
            SendChangeBet(index);
        }

        /// <summary>
        /// 押注菜单选一档
        /// </summary>
        internal void SendChangeBet(int index)
        {
            // Out-of-range indexes are dropped. The new bet is applied only when OnChangeBet
            // arrives from the server.
            if (!CanChangeBet() || index < 0 || index >= _iBetAray.Length)
            {
                return;
            }
            Dragons5Proto.CS_SUBS_BROAD_CHANGE_BET request = new Dragons5Proto.CS_SUBS_BROAD_CHANGE_BET
            {
                bet = _iBetAray[index]
            };
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetGameId(), (int)Dragons5SubCmd.SUBS_BROAD_CHANGE_BET, JsonUtility.ToJson(request));
            WaitForReply();
        }

        // 比倍键: 请求开始比倍
        internal void SendGambleStart()
        {
            if (!_bIsMyPlayNow || !CanGamble())
            {
                return;
            }
            // The start request uses a default select message; only the sub-command marks it as a
            // gamble start.
            Dragons5Proto.CS_SUBS_GAMBLE_SELECT request = new Dragons5Proto.CS_SUBS_GAMBLE_SELECT();
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetGameId(), (int)Dragons5SubCmd.SUBS_GAMBLE_SELECT_START, JsonUtility.ToJson(request));
            WaitForReply();
        }

        // 这局能比倍
        internal bool CanGamble()
        {
            return _bOpenGamble;
        }

        // 比倍页的收分
        internal void CollectGambleWin()
        {
            SendGambleClose();
        }

        /// <summary>
        /// 选龙页选了一条龙
        /// </summary>
        internal void ChoiceDragon(string dragonType)
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }
            Dragons5Proto.CS_SUBS_GAME_SMALLGAME_SELECT_DRAGON request = new Dragons5Proto.CS_SUBS_GAME_SMALLGAME_SELECT_DRAGON
            {
                SelectWildName = dragonType
            };
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetGameId(), (int)Dragons5SubCmd.SUBS_GAME_SMALLGAME_SELECT_DRAGON, JsonUtility.ToJson(request));
            WaitForReply();
        }

        // 刷新: 出房再进 (回来时大厅重开五龙)
        internal void Refresh()
        {
            LeaveAndReenter();
        }

        // 规则
        internal void ShowRules()
        {
            MLPanelMgr.ShowGamePage(GameType.FiveDragon, MLPanelMgr.PageKind.RulePage, 0);
        }

        // 广播里给五龙的那段 (彩金得主)
        internal void ShowJackpotWinner(string message)
        {
            m_GameTextScp.SetJackpotUniqueIdText(message);
        }

        /// <summary>
        /// 离开: 免费游戏中不能走; 先确认, 确认后出房回到老虎机大厅
        /// </summary>
        internal void AskToLeave()
        {
            // During the free game, leaving is refused with a tip.
            if (_bIsMyPlayNow && _curGameStatus == GameStates.enGameState_In_SmallGame)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_FREEGAME_LEAVE_LIMIT));
                return;
            }
            // A second press while the box is open closes the box instead of reopening it.
            if (_gTuichuBox != null)
            {
                MLPanelMgr.Close(MLPanelMgr.MessageBox);
                _gTuichuBox = null;
                return;
            }
            _gTuichuBox = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
            _gTuichuBox.GetComponent<UIMessageBoxPage>().ShowMessageBox(MessageBoxType.enMessageBoxType_OK_CACNEL,
                LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE),
                LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_BACKPAGE_BACK_MAKESURE), OnLeaveBoxClosed);
        }

        private void OnLeaveBoxClosed(MessageBoxResult result)
        {
            // Any result closes the box, but only OK goes on to leave.
            MLPanelMgr.Close(MLPanelMgr.MessageBox);
            _gTuichuBox = null;
            if (result != MessageBoxResult.enMessageBoxResult_OK)
            {
                return;
            }
            // The loading panel shown here is closed by OnLeave when the server answers.
            LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(GameFunc.enFunc_SlotMachine);
            MLPanelMgr.Show(MLPanelMgr.Loading, false);
            ClientProto.CS_CMD_ROOM_BACKLOBBY request = new ClientProto.CS_CMD_ROOM_BACKLOBBY
            {
                cmd = (int)ProtoIndexes.CMD_ROOM_BACKLOBBY
            };
            WsNetMgr.Send(JsonUtility.ToJson(request), false);
        }

        #endregion
    }
}
