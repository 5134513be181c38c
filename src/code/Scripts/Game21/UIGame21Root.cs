/*
 * Runs one room of a symbol-dropping slot game, turning server messages, mid-board callbacks and
 * button presses into UI updates and outgoing JSON commands. Incoming GameProtoMessage payloads
 * arrive through a global event, pass a logic-sequence check in ProcessNeedPassMap, and are
 * dispatched to start, free-game, leave, bet and balance handlers that store the server's next
 * level and symbol counts in the "will" fields. When the board finishes dropping, OnDropOver
 * decides between a level-change coroutine, the free-game entry or exit coroutines, a deferred
 * exit to the lobby, or simply committing "will" into "cur" through SellWind and re-enabling spin.
 * Every outgoing command bumps NetLogicSeq so the server's reply lands inside the accepted
 * sequence window. Update polls a deadline field to send the next spin automatically during long
 * press and free games. MyStart must run after Awake to wire the child scripts and listeners, and
 * OnDestroy removes the same handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;

using BirdsPartyProto;
using ClientProto;

using UnityEngine;

using DG.Tweening;
using enGameState = GameStates;
using enPlayerState = PlayerStates;
using enMessageBoxType = MessageBoxType;
using enMsgCallBack = MessageBoxResult;
using enSoundKey = AudioKey;
using Text = LocKey;
using CommonText = LocKey;
/// <summary>
/// Game_21根节点。
/// 该脚本用于管理整个钥匙游戏的模块。
/// </summary>
namespace Game21
{
    /// <summary>
    /// 钥匙游戏根节点
    /// </summary>
    partial class UIGame21Root : MonoBehaviour
    {
        #region SerializeFiled
        /// <summary>
        /// Optional component; MyStart and OnDestroy only register or remove UpdateSpin when it is
        /// assigned.
        /// </summary>
        [SerializeField] private UIWhirlScp m_WhrilScp;
        [HeaderAttribute("Scripts")]
        [SerializeField] private UIGame21ForUI m_UIScp;
        [SerializeField] private UIGame21PlayerInfo m_PlayerInfoScp;
        /// <summary>
        /// Board view: raises onDropOver, onSpriteExplosion and onDropStatusChange, and its
        /// GetCurStatus value gates spinning and bet changes.
        /// </summary>
        [SerializeField] private UIGame21MidSprite m_MidSpriteScp;
        /// <summary>
        /// Main spin button; its state and long-press state are the ones read when deciding whether
        /// to spin or auto-spin.
        /// </summary>
        [SerializeField] private UIGame21SpinButton m_SpinButtonScp;
        /// <summary>
        /// Second spin button wired to the same handlers; every ChangeState and SetActive in this
        /// class is applied to both so they never drift apart.
        /// </summary>
        [SerializeField] private UIGame21SpinButton m_SpinButtonScpV;
        #endregion
        #region Fields
        /// <summary>
        /// Event id whose payload is routed to OnPlayControlNotify; the same constant is used for
        /// registration and removal so the pair matches.
        /// </summary>
        private const int EVENT_PLAY_CONTROL = 9;
        /// <summary>
        /// Event id that triggers EnterReflush; registered in MyStart and removed in OnDestroy.
        /// </summary>
        private const int EVENT_ROOM_ENTER = 14;

        /// <summary>
        /// Assigned in Awake, so the most recently awakened root is the one exposed.
        /// </summary>
        public static UIGame21Root Instance { get; private set; }
        /// <summary>
        /// Incremented on each send and replaced by the server's value when an incoming message
        /// passes ProcessNeedRevertGame; set to -1 after a revert request.
        /// </summary>
        public int NetLogicSeq { get; private set; }
        /// <summary>
        /// Set to "21" in MyStart; sent as the game id in every game message and used to drop
        /// replayed messages for other games.
        /// </summary>
        public string GameID { get; private set; }
        /// <summary>
        /// Taken from the table's roomType with 0 mapped to 1; multiplies bet and win totals before
        /// they are shown.
        /// </summary>
        public long SceneScale { get; private set; }

        /// <summary>
        /// Handle of the running level-change coroutine, so StartLevelChange and OnGameClear can
        /// stop it.
        /// </summary>
        private Coroutine _levelChangeCor;
        /// <summary>
        /// Handle of the free-game entry or exit coroutine; only one of the two runs at a time
        /// because both start through this field.
        /// </summary>
        private Coroutine _freeGameCor;
        /// <summary>
        /// The "cur" fields describe the board being shown; they change only through room entry,
        /// explosions and SellWind.
        /// </summary>
        private int _curGameSymbolCount;     // current symbol count
        private int _curGameSymbolTotal;     // current symbol total
        private int _curGameLevel;         // game level
        /// <summary>
        /// The "will" fields hold the server's state for after the current drop and are copied into
        /// "cur" by SellWind once animations end.
        /// </summary>
        private int _willGameSymbolCount;     // next symbol count
        private int _willGameSymbolTotal;     // next symbol total
        private int _willGameLevel;           // next game level
        /// <summary>
        /// Remaining free spins, computed as total minus used; a drop ending in the small game with
        /// this at 0 and no further small game ends the free game.
        /// </summary>
        private int _freeGameTimes;          // free game times
        /// <summary>
        /// Value from the start messages handed to the UI and to the free-game fly animation.
        /// </summary>
        private int _freeGameOverride;          // free game times get
        private int[] _curShowData;           // all symbol data

        /// <summary>
        /// Bet values from the table info; bet controls send indexes into this array, and a null
        /// array blocks bet changes.
        /// </summary>
        private int[] _iBetArray;            // bet value array
        private enPlayerState _curPlayerStatus;  // Player status
        private bool _bHaveSmallGame;  // small game
        /// <summary>
        /// Set when the server asks this player to leave while the board is still busy; OnDropOver
        /// opens the lobby once the drop ends.
        /// </summary>
        private bool _bKnickFromServerForGetoutAfterScroll;   // out after scroll for killed by server
        /// <summary>
        /// Win total of the latest round, shown and checked for a positive value when the drop
        /// ends.
        /// </summary>
        private long _curTotalWin;           // last win store
        private int _curBetCount;        // current bet count
        /// <summary>
        /// Time.time deadline for the next automatic spin; -1 means nothing is scheduled.
        /// </summary>
        private float _fAutoNextTime;         // Auto Next Game time
        /// <summary>
        /// The exit confirmation box; non-null means it is open, and a second back press closes it
        /// instead of opening another.
        /// </summary>
        private GameObject _gTuichuBox;
        private int _curGameSymbol = -1;          // current Game symbol
        private int _willGameSymbol = -1;          // next Game symbol
        private enGameState _curGameStatus = enGameState.enGameState_Init;   // Game status
        /// <summary>
        /// Starts true and is recomputed from the first room member on room entry; controls spin
        /// button visibility and whether starts can be sent.
        /// </summary>
        private bool _bIsPlayByMyself = true;  // current Game is played by myself or others
        /// <summary>
        /// Reason text from the leave message, localized and shown when OpenLobby switches to the
        /// home state.
        /// </summary>
        private string _sKnickReason = string.Empty;         // 当前游戏局是否是被踢出之前玩的
        #endregion

        #region Public Function
        /// <summary>
        /// Only payloads whose runtime type is exactly GameProtoMessage are handled; types are
        /// compared by equality, so derived types are ignored as well.
        /// </summary>
        private void OnPlayControlNotify(int nModuleType, object nParam)
        {
            if (nParam.GetType() != typeof(GameProtoMessage))
            {
                return;
            }
            GameProtoMessage tmpMsg = (GameProtoMessage)nParam;
            // 判断消息是否过时
            if (ProcessNeedPassMap(tmpMsg))
            {
                return;
            }

            // Reached only after the sequence check accepted the message or the command carries no
            // sequence.
            DealPlayerControlNotify(tmpMsg);
        }
        #endregion

        #region Private Function
        /// <summary>
        /// Initializes each child script before subscribing to its events, then registers the
        /// global listeners and builds the room from the enter body the lobby already holds.
        /// </summary>
        public void MyStart()
        {
            m_MidSpriteScp.Init();
            m_MidSpriteScp.onDropOver += OnDropOver;
            m_MidSpriteScp.onSpriteExplosion += OnExplosion;
            m_MidSpriteScp.onDropStatusChange += onDropStatusChange;

            m_SpinButtonScp.Init();
            m_SpinButtonScp.onSortClick += onSortClick;
            m_SpinButtonScp.onLongClick += onLongClick;

            m_SpinButtonScpV.Init();
            m_SpinButtonScpV.onSortClick += onSortClick;
            m_SpinButtonScpV.onLongClick += onLongClick;

            m_UIScp.Init();
            m_UIScp.onBackEvent += OnBackEvent;
            m_UIScp.onBetChangeByMenuEvent += onBetChangeByMenuEvent;
            m_UIScp.onBetChangeBySideBtnEvent += onBetChangeBySideBtnEvent;

            GameID = "21";
            // Empties the lobby's stored broadcast messages on entering this room.
            LMMonoSingleton<LobbyManager>.GetInstance().GetBroadcastMsgs().Clear();
            // 收到消息进入房间
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EVENT_PLAY_CONTROL, OnPlayControlNotify);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EVENT_ROOM_ENTER, EnterReflush);

            // Builds the room right away; later enter events rebuild it through EnterReflush.
            RoomEnterResponse();
            if (m_WhrilScp != null)
            {
                m_WhrilScp.AddHandFunction(UpdateSpin);
            }
        }
        private void UpdateSpin(UIWhirlScp.Type mDataType)
        {
            switch (mDataType)
            {
                case UIWhirlScp.Type.Horizontal: { break; }
                case UIWhirlScp.Type.Vertical: { break; }
                default: break;
            }
        }
        /// <summary>
        /// 进入房间，刷新游戏
        /// </summary>
        private void EnterReflush(int nModuleType, object nParam)
        {
            ClientProto.SC_CMD_ROOM_ENTER_body tmpRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (tmpRoomEnterBody == null)
            {
                return;
            }
            else
            {
                if (tmpRoomEnterBody.isReconnect)
                {
                    ClientProto.FixRoomInfo fixRoomInfo = tmpRoomEnterBody.roomInfo;
                    BirdsPartyProto.TableInfo gameData = JsonUtility.FromJson<BirdsPartyProto.TableInfo>(fixRoomInfo.fixRoomPrivate);
                    if (gameData.logicSeq != 0)
                    {
                        if (gameData.logicSeq == NetLogicSeq)
                        {
                            // 如果是重连回来的时候就不再 执行这个方法
                            return;
                        }
                    }
                }
                RoomEnterResponse();
            }
        }
        /// <summary>
        /// 小游戏开始 - 设置基础数据
        /// </summary>
        /// <param name="tBody"></param>
        private void SmallGameStart(BirdsPartyProto.SC_SUBS_GAME_SMALLGAME_START tBody)
        {
            _freeGameTimes = tBody.curTotalFreeTimes - tBody.curUseFreeTimes;
            _bHaveSmallGame = tBody.bAddSmallGame;
            _curGameSymbol = tBody.curStageSymbol;
            _willGameSymbol = tBody.curStageSymbol;
            _willGameSymbolCount = tBody.curStageSymbolCnt;
            _willGameSymbolTotal = tBody.curStageSymbolTotal;
            _willGameLevel = tBody.curStage;
            _freeGameOverride = tBody.freeGameOverride;

            // Stops any running level or free-game coroutine and clears the board before the new
            // round is drawn.
            OnGameClear();
            // enter small game
            OnChangeGameStatus(enGameState.enGameState_In_SmallGame);

            m_PlayerInfoScp.OnUpdateCoin(tBody.curJetton);
            m_UIScp.OnBetChange(_curBetCount);
            // The level bar still shows the current counts; the new ones appear after SellWind.
            m_UIScp.OnLevelChange(_curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.OnFreeGameChange(tBody.curUseFreeTimes, tBody.curTotalFreeTimes);
            m_UIScp.OnFreeGameOverrideChange(tBody.freeGameOverride);

            // Columns are built for _curGameLevel, so the board matches the level the deletions
            // belong to.
            m_MidSpriteScp.SetAllSymbol(AllTransfer(tBody.allSymbol));
            CompareTheDatas(tBody.delInfo);
            // Receives the previous _curTotalWin as the running total; it is replaced with the new
            // server total only after this call, so the order matters.
            m_MidSpriteScp.SetLastedGameStatus(tBody.delInfo, tBody.iTotalWinScore, _curGameSymbol, _curTotalWin, _curBetCount);
            _curTotalWin = tBody.iTotalWinScore;
        }

        /// <summary>
        /// 改变游戏状态
        /// </summary>
        /// <param name="_nextState">next state</param>
        private void OnChangeGameStatus(enGameState _nextState)
        {
            _curGameStatus = _nextState;
            m_UIScp.OnChangeGameStatus(_nextState, _curGameLevel);
            if (_nextState == enGameState.enGameState_In_SmallGame)
            {
                m_SpinButtonScp.gameObject.SetActive(false);
                m_SpinButtonScpV.gameObject.SetActive(false);
                LMMonoSingleton<SoundManager>.GetInstance().PlayMusic(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(enSoundKey.BIRDSPARTY_BG_FREE), true);
            }
            else
            {
                m_SpinButtonScp.gameObject.SetActive(_bIsPlayByMyself);
                m_SpinButtonScpV.gameObject.SetActive(_bIsPlayByMyself);
                // Picks the music key by offset from the first level key, e.g. level 3 uses
                // BIRDSPARTY_BG_LEVEL1 + 2, so the level keys must be consecutive enum values.
                LMMonoSingleton<SoundManager>.GetInstance().PlayMusic(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(enSoundKey.BIRDSPARTY_BG_LEVEL1 + _curGameLevel - 1), true);
            }
        }

        /// <summary>
        /// 游戏开始 - 设置基础数据
        /// </summary>
        /// <param name="tBody"></param>
        private void GameStart(BirdsPartyProto.SC_SUBS_GAME_START tBody)
        {
            UnityEngine.Debug.Log("Game start -----------------");

            _bHaveSmallGame = tBody.bHaveSmallGame;
            _curTotalWin = tBody.iTotalWinScore / SceneScale;
            _curTotalWin = tBody.iTotalWinScore;
            _curBetCount = tBody.iBet;
            _curGameSymbol = tBody.curStageSymbol;
            _willGameSymbol = tBody.curStageSymbol;
            _willGameSymbolCount = tBody.curStageSymbolCnt;
            _willGameSymbolTotal = tBody.curStageSymbolTotal;
            _willGameLevel = tBody.curStage;

            _curGameLevel = tBody.lastStage;
            _freeGameOverride = tBody.freeGameOverride;

            OnGameClear();

            // update for view get total win
            m_UIScp.OnTotalChange(0);
            // enter game
            OnChangeGameStatus(enGameState.enGameState_In_CommonGame);
            // update level
            m_UIScp.OnLevelChange(_curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.OnBetChange(tBody.iBet);
            m_UIScp.showTb(tBody.periode);

            m_UIScp.OnFreeGameOverrideChange(tBody.freeGameOverride);

            m_PlayerInfoScp.OnUpdateCoin(tBody.curJetton);
            // Shown bet total is bet times scale, e.g. bet 5 in a room scaled by 10 shows 50.
            m_PlayerInfoScp.OnUpdateBetTotal(_curBetCount * SceneScale);

            m_MidSpriteScp.SetAllSymbol(AllTransfer(tBody.allSymbol));
            CompareTheDatas(tBody.delInfo);
            // Passes 0 as the previous total because a normal round starts fresh.
            m_MidSpriteScp.SetLastedGameStatus(tBody.delInfo, tBody.iTotalWinScore, _curGameSymbol, 0, _curBetCount);
        }
        /// <summary>
        /// Convert the symbol list into columns of symbols
        /// </summary>
        /// <param name="_allSymbol"></param>
        /// <returns></returns>
        private int[][] AllTransfer(BirdsPartyProto.SymbolInfo[] _allSymbol)
        {
            int columnCount = Game_21Config.GetLevelColumns(_curGameLevel);
            int[][] result = new int[columnCount][];
            if (_allSymbol != null)
            {
                // Sorts the caller's array in place, which is what makes one pass over consecutive
                // equal posx values enough to form columns.
                Array.Sort<BirdsPartyProto.SymbolInfo>(_allSymbol, CompareSymbol);
                BirdsPartyProto.SymbolInfo symbol = null;
                List<BirdsPartyProto.SymbolInfo> column = new List<BirdsPartyProto.SymbolInfo>() { _allSymbol[0] };
                int posx = _allSymbol[0].posx;
                for (int last = _allSymbol.Length - 1, i = 1; i <= last; i++)
                {
                    symbol = _allSymbol[i];
                    // The last element is always handled in the else branch so the final column is
                    // flushed after the loop.
                    if (symbol.posx == posx && i < last)
                    {
                        column.Add(symbol);
                    }
                    else
                    {
                        if (i == last)
                        {
                            column.Add(symbol);
                        }
                        // Example: (0,0)(0,1)(1,0)(1,1): at i=2 column 0 is written as a 2-cell
                        // array and a new column starts with (1,0); at i=3, the last index, (1,1)
                        // is added and column 1 is written.
                        result[posx] = new int[column[column.Count - 1].posy + 1];
                        column.ForEach(item => result[item.posx][item.posy] = item.symbol);
                        column.Clear();
                        column.Add(symbol);
                        posx = symbol.posx;
                    }
                }
                column.Clear();
            }
            // On the top level the columns are rotated left by one, e.g. [A,B,C,D,E,F] becomes
            // [B,C,D,E,F,A], with the old first column copied to the end.
            if (_curGameLevel == Game_21Config.iMaxLevel)
            {
                int[] first = result[0].Clone() as int[];
                int to = 0;
                int from = 1;
                while (from < columnCount)
                {
                    result[to++] = result[from++];
                }
                result[columnCount - 1] = first;
            }
            return result;
        }
        /// <summary>
        /// Orders symbols by posx, then by posy, giving the column-major order AllTransfer needs.
        /// </summary>
        private static int CompareSymbol(BirdsPartyProto.SymbolInfo _a, BirdsPartyProto.SymbolInfo _b)
        {
            if (_a.posx < _b.posx)
            {
                return -1;
            }
            if (_a.posx > _b.posx)
            {
                return 1;
            }
            if (_a.posy < _b.posy)
            {
                return -1;
            }
            if (_a.posy > _b.posy)
            {
                return 1;
            }
            return 0;
        }
        /// <summary>
        /// On the last level the deleted symbols are shifted one column to the left
        /// </summary>
        /// <param name="delInfos"></param>
        private void CompareTheDatas(BirdsPartyProto.DelSymbolList[] delInfos)
        {
            
            if (_curGameLevel != Game_21Config.iMaxLevel)
            {
                return;
            }
            if(delInfos==null)
            {
                return;
            }
            foreach (var item in delInfos)
            {
                foreach (var item2 in item.allPoint)
                {
                    // The compound assignment decrements first, then the result is tested: posx 3
                    // becomes 2, posx 0 becomes -1 and is replaced by 5.
                    item2.posx = ((item2.posx -= 1) < 0) ? 5 : item2.posx;
                }
            }
        }
        /// <summary>
        /// Free game symbols get 
        /// </summary>
        private void FreeGameGet()
        {
            if (_freeGameCor != null)
                StopCoroutine(_freeGameCor);
            _freeGameCor = StartCoroutine(FreeGameGetProc());
        }
        /// <summary>
        /// Level change start
        /// </summary>
        private void StartLevelChange()
        {
            if (_levelChangeCor != null)
                StopCoroutine(_levelChangeCor);
            _levelChangeCor = StartCoroutine(LevelChangeProc());
        }
        /// <summary>
        /// Level 切换协程
        /// </summary>
        /// <returns></returns>
        IEnumerator LevelChangeProc()
        {
            m_SpinButtonScp.ChangeState(UIGame21SpinButton.enSpinState.CanNotClick);
            m_SpinButtonScpV.ChangeState(UIGame21SpinButton.enSpinState.CanNotClick);
            yield return new WaitForSeconds(Game_21Config.fLevelChangeTime);

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(enSoundKey.BIRDSPARTY_LEVEL_CHANGE));
            float fPlayerScore = m_MidSpriteScp.GetTotalScore();
            fPlayerScore = Game_21Config.GetLevelColumns(_curGameLevel) * fPlayerScore;
            yield return m_UIScp.CoroutineDoLvelWin(_curGameLevel, fPlayerScore);
            yield return m_UIScp.CoroutineDoLvelRoll(_curGameLevel, _willGameLevel);
            SellWind();
            // Re-applies the current status so music and button visibility match the newly
            // committed level.
            OnChangeGameStatus(_curGameStatus);
            OnUpdateLevel(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.OnLevelChange(_curGameSymbolCount, _curGameSymbolTotal);
            // Moving to level 1 also clears the board symbols before play resumes.
            if (_willGameLevel == 1)
            {
                yield return m_MidSpriteScp.CoroutineDoClearSymbol();    
            }

            OnChangeRollStatus(false);
            // Cleared before OnGameClear so that call does not stop this coroutine through its own
            // handle.
            _levelChangeCor = null;
            OnGameClear();
        }
        /// <summary>
        /// 检查是否需要撤销游戏局
        /// </summary>
        /// <param name="_iSeq"></param>
        /// <returns></returns>
        private bool ProcessNeedRevertGame(int _iSeq)
        {
            Debug.LogError("ISEQ:" + _iSeq + ":" + NetLogicSeq);
            if (NetLogicSeq != _iSeq && NetLogicSeq != (_iSeq - 1) && NetLogicSeq != (_iSeq - 2))
            {
                Debug.LogError("ProcessNeedRevertGame:" + _iSeq + ":" + NetLogicSeq);
                NetLogicSeq = -1;
                WsNetMgr.SetLastSendHeartBeatTime(Time.realtimeSinceStartup + 2.0f);
                WsNetMgr.SendSceneRevert();
                return true;
            }
            else
            {
                NetLogicSeq = _iSeq;
                return false;
            }
        }

        /// <summary>
        /// 玩家退出
        /// </summary>
        private void GameLeave(BirdsPartyProto.SC_SUBS_LEAVE tBody)
        {
            // other leave
            if (tBody.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
            {
                OnChangeUserStatusUI(enPlayerState.enPlayerState_Init, string.Empty);
                m_UIScp.OnTotalChange(0);
                m_UIScp.OnBetChange(_curBetCount);
                OnChangePlayer(true);
            }
            else
            {
                // Closes the exit confirmation and the loading panel shown by LeaveGameRoom,
                // whatever the result.
                MLPanelMgr.Close(MLPanelMgr.MessageBox);
                _gTuichuBox = null;

                MLPanelMgr.Close(MLPanelMgr.Loading);

                // 自己退出成功
                if (tBody.result)
                {
                    // The coin balance is only updated when jetton is above -999999999.
                    if (tBody.jetton > -999999999)
                    {
                        // 修改退出时候玩家现有钱数
                        LMMonoSingleton<LoginManager>.GetInstance().SetTwoCoin(tBody.jetton);
                    }

                    _sKnickReason = tBody.reason;

                    // An observer returns to the lobby at once.
                    if (!_bIsPlayByMyself)
                    {
                        OpenLobby();
                    }
                    else
                    {
                        // 滚动中断线 是不退出的
                        if (m_MidSpriteScp.GetCurStatus() != UIGame21MidSprite.enMidSpriteStatus.Default
                            && _curGameStatus == enGameState.enGameState_In_CommonGame)
                        {
                            _bKnickFromServerForGetoutAfterScroll = true;
                        }
                        else
                        {
                            if (tBody.bMustOut)
                            {
                                OpenLobby();
                            }
                            else
                            {
                                _bKnickFromServerForGetoutAfterScroll = true;
                            }
                        }
                    }
                }
                // 退出失败
                else
                {
                    // On a failed leave the server's reason is shown as a tip and the player
                    // stays.
                    GameManager.ShowMessage(tBody.reason, GameManager.MessageType.enType_Tip, string.Empty);
                }
            }
        }
        /// <summary>
        /// 退出房间
        /// </summary>
        public void LeaveGameRoom()
        {
            LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(GameFunc.enFunc_BirdParty);
            MLPanelMgr.Show(MLPanelMgr.Loading, false);

            string data = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY() { cmd = (int)ProtoIndexes.CMD_ROOM_BACKLOBBY });
            WsNetMgr.Send(data, false);
        }

        /// <summary>
        /// 回到大厅
        /// </summary>
        private void OpenLobby()
        {
            if (MainRoot.GetCurGameState() == "CStateGame")
            {
                MainRoot.ChangeCtrl("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().ShowLeaveRoomReason(GameManager.GetLocalizeMessage(_sKnickReason));
            }
        }

        /// <summary>
        /// Sets Instance before MyStart is called.
        /// </summary>
        void Awake()
        {
            Instance = this;
        }

        /// <summary>
        /// Removes each handler MyStart added; the notifier is checked for null so removal is
        /// skipped when no instance is returned.
        /// </summary>
        void OnDestroy()
        {
            m_MidSpriteScp.onDropOver -= OnDropOver;
            m_MidSpriteScp.onSpriteExplosion -= OnExplosion;
            m_MidSpriteScp.onDropStatusChange -= onDropStatusChange;

            m_SpinButtonScp.onSortClick -= onSortClick;
            m_SpinButtonScp.onLongClick -= onLongClick;

            m_SpinButtonScpV.onSortClick -= onSortClick;
            m_SpinButtonScpV.onLongClick -= onLongClick;

            m_UIScp.onBackEvent -= OnBackEvent;
            m_UIScp.onBetChangeByMenuEvent -= onBetChangeByMenuEvent;
            m_UIScp.onBetChangeBySideBtnEvent -= onBetChangeBySideBtnEvent;

            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(EVENT_PLAY_CONTROL, OnPlayControlNotify);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(EVENT_ROOM_ENTER, EnterReflush);
            }
            if (m_WhrilScp != null)
            {
                m_WhrilScp.RemoveHandFunction(UpdateSpin);
            }
        }
        #endregion

        #region Originally Wind
        /// <summary>
        /// Runs when the board finishes dropping; the common and init branches update wins and then
        /// choose between exiting, entering the free game, changing level or re-enabling spin,
        /// while the small-game branch ends the free game or schedules the next free spin.
        /// </summary>
        private void OnDropOver()
        {
            OnGameClear();
            // Uses the counts from before SellWind, so the progress markers show the state the
            // drop ended in.
            OnUpdateLevel(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.OnWinChange(_curTotalWin);

            if (_curGameStatus == enGameState.enGameState_Init
                || _curGameStatus == enGameState.enGameState_In_CommonGame)
            {
                m_PlayerInfoScp.StopUpdateCoin(true);
                m_PlayerInfoScp.OnUpdateWinTotal(_curTotalWin * SceneScale);
                if (_curTotalWin > 0)
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(enSoundKey.BIRDSPARTY_BET_ADD));
                }

                // The deferred exit is only checked in this branch, after the win has been shown.
                if (_bKnickFromServerForGetoutAfterScroll)
                {
                    OpenLobby();
                    return;
                }

                if (_bHaveSmallGame)
                {
                    FreeGameGet();
                }
                else
                {
                    // A level change commits the "will" values at the end of LevelChangeProc;
                    // without one they are committed here directly.
                    if (_willGameLevel != _curGameLevel)
                    {
                        StartLevelChange();
                    }
                    else
                    {
                        SellWind();

                        OnUpdateLevel(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
                        OnChangeRollStatus(false);
                    }
                }
            }
            else if (_curGameStatus == enGameState.enGameState_In_SmallGame)
            {
                // Ends the free game only when no spins remain and no further small game was
                // granted; otherwise commits and lets OnChangeRollStatus schedule the next
                // automatic spin.
                if (_freeGameTimes == 0 && !_bHaveSmallGame)
                {
                    FreeGameStop();
                }
                else
                {
                    SellWind();
                    OnUpdateLevel(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
                    OnChangeRollStatus(false);
                }
            }
        }
        /// <summary>
        /// Change bet
        /// </summary>
        /// <param name="_index">down = -1 -- up = 1 </param>
        private void onBetChangeBySideBtnEvent(int _index)
        {
            if (!CanChangeBet())
            {
                return;
            }

            int chneiji = _curBetCount;
            int iii = 0;
            {
                for (iii = 0; iii < _iBetArray.Length; ++iii)
                {
                    if (chneiji == _iBetArray[iii])
                    {
                        break;
                    }
                }
            }

            iii += _index;
            while (iii < 0)
            {
                iii += _iBetArray.Length;
            }
            while (iii >= _iBetArray.Length)
            {
                iii -= _iBetArray.Length;
            }

            // Only the request is sent; _curBetCount changes when the server's bet broadcast
            // reaches GameRefreshBetData.
            SendMsgBetChanged(iii);
        }
        /// <summary>
        /// Menu picks send the index directly; an index outside the bet array is ignored.
        /// </summary>
        private void onBetChangeByMenuEvent(int _index)
        {
            if (!CanChangeBet())
            {
                return;
            }

            if (_index < 0 || _iBetArray.Length <= _index)
            {
                return;
            }
            SendMsgBetChanged(_index);
        }
        private void OnBackEvent()
        {
            UIEscOnClick();
        }
        /// <summary>
        /// Spin when another player is playing
        /// </summary>
        private void OnOtherPlayerSpin()
        {
            if (_bIsPlayByMyself)
            {
                return;
            }
            onSortClick();
        }
        /// <summary>
        /// short click
        /// state code
        /// </summary>
        private void onSortClick()
        {
            if (m_MidSpriteScp.GetCurStatus() == UIGame21MidSprite.enMidSpriteStatus.Default
                && _curGameStatus != enGameState.enGameState_In_SmallGame
                && m_SpinButtonScp.GetCurState() != UIGame21SpinButton.enSpinState.CanNotClick)
            {
                if (SendMsgGameStart())
                {
                    LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(enSoundKey.BIRDSPARTY_BUTTON_SPIN));
                    m_SpinButtonScp.ChangeState(UIGame21SpinButton.enSpinState.CanNotClick);
                    m_SpinButtonScpV.ChangeState(UIGame21SpinButton.enSpinState.CanNotClick);
                }
            }
        }
        /// <summary>
        /// long click
        /// </summary>
        /// <param name="_state"></param>
        private void onLongClick(UIGame21SpinButton.enSpinLongState _state)
        {
            if (_curGameStatus != enGameState.enGameState_In_SmallGame)
            {
                if (_state == UIGame21SpinButton.enSpinLongState.LongStatus)
                {
                    SendMsgGameStart();
                }
            }
        }
        /// <summary>
        /// Sends a start with the current bet and bumps NetLogicSeq, so e.g. 5 becomes 6 and the
        /// server's start reply with sequence 6 is accepted; returns false without sending when
        /// another player is playing.
        /// </summary>
        private bool SendMsgGameStart()
        {
            if (!_bIsPlayByMyself)
            {
                return false;
            }
            BirdsPartyProto.CS_SUBS_GAME_START tData = new BirdsPartyProto.CS_SUBS_GAME_START() { LineCount = 0, iBet = _curBetCount, bIsAuto = false };
            int sub = 1;
            string jsonStr = JsonUtility.ToJson(tData);
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GameID, sub, jsonStr);

            IncreaseNetLogicSeq();
            // Clears any pending automatic spin so Update does not send a second start for this
            // round.
            _fAutoNextTime = -1f;
            return true;
        }

        /// <summary>
        /// Start request sent with an empty body during the free game, driven from Update; it also
        /// bumps NetLogicSeq.
        /// </summary>
        private void SendMsgGameStart1()
        {
            if (!_bIsPlayByMyself)
            {
                return;
            }
            BirdsPartyProto.CS_SUBS_GAME_START tData = new BirdsPartyProto.CS_SUBS_GAME_START();
            int sub = 2;
            string jsonStr = JsonUtility.ToJson(tData);
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GameID, sub, jsonStr);

            IncreaseNetLogicSeq();
        }
        private void IncreaseNetLogicSeq()
        {
            NetLogicSeq = NetLogicSeq + 1;
        }
        /// <summary>
        /// 进入房间 - 初始化房间数据
        /// </summary>
        private void RoomEnterResponse()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body tmpRoomEnterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            
            if (tmpRoomEnterBody == null)
            {
                return;
            }
            else
            {
                OnGameClear();
                ClientProto.FixRoomInfo fixRoomInfo = tmpRoomEnterBody.roomInfo;
                if (fixRoomInfo==null)
                {
                 Debug.LogError("RoomInfo is null !!");

                }
                string RoomInfoData = fixRoomInfo.fixRoomPrivate;

                if (RoomInfoData == null)
                {
                    Debug.LogError("fixRoomPrivate is null!!");
                }
                BirdsPartyProto.TableInfo gameData = JsonUtility.FromJson<BirdsPartyProto.TableInfo>(RoomInfoData);
                // Assumed true here so the first OnChangeGameStatus shows the spin buttons; it is
                // replaced from the member list below.
                _bIsPlayByMyself = true;
                NetLogicSeq = gameData.logicSeq;
                // roomType 0 is treated as scale 1 so bet and win products never become 0.
                SceneScale = gameData.roomType == 0 ? 1 : gameData.roomType;
                _curBetCount = gameData.betCnt;
                _bHaveSmallGame = false;
                _curGameLevel = gameData.stageInfo.curStage;
                _curGameSymbol = gameData.stageInfo.curStageSymbol;
                _curGameSymbolCount = gameData.stageInfo.curStageSymbolCnt;
                _curGameSymbolTotal = gameData.stageInfo.curStageSymbolTotal;
                _bKnickFromServerForGetoutAfterScroll = false;
                _iBetArray = gameData.betArry;
                // Outside the free game the stored counts are normalized so an overflowing count
                // becomes a higher level.
                if (gameData.gameStatus != enGameState.enGameState_In_SmallGame)
                {
                    SetRollPosBaseRB(ref _curGameLevel, ref _curGameSymbolCount, _curGameSymbolTotal);
                }
                OnChangeGameStatus(gameData.gameStatus);
                if (tmpRoomEnterBody.memberlist.Length > 0)
                {
                    m_PlayerInfoScp.OnUpdatePlayInfo(tmpRoomEnterBody.memberlist[0].icon, tmpRoomEnterBody.memberlist[0].jetton, tmpRoomEnterBody.memberlist[0].name);
                    _bIsPlayByMyself = tmpRoomEnterBody.memberlist[0].id.Equals(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id);
                }

                OnChangePlayer(_bIsPlayByMyself);
                m_UIScp.showTb(gameData.gameUniqueId);
                m_UIScp.showRoomId(fixRoomInfo.roomid);
                m_UIScp.OnBetChange(_curBetCount);
                m_UIScp.OnTotalChange(0);
                m_UIScp.OnBetVisita();

                m_UIScp.OnBetChangeArray(gameData.betArry);
                m_UIScp.OnLevelChange(_curGameSymbolCount, _curGameSymbolTotal);

                // Most player states call OnChangeGameStatus again, now with the final
                // _bIsPlayByMyself, which fixes button visibility.
                OnChangeUserStatusUI((enPlayerState)gameData.playerState, gameData.sceneInfo);
                m_SpinButtonScp.ChangeState(UIGame21SpinButton.enSpinState.Defalut);
                m_SpinButtonScpV.ChangeState(UIGame21SpinButton.enSpinState.Defalut);

                // Replays the table's last sub-message so the board matches the server; it runs
                // after the UI reset above so its updates are not wiped.
                RefreshLastMessageUI(gameData.lastSubMessage);
                OnUpdateLevel(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);

                GameObject tObj = MLPanelMgr.Show(MLPanelMgr.Tips, false);
                if (tObj != null)
                {
                    UITipsPage tTipsPage = tObj.GetComponent<UITipsPage>();
                    if (tTipsPage != null)
                    {
                        // The localized tip is formatted with 1 and SceneScale as its arguments.
                        string tNoticeValue = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetString(Text.KEY_EVROLIA_OPEN_ROOM_TIPS), 1, SceneScale);
                        tTipsPage.ShowTips(tNoticeValue, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Converts consumed symbols to the number still to clear before the top level and passes
        /// it to the board; taking iMaxLevel as 5 for the example, level 2 with total 20 and count
        /// 5 gives (5-2-1)*20 + 15 = 55.
        /// </summary>
        private void OnUpdateLevel(int _level, int _countSymbol, int _totalSymbol)
        {
            _countSymbol = _totalSymbol - _countSymbol;
            int totalSybmbol = (Game_21Config.iMaxLevel - _level - 1) * _totalSymbol + _countSymbol;
            if (_curGameStatus == enGameState.enGameState_In_SmallGame)
            {
                // During the free game the board is addressed with the level one above iMaxLevel.
                _level = Game_21Config.iMaxLevel + 1;
            }
            m_MidSpriteScp.RefreshStartPos(totalSybmbol, _level);
        }

        /// <summary>
        /// Runs the free-game exit sequence through the same handle as the entry sequence, so the
        /// two never overlap.
        /// </summary>
        private void FreeGameStop() {
            if (_freeGameCor != null)
                StopCoroutine(_freeGameCor);
            _freeGameCor = StartCoroutine(FreeGameEnd());
        }
        // Free Game get
        IEnumerator FreeGameGetProc()
        {
            m_PlayerInfoScp.StopUpdateCoin(true);

            m_UIScp.OnWinChange(0);
            m_SpinButtonScp.gameObject.SetActive(false);
            m_SpinButtonScpV.gameObject.SetActive(false);
            yield return new WaitForSeconds(Game_21Config.fLevelChangeTime);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(enSoundKey.BIRDSPARTY_WIN_FREE));
            Tuple<Vector3, Vector3> tEaseData = m_MidSpriteScp.FlyEffect();
            yield return m_UIScp.CoroutineDoFreeGameOverride(_freeGameOverride, tEaseData.Item1, tEaseData.Item2);
            m_MidSpriteScp.FlyEffectFinish();

            yield return m_UIScp.CoroutineDoLvelRoll(_curGameLevel, Game_21Config.iMaxLevel + 1);

            SellWind();
            OnChangeGameStatus(enGameState.enGameState_In_SmallGame);
            OnUpdateLevel(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.OnFreeGameChange(0, 10);
            _curTotalWin = 0;

            // The status is now the small game, so this schedules the first automatic free spin.
            OnChangeRollStatus(false);
        }
        // Free Game end
        IEnumerator FreeGameEnd()
        {
            yield return new WaitForSeconds(Game_21Config.fLevelChangeTime);
            // Win Total
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(enSoundKey.BIRDSPARTY_COIN_RAINING));
            yield return m_UIScp.CoroutineDoWinTotal(_curTotalWin);
            // roll
            SetRollPosBaseRB(ref _willGameLevel, ref _willGameSymbolCount, _willGameSymbolTotal);
            yield return m_UIScp.CoroutineDoLvelRoll(Game_21Config.iMaxLevel + 1, _curGameLevel);

            OnChangeGameStatus(enGameState.enGameState_In_CommonGame);
            OnUpdateLevel(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            m_PlayerInfoScp.StopUpdateCoin(true);
            if (_curTotalWin > 0)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(enSoundKey.BIRDSPARTY_BET_ADD));
            }
            SetRollPosBaseRB(ref _willGameLevel, ref _willGameSymbolCount, _willGameSymbolTotal);

            if (_curGameLevel != _willGameLevel)
            {
                // Runs inline rather than through StartLevelChange, so _levelChangeCor stays null
                // while it executes.
                yield return LevelChangeProc();
            }
            else
            {
                SellWind();

                OnUpdateLevel(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
                m_UIScp.OnLevelChange(_willGameSymbolCount, _willGameSymbolTotal);
                OnChangeRollStatus(false);
            }
        }

        /// <summary>
        /// Sell wind 
        /// </summary>
        private void SellWind()
        {
            _curGameLevel = _willGameLevel;
            _curGameSymbol = _willGameSymbol;
            _curGameSymbolCount = _willGameSymbolCount;
            _curGameSymbolTotal = _willGameSymbolTotal;
            SetRollPosBaseRB(ref _curGameLevel, ref _curGameSymbolCount, _curGameSymbolTotal);
            return;
        }
        /// <summary>
        /// Move to the next level when the symbol count exceeds the total
        /// </summary>
        private void SetRollPosBaseRB(ref int _level, ref int _count, int _total)
        {
            _level = Mathf.Clamp(_level, 1, Game_21Config.iMaxLevel);
            if (_curGameStatus != enGameState.enGameState_In_SmallGame && _count > _total)
            {
                _level = _level + _count / _total;
                _level = _level > Game_21Config.iMaxLevel ? _level % 4 + 1 : _level;
                _count = _count % _total;
            }
        }
        /// <summary>
        /// Game clear
        /// </summary>
        private void OnGameClear()
        {
            m_MidSpriteScp.OnClear();
            m_UIScp.OnGameClear();

            if (_freeGameCor != null) {
                StopCoroutine(_freeGameCor);
                _freeGameCor = null;
            }
            if (_levelChangeCor != null) {
                StopCoroutine(_levelChangeCor);
                _levelChangeCor = null;
            }
        }
        /// <summary>
        /// Only start, free-game start, bet broadcast and balance refresh carry a sequence to
        /// check; every other command, listed or not, passes through.
        /// </summary>
        private bool ProcessNeedPassMap(GameProtoMessage _msgMessage)
        {
            bool nNeedPassMsg = false;

            switch ((enGameCmd)_msgMessage.iCmdType)
            {
                case enGameCmd.SUBS_GAME_START:
                    nNeedPassMsg = ProcessNeedRevertGame(_msgMessage.GameStartData.logicSeq);
                    break;

                case enGameCmd.SUBS_GAME_SMALLGAME_START:
                    nNeedPassMsg = ProcessNeedRevertGame(_msgMessage.SmallGameStartData.logicSeq);
                    break;

                case enGameCmd.SUBS_LEAVE:
                    break;

                case enGameCmd.SUBS_IS_ONLINE:
                    break;

                case enGameCmd.SUBS_BROAD_CHANGE_BET:
                    nNeedPassMsg = ProcessNeedRevertGame(_msgMessage.BroadChangeBetData.logicSeq);
                    break;

                case enGameCmd.SUBS_SET_AUTO_TIMES:
                    break;

                case enGameCmd.SUBS_GM_MESSAGE:
                    break;

                case enGameCmd.SUBS_QUERY_ROOM_HISTROY_DETAIL:
                    break;

                case enGameCmd.SUBS_REFRESH_BALANCE:
                    nNeedPassMsg = ProcessNeedRevertGame(_msgMessage.RefreshBalanceData.logicSeq);
                    break;

                case enGameCmd.SUBS_STOP_SHOWRESULT:
                    break;
            }
            return nNeedPassMsg;
        }
        /// <summary>
        /// Routes each accepted message to its handler; commands without a case here are ignored.
        /// </summary>
        private void DealPlayerControlNotify(GameProtoMessage _msgMessage)
        {
            GameProtoMessage tmpMsg = _msgMessage;
            switch ((enGameCmd)tmpMsg.iCmdType)
            {
                case enGameCmd.SUBS_GAME_START:
                    GameStart(tmpMsg.GameStartData);
                    break;

                case enGameCmd.SUBS_GAME_SMALLGAME_START:
                    SmallGameStart(tmpMsg.SmallGameStartData);
                    break;

                case enGameCmd.SUBS_LEAVE:
                    GameLeave(tmpMsg.LeaveData);
                    break;

                case enGameCmd.SUBS_BROAD_CHANGE_BET:
                    GameRefreshBetData(tmpMsg.BroadChangeBetData);
                    break;

                case enGameCmd.SUBS_REFRESH_BALANCE:
                    GameRefreshBalance(tmpMsg.RefreshBalanceData);
                    break;

                case enGameCmd.SUBS_STOP_SHOWRESULT:
                    break;
            }
        }
        /// <summary>
        /// Shows the running win on each explosion; for a _line above 5 that changes the counts, it
        /// explodes up to _explosionNumber progress markers counting down from (iMaxLevel - level)
        /// * total - count - 1 without going below 0, then adds _explosionNumber to the count.
        /// </summary>
        private void OnExplosion(long _tmpwin, int _line, int _explosionNumber)
        {
            m_UIScp.OnWinChange(_tmpwin);
            if (_line <= 5)
            {
                return;
            }
            if (_curGameLevel == _willGameLevel && _curGameSymbolCount == _willGameSymbolCount)
            {
                return;
            }
            if (_curGameLevel < Game_21Config.iMaxLevel)
            {
                // Taking iMaxLevel as 5, level 2, total 20, count 5 and 3 explosions mark indexes
                // 54, 53 and 52.
                int index = (Game_21Config.iMaxLevel - _curGameLevel) * _curGameSymbolTotal - _curGameSymbolCount - 1;
                for (int iExplosionIndex = 0; iExplosionIndex < _explosionNumber && index >= 0; --index, ++iExplosionIndex)
                {
                    m_MidSpriteScp.StartExplode(index, _curGameStatus == enGameState.enGameState_In_SmallGame ? Game_21Config.iMaxLevel + 1 : _curGameLevel);
                }
            }

            _curGameSymbolCount += _explosionNumber;
            m_UIScp.OnLevelChange(_curGameSymbolCount, _curGameSymbolTotal);
        }

        /// <summary>
        /// Maps the board state to a button state: idle unlocks, dropping or exploding shows the
        /// stop-scroll state, settlement shows the stop-settlement state.
        /// </summary>
        private void onDropStatusChange(UIGame21MidSprite.enMidSpriteStatus _status)
        {
            switch (_status)
            {
                case UIGame21MidSprite.enMidSpriteStatus.Default:
                    m_SpinButtonScp.ChangeState(UIGame21SpinButton.enSpinState.Defalut);
                    m_SpinButtonScpV.ChangeState(UIGame21SpinButton.enSpinState.Defalut);
                    break;
                case UIGame21MidSprite.enMidSpriteStatus.Drop:
                case UIGame21MidSprite.enMidSpriteStatus.Explosion:
                    m_SpinButtonScp.ChangeState(UIGame21SpinButton.enSpinState.StopScroll);
                    m_SpinButtonScpV.ChangeState(UIGame21SpinButton.enSpinState.StopScroll);
                    break;

                case UIGame21MidSprite.enMidSpriteStatus.Settlement:
                    m_SpinButtonScp.ChangeState(UIGame21SpinButton.enSpinState.StopSettlement);
                    m_SpinButtonScpV.ChangeState(UIGame21SpinButton.enSpinState.StopSettlement);
                    break;

                default:
                    m_SpinButtonScp.ChangeState(UIGame21SpinButton.enSpinState.Defalut);
                    m_SpinButtonScpV.ChangeState(UIGame21SpinButton.enSpinState.Defalut);
                    break;
            }
        }
        /// <summary>
        /// Sends the bet value at the index, not the index itself, and bumps NetLogicSeq so the
        /// broadcast reply passes the sequence check.
        /// </summary>
        private void SendMsgBetChanged(int _betIndex)
        {
            BirdsPartyProto.CS_SUBS_BROAD_CHANGE_BET tData = new BirdsPartyProto.CS_SUBS_BROAD_CHANGE_BET();
            tData.bet = _iBetArray[_betIndex];
            var jsonString = JsonUtility.ToJson(tData);
            int allCountLog = 10;
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GameID, allCountLog, jsonString);

            IncreaseNetLogicSeq();
        }
        /// <summary>
        /// 切换玩家
        /// </summary>
        /// <param name="_bMyself"></param>
        private void OnChangePlayer(bool _bMyself)
        {
            _bIsPlayByMyself = _bMyself;
            m_UIScp.OnChangePlayer(_bMyself);
            m_PlayerInfoScp.OnChangePlayer(_bMyself);
        }
        /// <summary>
        /// 切换玩家状态
        /// </summary>
        /// <param name="status">  enum</param>
        /// <param name="_strMessage">message_data</param>
        private void OnChangeUserStatusUI(enPlayerState status, string _strMessage)
        {
            _curPlayerStatus = status;
            switch (status)
            {
                case 0:
                case enPlayerState.enPlayerState_Init:
                    m_PlayerInfoScp.OnHidePlayInfo();
                    OnChangeGameStatus(enGameState.enGameState_In_CommonGame);
                    break;
                case enPlayerState.enPlayerState_Sit:
                    OnChangeGameStatus(enGameState.enGameState_In_CommonGame);
                    break;
                case enPlayerState.enPlayerState_Playing_CommonGame_Show:
                    OnChangeGameStatus(enGameState.enGameState_In_CommonGame);
                    break;
                case enPlayerState.enPlayerState_Playing_Small_Game_Show:
                    OnChangeGameStatus(enGameState.enGameState_In_SmallGame);
                    GameReconectSmallGameEnd(_strMessage);
                    break;
                case enPlayerState.enPlayerState_OffLine:
                    m_PlayerInfoScp.OnHidePlayInfo();
                    break;
            }
        }
        /// <summary>
        /// 退出房间 点击事件
        /// </summary>
        public void UIEscOnClick()
        {
            if (_bIsPlayByMyself && _curGameStatus == enGameState.enGameState_In_SmallGame)
            {
                OpenLeaverTipUI(LMMonoSingleton<LocManager>.GetInstance().GetString(Text.KEY_EVROLIA_FREEGAME_LEAVE_LIMIT));
                return;
            }

            if (_gTuichuBox != null)
            {
                MLPanelMgr.Close(MLPanelMgr.MessageBox);
                _gTuichuBox = null;
                return;
            }
            _gTuichuBox = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
            UIMessageBoxPage tUIMessageBoxPage = _gTuichuBox.GetComponent<UIMessageBoxPage>();
            if (tUIMessageBoxPage != null)
            {
                tUIMessageBoxPage.ShowMessageBox(
                    enMessageBoxType.enMessageBoxType_OK_CACNEL,
                    LMMonoSingleton<LocManager>.GetInstance().GetString(CommonText.KEY_NOTICE_TITLE),
                    LMMonoSingleton<LocManager>.GetInstance().GetString(CommonText.KEY_BACKPAGE_BACK_MAKESURE),
                    CloseGameRoom);
            }
        }
        /// <summary>
        /// Close Game Lobby
        /// </summary>
        /// <param name="tMsg"></param>
        private void CloseGameRoom(enMsgCallBack tMsg)
        {
            if (tMsg == enMsgCallBack.enMessageBoxResult_OK)
            {
                LeaveGameRoom();
            }
            else
            {
                MLPanelMgr.Close(MLPanelMgr.MessageBox);
                _gTuichuBox = null;
            }
        }
        /// <summary>
        /// Change roll status after a spin
        /// </summary>
        /// <param name="_bNow"></param>
        private void OnChangeRollStatus(bool _bNow)
        {
            if (_curGameStatus != enGameState.enGameState_In_SmallGame)
            {
                if (m_SpinButtonScp.GetCurLongState() == UIGame21SpinButton.enSpinLongState.LongStatus)
                {
                    m_SpinButtonScp.ChangeState(UIGame21SpinButton.enSpinState.CanNotClick);
                    m_SpinButtonScpV.ChangeState(UIGame21SpinButton.enSpinState.CanNotClick);
                }
                else
                {
                    m_SpinButtonScp.ChangeState(UIGame21SpinButton.enSpinState.Defalut);
                    m_SpinButtonScpV.ChangeState(UIGame21SpinButton.enSpinState.Defalut);
                    return;
                }
            }
            if (_bNow)
            {
                _fAutoNextTime = Time.time;
            }
            else
            {
                _fAutoNextTime = Time.time + Game_21Config.fAutoNextTime;
            }
        }
        /// <summary>
        /// Fires once per schedule: the deadline is reset to -1 before acting, then a free-game
        /// start, a long-press start or a button unlock follows.
        /// </summary>
        void Update()
        {
            if (_fAutoNextTime != -1 && _fAutoNextTime < Time.time)
            {
                _fAutoNextTime = -1;
                if (_curGameStatus == enGameState.enGameState_In_SmallGame)
                {
                    SendMsgGameStart1();
                }
                else if (m_SpinButtonScp.GetCurLongState() == UIGame21SpinButton.enSpinLongState.LongStatus)
                {
                    SendMsgGameStart();
                }
                else
                {
                    m_SpinButtonScp.ChangeState(UIGame21SpinButton.enSpinState.Defalut);
                    m_SpinButtonScpV.ChangeState(UIGame21SpinButton.enSpinState.Defalut);
                }
            }
        }

        /// <summary>
        /// Rebuilds the table's last game message and replays it through DealPlayerControlNotify
        /// without the sequence check; messages for another game id or empty text are skipped, and
        /// parse failures are logged.
        /// </summary>
        void RefreshLastMessageUI(string longmessage)
        {
            if (string.IsNullOrEmpty(longmessage))
            {
                return;
            }

            ClientProto.SC_CMD_GAME_MESSAGE tRecvMessage = JsonUtility.FromJson<ClientProto.SC_CMD_GAME_MESSAGE>(longmessage);
            if (!tRecvMessage.gameid.Equals(GameID))
            {
                return;
            }
            try {
                GameProtoMessage tmpMsg;
                tmpMsg = new GameProtoMessage();
                tmpMsg.iCmdType = tRecvMessage.subcmd;
                bool nNeed = true;
                switch ((enGameCmd)tRecvMessage.subcmd)
                {
                    case enGameCmd.SUBS_GAME_START:

                        tmpMsg.GameStartData = JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_GAME_START>(tRecvMessage.body.privatedata);
                        // A start whose lastStage differs from curStage is not replayed; otherwise
                        // only the bet, win and coin totals are refreshed before replay.
                        if (tmpMsg.GameStartData.lastStage != tmpMsg.GameStartData.curStage)
                        {
                        
                            nNeed = false;
                        }
                        else
                        {
                            m_PlayerInfoScp.OnUpdateBetTotal(_curBetCount * SceneScale);
                            m_PlayerInfoScp.OnUpdateWinTotal(tmpMsg.GameStartData.iTotalWinScore * SceneScale);

                            m_PlayerInfoScp.OnUpdateCoin(tmpMsg.GameStartData.curJetton);
                        }
                        break;

                    case enGameCmd.SUBS_GAME_SMALLGAME_START:
                        tmpMsg.SmallGameStartData = JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_GAME_SMALLGAME_START>(tRecvMessage.body.privatedata);
                            m_UIScp.OnTotalChange(tmpMsg.SmallGameStartData.iTotalWinScore);

                            // When used spins reach the total the free game is over: the message
                            // is dropped, counts normalized and the common game resumed.
                            if (tmpMsg.SmallGameStartData.curUseFreeTimes - tmpMsg.SmallGameStartData.curTotalFreeTimes>=0)
                            {
                                tmpMsg.SmallGameStartData = null;
                                nNeed = false;
                                SetRollPosBaseRB(ref _curGameLevel, ref _curGameSymbolCount, _curGameSymbolTotal);
                                OnChangeGameStatus(enGameState.enGameState_In_CommonGame);
                            }
                            else
                            {
                                m_PlayerInfoScp.OnUpdateWinTotal(tmpMsg.SmallGameStartData.iTotalWinScore * SceneScale);
                                // The shown total leaves out this round's deletions, e.g. 500 with
                                // deletions worth 100 and 50 shows 350 before the replay.
                                _curTotalWin = tmpMsg.SmallGameStartData.iTotalWinScore;
                                if (tmpMsg.SmallGameStartData.delInfo != null)
                                {
                                    // delete the symbor  that total  --- 
                                    for (int i = 0; i < tmpMsg.SmallGameStartData.delInfo.Length; ++i)
                                    {
                                        _curTotalWin -= tmpMsg.SmallGameStartData.delInfo[i].winScore;
                                    }
                                }
                                m_UIScp.OnTotalChange(_curTotalWin);

                            }
                        break;

                    case enGameCmd.SUBS_LEAVE:
                        tmpMsg.LeaveData = JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_LEAVE>(tRecvMessage.body.privatedata);
                        break;

                    case enGameCmd.SUBS_BROAD_CHANGE_BET:
                        tmpMsg.BroadChangeBetData = JsonUtility.FromJson<BirdsPartyProto.SC_SUBS_BROAD_CHANGE_BET>(tRecvMessage.body.privatedata);
                        break;
                    // Other commands are never replayed.
                    default:
                        nNeed = false;
                        break;
                }
                if (nNeed)
                {
                    DealPlayerControlNotify(tmpMsg);
                }
            } catch (Exception e)
            {
                Debug.LogError("reverce last command error! " + e.Message + " " + tRecvMessage.subcmd);
            }
        }
        /// <summary>
        /// Restore the free game scene on reconnect
        /// </summary>
        /// <param name="_strMessage">Logic return data</param>
        private void GameReconectSmallGameEnd(string _strMessage)
        {
            BirdsPartyProto.FreeGame_Scene tFreeGameData = JsonUtility.FromJson<BirdsPartyProto.FreeGame_Scene>(_strMessage);
            m_UIScp.OnTotalChange(tFreeGameData.totalWin);
            m_UIScp.OnFreeGameChange(tFreeGameData.curFreeTimes, tFreeGameData.TotalFreeTimes);
        }
        private void GameReconectCommGameEnd(string _strMessage)
        {

        }
        /// <summary>
        /// 角色余额刷新
        /// </summary>
        /// <param name="tBody"></param>
        private void GameRefreshBalance(BirdsPartyProto.SC_SUBS_REFRESH_BALANCE tBody)
        {
            m_PlayerInfoScp.OnUpdateCoin(tBody.allPacketJetton);
            m_PlayerInfoScp.StopUpdateCoin(false);
        }
        /// <summary>
        /// Shows the message in the tips panel when the panel and its page component are available.
        /// </summary>
        public void OpenLeaverTipUI(string message)
        {
            GameObject tObj = MLPanelMgr.Show(MLPanelMgr.Tips, false);
            if (tObj != null)
            {
                UITipsPage tTipsPage = tObj.GetComponent<UITipsPage>();
                if (tTipsPage != null)
                {
                    tTipsPage.ShowTips(message, 1);
                }
            }
        }
        
        /// <summary>
        /// The server-confirmed bet becomes current and the UI is refreshed.
        /// </summary>
        private void GameRefreshBetData(BirdsPartyProto.SC_SUBS_BROAD_CHANGE_BET tBody)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(enSoundKey.BIRDSPARTY_BET));
            _curBetCount = tBody.bet;
            m_UIScp.OnBetChange(_curBetCount);
            m_UIScp.OnBetVisita();
        }
        /// <summary>
        /// Bets can change only while the board is idle, no small game is pending, this player is
        /// playing and the bet array is known.
        /// </summary>
        private bool CanChangeBet()
        {
            if (m_MidSpriteScp.GetCurStatus() != UIGame21MidSprite.enMidSpriteStatus.Default)
            {
                return false;
            }
            if (_bHaveSmallGame)
            {
                return false;
            }
            if (!_bIsPlayByMyself)
            {
                return false;
            }
            if (_iBetArray == null)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
