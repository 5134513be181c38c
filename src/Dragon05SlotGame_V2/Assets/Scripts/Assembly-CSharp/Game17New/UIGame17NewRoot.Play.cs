/*
 * Runs the new five-dragon slot room page. SetUpTable reads the room-enter body, entering the slot
 * room first if needed. OnGameMessage then drops stale messages by logic sequence and hands the
 * rest to DispatchMessage. Server replies and animation callbacks move _curGameStatus between
 * common game, dragon selection, free (small) game, dragon turnover and gamble, and SetGameState
 * keeps the bet menu and jackpot panel in step. Requests go out through WsNetMgr.SendGameMessage
 * and call WaitForReply, which marks a reply as awaited until a reply handler resets it to -1.
 * Update starts auto and free spins from _fAutoNextTime, polls the jackpot pool once the table is
 * ready, and treats Escape as a leave request.
 */
using System;
using System.Collections;
using Evrolia;
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    /// <summary>
    /// 新版五龙 (1017) 房间的另一半: 页面上的部件, 进房, 游戏消息 (GEN 9), 按钮发出的请求, 自动转, 离开
    /// </summary>
    internal sealed partial class UIGame17NewRoot
    {
        [SerializeField]
        private UIGame17NewButton m_GameButtonScp;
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
        private UIWhirlScp m_WhrilScp;
        [SerializeField]
        private GameObject m_FreeLianhuaRoot;
        [SerializeField]
        private GameObject m_FreeLianhuaRootV;
        [SerializeField]
        private GameObject m_FreeMuliteRoot;
        [SerializeField]
        private GameObject m_FreeMuliteRootV;
        [SerializeField]
        private Image m_LianhuaChar;
        [SerializeField]
        private Image m_LianhuaCharV;
        [SerializeField]
        private Sprite m_PlusSpt;
        [SerializeField]
        private Sprite m_MultSpt;

        /// <summary>
        /// Set in Awake and cleared in OnDestroy only while it still points at this page.
        /// </summary>
        private static UIGame17NewRoot _instance;

        private GameObject m_RuleRoot;
        private GameObject m_SelectDragonRoot;
        private UIGame17NewSelectDragonPage m_SelectDragonPage;
        private UIGame17Gamble m_GambleScp;
        private GameObject _gTuichuBox;
        private Coroutine _jackpotTriggerCor;
        private Coroutine _freeGameShowLianhuaCor;

        // 服务器的游戏号, 逻辑序号, 选中的龙
        private int _serverGameId;
        private int _logicSeq;
        private string _sSelectWildName = string.Empty;
        /// <summary>
        /// Set true only at the end of a successful SetUpTable. Until then OnGameMessage drops
        /// every message and Update does not poll the jackpot pool.
        /// </summary>
        private bool _bTableReady;

        private GameStates _curGameStatus = GameStates.enGameState_Init;
        private PlayerStates _curPlayerStatus = PlayerStates.enPlayerState_Init;
        private bool _bIsMyPlayNow;
        private bool _bIsWhirlingNow;
        private bool _bIsTurbo;
        private bool _bIsAuto;
        private int _iAutoTimes;
        private bool _bIsAutoPasume;
        /// <summary>
        /// -1 means no automatic spin is scheduled. Otherwise it is a realtimeSinceStartup moment
        /// after which Update may start the next spin.
        /// </summary>
        private float _fAutoNextTime = -1f;
        /// <summary>
        /// The scaled Time.time at which the next pool query is due. At -1 the first query fires on
        /// the first frame after the table is ready.
        /// </summary>
        private float _fUpdateJackpotPoolTime = -1f;
        /// <summary>
        /// -1 when no reply is awaited. WaitForReply stores now plus 5 seconds, and while it holds
        /// any other value Update will not start an automatic spin.
        /// </summary>
        private float _fLocalResendOrRecetStartTime = -1f;
        private int[] _iBetAray;
        /// <summary>
        /// The server bet divided by 10, so iBet 25 becomes 2.5.
        /// </summary>
        private float _iBetCount;
        /// <summary>
        /// Defaults to 30 and is replaced only by a positive iLineCount from the room info.
        /// </summary>
        private int _iLineCount = 30;
        /// <summary>
        /// Money unit returned by GetMoneyUnit, used as the multiplier for line bet and total bet.
        /// </summary>
        private double _roomType = 1d;
        private long _lCurTotalWin;
        private long _lFreeGameTotalWin;
        private long _lGambleAmount;
        private long _lJackpotScore;
        private long _lLastServerTimestamp;
        private int _iFreeTimes;
        private int _iFreeGameAllowTimes;
        private bool _bIsFreeGameWill;
        private bool _bIsJackpotWIll;
        private bool _bIsFreeGameAdd;
        private bool _bOpenGamble = true;
        private bool _bKnickFromServerForGetoutAfterScroll;
        private string _sKnickReason = string.Empty;

        internal static UIGame17NewRoot GetInstance()
        {
            return _instance;
        }

        private void Awake()
        {
            // Set in Awake, before any Start runs, so GetInstance already answers during other
            // components' Start.
            _instance = this;
        }

        private void Start()
        {
            MyStart();
        }

        private void OnDestroy()
        {
            if (_instance == this)
            {
                _instance = null;
            }
            // Unregisters the sequence getter and both event listeners. It also closes the
            // select-dragon and rule pages, so none of them outlive this page.
            WsNetMgr.RemoveActiveSeqGetter(GetLogicSeq);
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(EventKey.GAME_MESSAGE, OnGameMessage);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(EventKey.ROOM_ENTER, OnRoomEnter);
            }
            CloseSelectDragonPage();
            MLPanelMgr.CloseGamePage(GameType.FiveDragonNew, MLPanelMgr.PageKind.RulePage, 0);
        }

        /// <summary>
        /// 自动转与免费游戏的下一局, 定时查询奖池, Esc 离开
        /// </summary>
        private void Update()
        {
            // All four conditions must hold: a time is set, it has passed on the unscaled realtime
            // clock, no spin is running, and no reply is awaited.
            if (_fAutoNextTime != -1f && _fAutoNextTime < Time.realtimeSinceStartup && !_bIsWhirlingNow && _fLocalResendOrRecetStartTime == -1f)
            {
                // A common or initial state needs auto mode on, while the free game only needs
                // remaining free spins. Resetting _fAutoNextTime first makes each schedule fire
                // once. If neither case matches, the time stays set and is tested again next
                // frame.
                if ((_curGameStatus == GameStates.enGameState_In_CommonGame || _curGameStatus == GameStates.enGameState_Init) && _bIsAuto)
                {
                    _fAutoNextTime = -1f;
                    StartSpin();
                }
                else if (_curGameStatus == GameStates.enGameState_In_SmallGame && _iFreeTimes > 0)
                {
                    _fAutoNextTime = -1f;
                    StartSpin();
                }
            }
            // Polls every JackpotPoolInterval seconds of scaled time. Any pool update also pushes
            // the next poll back by JackpotPoolDelay.
            if (_bTableReady && _fUpdateJackpotPoolTime < Time.time)
            {
                QueryJackpotPool();
                _fUpdateJackpotPoolTime = Time.time + Game17Const.JackpotPoolInterval;
            }
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                AskToLeave();
            }
        }

        #region 进房

        private void SetServerGameId(string gameId)
        {
            // TryParse leaves _serverGameId at 0 when the id is not numeric.
            int.TryParse(gameId, out _serverGameId);
        }

        internal int GetServerGameId()
        {
            return _serverGameId;
        }

        // 轮到自己玩
        internal bool IsMyPlayNow()
        {
            return _bIsMyPlayNow;
        }

        internal GameStates GetGameState()
        {
            return _curGameStatus;
        }

        private void SetSelectedDragon(string wildName)
        {
            _sSelectWildName = wildName;
        }

        // 金额单位
        internal double GetMoneyUnit()
        {
            return _roomType;
        }

        // 每线押注
        internal double GetLineBet()
        {
            return _iBetCount * GetMoneyUnit();
        }

        // 当前押注 (押注菜单标出它)
        internal float GetCurrentBet()
        {
            return _iBetCount;
        }

        // 翻龙请求接到本页; 收起翻龙和莲花
        private void ResetJackpotAndLianhua()
        {
            // Reassigned on every reset so the dragon turnover request always reaches
            // SendTurnOverDragon. The null checks allow layouts that lack some lotus or multiplier
            // roots.
            m_JackpotScp.onTurnOverDragon = SendTurnOverDragon;
            m_JackpotScp.Show(false);
            if (m_FreeLianhuaRoot != null)
            {
                m_FreeLianhuaRoot.SetActive(false);
            }
            if (m_FreeLianhuaRootV != null)
            {
                m_FreeLianhuaRootV.SetActive(false);
            }
            if (m_FreeMuliteRoot != null)
            {
                m_FreeMuliteRoot.SetActive(false);
            }
            if (m_FreeMuliteRootV != null)
            {
                m_FreeMuliteRootV.SetActive(false);
            }
        }

        /// <summary>
        /// 按进房应答摆好桌子; 还没进游戏 17 的房间 (老虎机大厅刚打开本页) 时先进房, 进房应答再打开本页
        /// </summary>
        private void SetUpTable()
        {
            // On false nothing below runs, so _bTableReady stays false and incoming game messages
            // keep being dropped.
            if (!LMMonoSingleton<LobbyManager>.GetInstance().EnterSlotGameRoom(GetServerGameId().ToString(), GameFunc.enFunc_FiveDragonNew, MLPanelMgr.Game17New))
            {
                return;
            }
            ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            Dragons5Proto.TableInfo tableInfo = JsonUtility.FromJson<Dragons5Proto.TableInfo>(enterBody.roomInfo.fixRoomPrivate);
            // The room's logic sequence is stored before any message is accepted.
            SetLogicSeq(tableInfo.logicSeq);
            _iBetAray = tableInfo.betList;
            // Bets arrive in tenths, so iBet 25 is kept as 2.5.
            _iBetCount = tableInfo.iBet / 10f;
            if (tableInfo.iLineCount > 0)
            {
                _iLineCount = tableInfo.iLineCount;
            }
            ClientProto.RoomMember me = LMMonoSingleton<LobbyManager>.GetInstance().GetSelfMember();
            // A null self member means watching. Then no player info is set, and _bIsMyPlayNow
            // keeps spin, auto, turbo, bet changes and pool polling off.
            _bIsMyPlayNow = me != null;
            if (me != null)
            {
                m_PlayerInfoScp.SetPlayer(me.name, me.coin);
            }
            m_GameTextScp.SetGameRoomIdText(enterBody.roomid);
            UIGame17Root.ShowBet(m_GameTextScp, m_PlayerInfoScp, _iBetCount, _iLineCount, GetMoneyUnit());
            m_GameButtonScp.InitBetMenuScores(_iBetAray);
            UpdateJackpotPool(tableInfo.GrandScore, tableInfo.MajorScore, tableInfo.MinorScore, tableInfo.MiniScore, true);
            // Set only after bets, lines and jackpot values are in place, and before
            // ApplyPlayerState restores any in-progress scene from sceneJson.
            _bTableReady = true;
            ApplyPlayerState((PlayerStates)tableInfo.playerState, tableInfo.sceneJson);
            RefreshButtons(true);
        }

        private void SetGameState(GameStates state)
        {
            _curGameStatus = state;
            // The bet menu button shows only in the initial or common state.
            bool common = state == GameStates.enGameState_Init || state == GameStates.enGameState_In_CommonGame;
            m_GameButtonScp.ShowBetMenuButton(common);
            // Entering dragon turnover opens the jackpot panel. Leaving it does not close the
            // panel here; HideLastRoundEffects and ResetJackpotAndLianhua do that.
            if (state == GameStates.enGameState_In_TURNOVER_DRAGON)
            {
                m_JackpotScp.Show(true);
            }
        }

        // 刷新按钮
        private void RefreshButtons(bool immediately)
        {
            // Spin is usable only when seated and not spinning. The gamble button is always hidden
            // by this refresh, and EndFreeGame shows it again when there was a win.
            m_GameButtonScp.RefreshSpinState(_bIsMyPlayNow && !_bIsWhirlingNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
            m_GameButtonScp.ShowGambleButton(false);
            if (_bIsWhirlingNow || !_bIsMyPlayNow)
            {
                m_GameButtonScp.DisableBetButtons();
            }
            else
            {
                m_GameButtonScp.EnableBetButtons();
            }
        }

        #endregion

        #region 游戏消息

        private void OnGameMessage(int eventId, object eventData)
        {
            Dragons5Message message = eventData as Dragons5Message;
            // Nothing is processed before the table is set up or for payloads that are not
            // Dragons5Message.
            if (message == null || !_bTableReady)
            {
                return;
            }
            int seq = GetMessageSeq(message);
            // A subcommand with no sequence (-1) always passes. Sequenced ones are dropped when
            // CheckNeedRevert says so. Messages that pass are dispatched as live, not replayed.
            if (seq >= 0 && CheckNeedRevert(seq))
            {
                return;
            }
            DispatchMessage(message, false);
        }

        // 消息带的逻辑序号 (不带的为 -1)
        private int GetMessageSeq(Dragons5Message message)
        {
            // Each listed subcommand reads logicSeq from its own payload field. Any other
            // subcommand returns -1 and skips the sequence check.
            switch (message.subcmd)
            {
                case (int)Dragons5SubCmd.SUBS_GAME_START:
                    return message.gameStart.logicSeq;
                case (int)Dragons5SubCmd.SUBS_GAME_SMALLGAME_START:
                    return message.smallGameStart.logicSeq;
                case (int)Dragons5SubCmd.SUBS_UPDATE_JACKPOT_POOL:
                    return message.jackpotPool.logicSeq;
                case (int)Dragons5SubCmd.SUBS_GAME_START_JACKPOT:
                    return message.startJackpot.logicSeq;
                case (int)Dragons5SubCmd.SUBS_GAME_JACKPOT_TURNOVER_DRAGON:
                    return message.turnOverDragon.logicSeq;
                case (int)Dragons5SubCmd.SUBS_GAME_SMALLGAME_SELECT_DRAGON:
                    return message.selectDragon.logicSeq;
                case (int)Dragons5SubCmd.SUBS_BROAD_CHANGE_BET:
                    return message.changeBet.logicSeq;
                case (int)Dragons5SubCmd.SUBS_GAMBLE_SELECT_START:
                    return message.gambleStart.logicSeq;
                case (int)Dragons5SubCmd.SUBS_GAMBLE_SELECT:
                    return message.gambleSelect.logicSeq;
                case (int)Dragons5SubCmd.SUBS_SET_AUTO_TIMES:
                    return message.autoTimes.logicSeq;
            }
            return -1;
        }

        // 普通一局的结果
        private void OnGameStart(Dragons5Proto.SC_SUBS_GAME_START gameStart, bool isReplay)
        {
            HideLastRoundEffects();
            _fLocalResendOrRecetStartTime = -1f;
            // Replayed results keep the stored timestamp; only live results update
            // _lLastServerTimestamp.
            if (!isReplay)
            {
                _lLastServerTimestamp = gameStart.timestamp;
            }
            long winDelta = gameStart.iTotalWinScore;
            _lCurTotalWin = gameStart.iTotalWinScore;
            _bIsFreeGameWill = gameStart.bHaveSmallGame;
            _bIsJackpotWIll = gameStart.bHaveJackPot;
            _bOpenGamble = gameStart.bOpenGamble;
            _iFreeGameAllowTimes = gameStart.rmaindSelectDragonTimes;
            // Each round result uses up one auto count while auto mode is on and the count is
            // positive.
            if (_bIsAuto && _iAutoTimes > 0)
            {
                _iAutoTimes--;
            }
            // Total bet is per-line bet times lines times unit, for example 2.5 × 30 × 1 = 75.
            m_PlayerInfoScp.SetTotalBet(Convert.ToInt64(_iBetCount * _iLineCount * GetMoneyUnit()));
            // The balance is shown before this round's win, for example curJetton 1000 with a win
            // of 200 shows 800. The win is queued with AddPendingWin only when no free game or
            // jackpot follows.
            m_PlayerInfoScp.SetCoin(gameStart.curJetton - gameStart.iTotalWinScore);
            if (!_bIsFreeGameWill && !_bIsJackpotWIll)
            {
                m_PlayerInfoScp.AddPendingWin(gameStart.iTotalWinScore);
            }
            SetGameState(GameStates.enGameState_In_CommonGame);
            // Only a RedEnvelopeTimes above 1 counts as a red-envelope round, and then the lotus
            // shows the value with a plus sign.
            bool hasRedEnvelope = gameStart.RedEnvelopeTimes > 1;
            if (hasRedEnvelope)
            {
                SetLianhuaValue(gameStart.RedEnvelopeTimes, '+');
            }
            m_ScrollWhirlScp.SetLines(ToReelColumns(gameStart.iLineBolck), hasRedEnvelope);
            m_ScrollWhirlScp.SetWinLines(gameStart.winPayLineInfo, _lCurTotalWin, winDelta);
            // The optional V reels get the same result and start before the main reels. Both use
            // the server timestamp and the turbo flag.
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.SetLines(ToReelColumns(gameStart.iLineBolck), hasRedEnvelope);
                m_ScrollWhirlScpV.SetWinLines(gameStart.winPayLineInfo, _lCurTotalWin, winDelta);
                m_ScrollWhirlScpV.StartScroll(gameStart.timestamp, _bIsTurbo);
            }
            m_ScrollWhirlScp.StartScroll(gameStart.timestamp, _bIsTurbo);
        }

        private void OnJackpotPool(Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL jackpotPool)
        {
            UpdateJackpotPool(jackpotPool.GrandScore, jackpotPool.MajorScore, jackpotPool.MinorScore, jackpotPool.MiniScore, false);
        }

        private void OnJackpotStart(Dragons5Proto.SC_SUBS_GAME_START_JACKPOT startJackpot)
        {
            _lJackpotScore = startJackpot.jackPotScore;
            _bIsJackpotWIll = true;
        }

        private void OnChangeBet(Dragons5Proto.SC_SUBS_BROAD_CHANGE_BET changeBet)
        {
            _fLocalResendOrRecetStartTime = -1f;
            // The broadcast bet is also in tenths. The bet text is refreshed and the bet menu
            // closed.
            _iBetCount = changeBet.bet / 10f;
            UIGame17Root.ShowBet(m_GameTextScp, m_PlayerInfoScp, _iBetCount, _iLineCount, GetMoneyUnit());
            m_GameButtonScp.CloseBetMenu();
        }

        private void OnGambleStart(Dragons5Proto.Gamble_Scene gambleStart)
        {
            _fLocalResendOrRecetStartTime = -1f;
            _lGambleAmount = gambleStart.GambleAmount;
            SetGameState(GameStates.enGameState_In_GAMBLE);
        }

        private void OnGambleSelect(Dragons5Proto.SC_SUBS_GAMBLE_SELECT gambleSelect)
        {
            _fLocalResendOrRecetStartTime = -1f;
            _lGambleAmount = gambleSelect.GambleAmount;
            m_PlayerInfoScp.SetTotalWin(gambleSelect.GambleAmount);
        }

        // 自动的次数 (服务器确认)
        private void OnAutoTimes(Dragons5Proto.SC_SUBS_SET_AUTO_TIMES autoTimes)
        {
            _fLocalResendOrRecetStartTime = -1f;
            // The server-confirmed count decides: zero or less turns auto off, while a positive
            // value sets the count and calls ResumeAuto(true). The buttons are refreshed in both
            // cases.
            if (autoTimes.autoTimes <= 0)
            {
                _bIsAuto = false;
                _iAutoTimes = 0;
            }
            else
            {
                _bIsAuto = true;
                _iAutoTimes = autoTimes.autoTimes;
                ResumeAuto(true);
            }
            RefreshButtons(true);
        }

        private void OnRefreshBalance(Dragons5Proto.SC_SUBS_REFRESH_BALANCE refreshBalance)
        {
            // The balance is updated and ShowCoin(false) is called.
            m_PlayerInfoScp.SetCoin(refreshBalance.allPacketJetton);
            m_PlayerInfoScp.ShowCoin(false);
        }

        // 断线回来: 免费游戏中
        private void RestoreSmallGame(string sceneJson)
        {
            Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START smallGame = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START>(sceneJson);
            if (smallGame == null)
            {
                return;
            }
            // Remaining free spins are total minus used, so 10 total with 3 used leaves 7. A null
            // parse result returns with no state changed.
            _iFreeTimes = smallGame.curTotalFreeTimes - smallGame.curUseFreeTimes;
            _iFreeGameAllowTimes = smallGame.rmaindSelectDragonTimes;
            m_GameTextScp.SetFreeGameCurrAndTotalTimesText(smallGame.curUseFreeTimes, smallGame.curTotalFreeTimes);
            ResumeAuto(false);
        }

        // 断线回来: 彩金翻龙中
        private void RestoreJackpot(string sceneJson)
        {
            Dragons5Proto.SC_SUBS_GAME_START_JACKPOT jackpot = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_START_JACKPOT>(sceneJson);
            // The jackpot score is kept only when the scene parsed to an object.
            if (jackpot != null)
            {
                _lJackpotScore = jackpot.jackPotScore;
            }
        }

        // 断线回来: 比倍中
        private void RestoreGamble(string sceneJson)
        {
            Dragons5Proto.Gamble_Scene gambleScene = JsonUtility.FromJson<Dragons5Proto.Gamble_Scene>(sceneJson);
            // The gamble amount is restored only when the scene parsed to an object.
            if (gambleScene != null)
            {
                _lGambleAmount = gambleScene.GambleAmount;
            }
        }

        #endregion

        #region 转轴与效果

        // 服务器的 15 个图案 (按列) 排成 5 列
        private int[][] ToReelColumns(int[] lineBlock)
        {
            return UIGame17Root.ToReelColumns(lineBlock);
        }

        // 转完: 赢分
        private void OnWin(long resultScore, long actualScore)
        {
            SettleWin(resultScore, actualScore);
        }

        // 新的一局前收起上一局的效果
        private void HideLastRoundEffects()
        {
            m_JackpotScp.Show(false);
            StopFrameAnimations();
            m_GameButtonScp.ShowGambleButton(false);
            m_GameButtonScp.CloseBetMenu();
        }

        private void StopFrameAnimations()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.StopAllAnimation();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.StopAllAnimation();
            }
        }

        private void UpdateJackpotPool(long grandScore, long majorScore, long minorScore, long miniScore, bool immediate)
        {
            // Every pool update, whether from a reply or from room setup, moves the next poll
            // JackpotPoolDelay seconds ahead. Both text widgets receive all four tiers.
            _fUpdateJackpotPoolTime = Time.time + Game17Const.JackpotPoolDelay;
            m_GameTextScp.SetJackpotImageText(grandScore, majorScore, minorScore, miniScore, false);
            m_GameTextScp.SetGameGrandImageText(grandScore, majorScore, minorScore, miniScore, false);
        }

        // 莲花上的数: 加几或乘几
        private void SetLianhuaValue(int value, char sign)
        {
            // '+' picks the plus sprite and 'x' or 'X' picks the multiply sprite. Any other sign
            // hides both sign images, but the value text is still set.
            Sprite sprite = sign == '+' ? m_PlusSpt : (sign == 'x' || sign == 'X') ? m_MultSpt : null;
            if (m_LianhuaChar != null)
            {
                m_LianhuaChar.gameObject.SetActive(sprite != null);
                m_LianhuaChar.sprite = sprite;
            }
            if (m_LianhuaCharV != null)
            {
                m_LianhuaCharV.gameObject.SetActive(sprite != null);
                m_LianhuaCharV.sprite = sprite;
            }
            m_GameTextScp.SetCommonGameFreeGameEnvelopeTimes(value);
        }

        private void OnPlayLianhua()
        {
            ShowLianhua(false);
        }

        private IEnumerator ShowLianhuaAfterCoinFly()
        {
            // Shows the lotus after CoinFlyDuration seconds, then clears its own coroutine handle.
            yield return new WaitForSeconds(Game17Const.CoinFlyDuration);
            ShowLianhua(true);
            _freeGameShowLianhuaCor = null;
        }

        private void OnPlayRecharged(int x, int y)
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.PlayRecharge(x, y);
            }
        }

        private void OnPlayScrollAni(int lineNum, int symbol)
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.PlayScrollLight(lineNum, Color.yellow);
            }
        }

        private void OnPlayScrollAniV(int lineNum, int symbol)
        {
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayScrollLight(lineNum, Color.yellow);
            }
        }

        private void OnPlaySound(string soundPath)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(soundPath);
        }

        #endregion

        #region 免费游戏, 彩金, 比倍

        // 转出免费游戏: 打开选龙页
        private void OnFreeGameWon(bool hasWin)
        {
            _bIsFreeGameWill = false;
            // With no dragon selections left, play goes straight into the free game. Otherwise the
            // select page is created on first use, reused afterwards, and given the remaining
            // selections.
            if (_iFreeGameAllowTimes <= 0)
            {
                SetGameState(GameStates.enGameState_In_SmallGame);
                return;
            }
            SetGameState(GameStates.enGameState_In_Select_Dragons);
            if (m_SelectDragonRoot == null)
            {
                m_SelectDragonRoot = MLPanelMgr.ShowGamePage(GameType.FiveDragonNew, MLPanelMgr.PageKind.ExtraPage, 0);
                m_SelectDragonPage = m_SelectDragonRoot.GetComponent<UIGame17NewSelectDragonPage>();
            }
            m_SelectDragonPage.SetAllowSelectTime(_iFreeGameAllowTimes);
        }

        // 选龙的动画放完: 还能选就接着选, 选完进免费游戏 (免费游戏键开始)
        private void OnSelectDragonAniDone()
        {
            // While selections remain, the page is refreshed with the count and the state stays in
            // dragon selection.
            if (_iFreeGameAllowTimes > 0)
            {
                m_SelectDragonPage.SetAllowSelectTime(_iFreeGameAllowTimes);
                return;
            }
            CloseSelectDragonPage();
            SetGameState(GameStates.enGameState_In_SmallGame);
            ShowLianhua(false);
        }

        private IEnumerator EnterJackpotAfterDelay(bool hasWin)
        {
            // Switches to dragon turnover only after DragonAniTime seconds. SetGameState then
            // opens the jackpot panel, and the won score is written to its text.
            yield return new WaitForSeconds(Game17Const.DragonAniTime);
            _bIsJackpotWIll = false;
            _curPlayerStatus = PlayerStates.enPlayerState_TurnOver_Dragon;
            SetGameState(GameStates.enGameState_In_TURNOVER_DRAGON);
            m_GameTextScp.SetJackpotWinValueText(_lJackpotScore);
            _jackpotTriggerCor = null;
        }

        // 免费游戏打完
        private void EndFreeGame()
        {
            // The free game total is shown and then reset to 0. The gamble button is offered only
            // if the last common round's win is above 0, and then the next auto spin is scheduled.
            m_GameTextScp.SetFreeGameTotalWinText(_lFreeGameTotalWin);
            m_PlayerInfoScp.ShowCoin(true);
            _lFreeGameTotalWin = 0L;
            ResetJackpotAndLianhua();
            SetGameState(GameStates.enGameState_In_CommonGame);
            m_GameButtonScp.ShowGambleButton(_lCurTotalWin > 0L);
            ScheduleNextAuto(false);
        }

        // 翻龙结束
        private void EndJackpot(long resultScore, long actualScore)
        {
            // Returns the player to the seated state, shows the result as total win, clears the
            // jackpot score, and schedules the next auto spin.
            _curPlayerStatus = PlayerStates.enPlayerState_Sit;
            m_PlayerInfoScp.SetTotalWin(resultScore);
            m_PlayerInfoScp.ShowCoin(true);
            _lJackpotScore = 0L;
            SetGameState(GameStates.enGameState_In_CommonGame);
            ScheduleNextAuto(false);
        }

        // 比倍结束
        private void EndGamble()
        {
            // Clears the gamble amount, returns to the common state, refreshes the buttons, and
            // schedules the next auto spin.
            _lGambleAmount = 0L;
            SetGameState(GameStates.enGameState_In_CommonGame);
            RefreshButtons(true);
            ScheduleNextAuto(false);
        }

        #endregion

        #region 请求

        // 请求发出后等应答
        private void WaitForReply()
        {
            // Uses the unscaled realtime clock, the same one Update compares _fAutoNextTime
            // against.
            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + 5f;
        }

        // 开始一局: 普通一局 (子命令 3), 免费游戏的一局 (子命令 2)
        private bool StartSpin()
        {
            // Refused when not seated or already spinning. States other than initial, common and
            // free game are also refused below.
            if (!_bIsMyPlayNow || _bIsWhirlingNow)
            {
                return false;
            }
            if (_curGameStatus == GameStates.enGameState_In_SmallGame)
            {
                // 免费游戏的一局
                Dragons5Proto.CS_SUBS_SET_AUTO_TIMES request = new Dragons5Proto.CS_SUBS_SET_AUTO_TIMES();
                // A free-game round sends subcommand 2 with a request whose fields are left at
                // defaults.
                WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetServerGameId().ToString(), 2, JsonUtility.ToJson(request));
                WaitForReply();
            }
            else if (_curGameStatus == GameStates.enGameState_Init || _curGameStatus == GameStates.enGameState_In_CommonGame)
            {
                SendSpin();
            }
            else
            {
                return false;
            }
            // Set only when a request was sent. It blocks further spins and disables the bet
            // buttons on the next refresh.
            _bIsWhirlingNow = true;
            return true;
        }

        // 定时查询奖池
        private void QueryJackpotPool()
        {
            // Watchers never poll the pool.
            if (!_bIsMyPlayNow)
            {
                return;
            }
            Dragons5Proto.CS_SUBS_SET_AUTO_TIMES request = new Dragons5Proto.CS_SUBS_SET_AUTO_TIMES();
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetServerGameId().ToString(), (int)Dragons5SubCmd.SUBS_QUERY_JACKPOT_POOL, JsonUtility.ToJson(request));
        }

        // Spin 键
        internal void OnSpinClick()
        {
            if (!IsMyPlayNow())
            {
                return;
            }
            // Ignored for watchers. A seated player goes through SpinOrSkip.
            SpinOrSkip();
        }

        // 免费游戏键: 开始免费游戏的一局
        internal void TryStartFreeSpin()
        {
            if (_curGameStatus == GameStates.enGameState_In_SmallGame)
            {
                // Works only in the free-game state, and the result of StartSpin is ignored.
                StartSpin();
            }
        }

        // 转动中按停时, 自动转接着排下一局
        private void ScheduleAutoAfterStop()
        {
            ScheduleNextAuto(false);
        }

        // 自动键: 正在自动就停下, 否则打开次数选择
        private bool IsAuto()
        {
            return _bIsAuto;
        }

        internal void StopAuto()
        {
            // Auto is cleared locally without a server request. Only the spin button state is
            // refreshed, not the bet buttons.
            _bIsAuto = false;
            _iAutoTimes = 0;
            PauseAuto();
            m_GameButtonScp.RefreshSpinState(_bIsMyPlayNow && !_bIsWhirlingNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
        }

        // 选了自动次数
        private void SendAutoTimes(int autoTimes)
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }
            // Nothing changes locally. Auto mode and its count change only when OnAutoTimes
            // handles the server's confirmation.
            Dragons5Proto.CS_SUBS_SET_AUTO_TIMES request = new Dragons5Proto.CS_SUBS_SET_AUTO_TIMES
            {
                autoTimes = autoTimes
            };
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GetServerGameId().ToString(), (int)Dragons5SubCmd.SUBS_SET_AUTO_TIMES, JsonUtility.ToJson(request));
            WaitForReply();
        }

        internal bool CanUseAuto()
        {
            return _bIsMyPlayNow;
        }

        internal bool CanUseTurbo()
        {
            return _bIsMyPlayNow;
        }

        // 现在能改押注
        internal bool CanChangeBet()
        {
            // Needs a seat, a bet list from the room info, no spin in progress, and the initial or
            // common state.
            return _bIsMyPlayNow && _iBetAray != null && !_bIsWhirlingNow
                && (_curGameStatus == GameStates.enGameState_Init || _curGameStatus == GameStates.enGameState_In_CommonGame);
        }

        // 比倍键
        internal void TryGamble()
        {
            if (CanGamble())
            {
                SendGambleClose();
            }
        }

        // 刷新: 出房再进 (回来时大厅按游戏号重开新版五龙)
        internal void Refresh()
        {
            // Refreshing is the same call as leaving to the lobby.
            SendBackLobby();
        }

        // 离开确认了: 回到老虎机大厅
        private void LeaveToSlotHall()
        {
            // Before leaving, the confirmation box is closed, the current function is set back to
            // the slot machine, and the last game id is cleared.
            MLPanelMgr.Close(MLPanelMgr.MessageBox);
            _gTuichuBox = null;
            LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(GameFunc.enFunc_SlotMachine);
            LMMonoSingleton<GameManager>.GetInstance().SetLastGameId(string.Empty);
            SendBackLobby();
        }

        // 离开或被请出: 回到大厅
        private void BackToLobby()
        {
            // The pending kick flag is cleared before ReturnHome.
            _bKnickFromServerForGetoutAfterScroll = false;
            ReturnHome();
        }

        private void ShowTips(string message)
        {
            // Shows the message for 1 second. Nothing happens if the tips page could not be shown.
            GameObject tips = MLPanelMgr.Show(MLPanelMgr.GetTipsKey(), false);
            if (tips != null)
            {
                tips.GetComponent<UITipsPage>().ShowTips(message, 1f);
            }
        }

        #endregion
    }
}
