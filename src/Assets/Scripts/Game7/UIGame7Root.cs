/*
 * Runs the client side of a roulette table for one room. It reads the room snapshot on entry or
 * reconnect, turns server game messages into table, button, text and sound updates, and sends the
 * player's bet actions over WsNetMgr. MyStart registers two GlobalEventNotify listeners and calls
 * UpdateRoom. HandleGameMessageEvent then checks each sequenced message against LogicSeq,
 * requesting a scene revert on a jump, before dispatching it. Stakes live in three dictionaries
 * keyed by cell id (straight numbers below 60, outside bets 60 to 80), and the chip view is
 * redrawn from them. Per-type limits come from the snapshot, so UpdateRoom must run before any
 * betting.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// Instance is set in Awake and cleared in OnDestroy, so other table scripts can reach it only
    /// while this object lives. The serialized panel scripts are called without null checks, except
    /// m_FloatingBox, so they must all be assigned in the scene.
    /// </summary>
    public class UIGame7Root : MonoBehaviour
    {
        [SerializeField]
        private UIGame7TextInfo mTextInfoScp;//文本界面管理
        [SerializeField]
        private UIGame7DataBase mDataBaseScp;
        [SerializeField]
        private UIGame7WhirlManager mWhirlMgScp;
        [SerializeField]
        private UIGame7TableChips mTableChipsScp;
        [SerializeField]
        private UIGame7TableButtons mTableButtonsScp;
        [SerializeField]
        private UIGame7Prompt mTableTipsScp;
        [SerializeField]
        private UIGame7Box mBoxInfoScp;
        [SerializeField]
        private UIGame7Resulet mResultScp;
        [SerializeField]
        private UIGame7LiveStream m_LiveStream;
        [SerializeField]
        private UIGame7FloatingBox m_FloatingBox;
        /// <summary>
        /// Detail view for one history row, taken from the Game12 namespace. SendHistoryDetail
        /// primes it with InitBefor before sending the request, and ProcessHistoryDetail fills it
        /// from the reply.
        /// </summary>
        [SerializeField]
        private Game12.UIGame12DataHistroyItem mHistoryDetail;

        /// <summary>
        /// Art-font sprites shown through ShowTips(Sprite): the bet-confirmed art, the one used by
        /// ShowTipsWithTime0, the place-bets art at game start and the start-dealing art.
        /// </summary>
        [SerializeField]
        private Sprite mArtFontBetConfirmSpt;
        [SerializeField]
        private Sprite mArtFontChipsBugouSpt;
        [SerializeField]
        private Sprite mArtFontPlaceBetsSpt;
        [SerializeField]
        private Sprite mArtFontStartdealingSpt;
        /// <summary>
        /// When true, Start calls MyStart itself. When false, MyStart must be called from outside
        /// before the table reacts to any message.
        /// </summary>
        [SerializeField]
        private bool m_NeedLocalStart = false;

        /// <summary>
        /// Event ids passed to GlobalEventNotify: game messages arrive through EventGameMessage and
        /// room snapshots through EventRoomRevert. CmdRoomBackLobby is the cmd value of the leave
        /// request built in HandleLeaveRequest.
        /// </summary>
        private const int EventGameMessage = 9;
        private const int EventRoomRevert = 14;
        private const int CmdRoomBackLobby = 32;

        /// <summary>
        /// Sub-message ids. The same numbers are compared with NotifyGameMessage.type when a
        /// message arrives, and are passed to WsNetMgr.SendGameMessage when a request goes out. The
        /// incoming and outgoing ids for one action must therefore stay equal.
        /// </summary>
        private const int SubSendBet = 1;
        private const int SubBetConfirm = 2;
        private const int SubBetUndo = 3;
        private const int SubBetClear = 4;
        private const int SubSameGame = 5;
        private const int SubBet2X = 6;
        private const int SubGameResult = 7;
        private const int SubGameStart = 8;
        private const int SubGameStopBet = 9;
        private const int SubGameDealing = 10;
        private const int SubBackLobby = 12;
        private const int SubQueryHistory = 13;
        private const int SubQueryRowHistory = 14;
        private const int SubQueryHistoryDetail = 15;
        private const int SubBetError = 16;

        /// <summary>
        /// Cell ids for outside bets, used as dictionary keys and as highlight ids in the chip
        /// view. Ranges start at the named base: Two2OneIdBegin covers 66 to 68, Head0IdNum covers
        /// 73 to 77 and Dozen1IdNum covers 78 to 80, matching the cases in
        /// TransformTypeFromIndexType.
        /// </summary>
        private const int RedRedIdNum = 60;
        private const int BlackBlackIdNum = 61;
        private const int SmallIdNum = 62;
        private const int BigIdNum = 63;
        private const int EvenIdNum = 64;
        private const int OddIdNum = 65;
        private const int Two2OneIdBegin = 66;
        private const int BigEvenIdNum = 69;
        private const int BigOddIdNum = 70;
        private const int SmallEvenIdNum = 71;
        private const int SmallOddIdNum = 72;
        private const int Head0IdNum = 73;
        private const int Dozen1IdNum = 78;

        /// <summary>
        /// Set from the room type on the first UpdateRoom after MyStart. Many conversions branch on
        /// it, because T50 numbers its cells 0 to 49 while the other tables shift the ball number
        /// down by one.
        /// </summary>
        public enTableType CurTableType = enTableType.T50;
        public static UIGame7Root Instance { get { return _instance; } }
        private static UIGame7Root _instance = null;
        /// <summary>
        /// Stake added by one click. Only SetOneChips changes it, and only with a positive value.
        /// </summary>
        public long CurOneChips { get; private set; }
        /// <summary>
        /// Shown balance. It follows server updates, is lowered by pending stakes in UpdateRoom and
        /// by confirmed stakes in ProcessConfirmBet, and is restored from CurPlayerInfo.jetton
        /// whenever unconfirmed bets are cleared.
        /// </summary>
        public long CurTotalJotten { get; private set; }
        public long CurMinBlind { get; private set; }
        public long CurMaxBlind { get; private set; }
        public long CurMinBlindForChips { get; private set; }
        /// <summary>
        /// Running sums of bet counts. ClearUnConfirmBet subtracts the unconfirmed part from
        /// CurTotalChips and clamps the result at zero. ClearAllBetEvent sets the total, confirmed
        /// and unconfirmed sums to zero.
        /// </summary>
        public long CurTotalChips { get; private set; }
        public long CurConfirmBetChips { get; private set; }
        public long CurUnConfirmChips { get; private set; }
        public long CurWinLose { get; private set; }
        public RouletteProto.historyBallLists BigballList { get; private set; }
        /// <summary>
        /// Last accepted server logic sequence. UpdateRoom sets it from the snapshot and the
        /// sequence checks advance it. It holds -1 while a scene revert is pending.
        /// </summary>
        public int LogicSeq { get; private set; }
        private long BaseOneChip = 1000;
        /// <summary>
        /// Per-bet-type arrays from the room snapshot, indexed by (int)enOddsType. Every limit
        /// check and limit tip reads them, so they stay null until UpdateRoom has run.
        /// </summary>
        public long[] CurAllBlind { get; private set; }
        public long[] CurAllMaxBlind { get; private set; }
        public long[] CurAllMinBlind { get; private set; }
        public string CurGameId { get; private set; }
        public string CurRoomId { get; private set; }
        public string CurUniqueId { get; private set; }
        /// <summary>
        /// CurErrorOddsIndex holds the bet type whose combined stake on the last saved cell fell
        /// outside its limits, or -1 when it did not. SendConfirmBet refuses to send while it is
        /// not -1.
        /// </summary>
        public float[] CurODDS { get; private set; }
        public int CurErrorOddsIndex { get; private set; }

        /// <summary>
        /// Own chair record from the snapshot. Its jetton is the balance that CurTotalJotten falls
        /// back to, and its nickname is shown in the player text.
        /// </summary>
        private RouletteProto.ChairStatus CurPlayerInfo;
        private bool IsFirst = true;
        /// <summary>
        /// Bet types whose odds are 10 or more, filled in UpdateRoom. A win on any of them plays
        /// the lucky-win sound in ProcessGameRes.
        /// </summary>
        private List<enOddsType> CurTenWinType = new List<enOddsType>();
        /// <summary>
        /// Stake per cell id: own unconfirmed stakes, own confirmed stakes, and the confirmed
        /// stakes of all players. One key may appear in several dictionaries at once, and the chip
        /// view is drawn from all three.
        /// </summary>
        private Dictionary<int, long> mUnConfirmNumberDic = new Dictionary<int, long>();
        private Dictionary<int, long> mConfirmBeNumberDic = new Dictionary<int, long>();
        private Dictionary<int, long> mTotalCofmNumberDIc = new Dictionary<int, long>();
        /// <summary>
        /// Cell ids highlighted for the last result. SetHightLight appends to it and the next
        /// ClearAllBetEvent empties it.
        /// </summary>
        private List<int> mWinGameBetDIc = new List<int>();

        /// <summary>
        /// Running highlight coroutine. It is stopped before a new one starts or when the table is
        /// cleared, and it is set back to null when it finishes.
        /// </summary>
        private Coroutine ShanshuoCor;
        private void Awake()
        {
            // Awake runs before any Start in the loaded scene, so other scripts' Start methods can
            // already reach Instance.
            _instance = this;
        }

        private void Start()
        {
            if (m_NeedLocalStart)
            {
                MyStart();
            }
        }

        public void MyStart()
        {
            // Child scripts start first, then the background music. In landscape the payout page
            // is opened. Listeners are registered before UpdateRoom reads the current snapshot.
            // CurErrorOddsIndex and IsFirst are reset so that the one-time table setup in
            // UpdateRoom runs again.
            mDataBaseScp.MyStart();
            mTableButtonsScp.MyStart();
            m_LiveStream.MyStart();
            SoundManager.Instance.PlayMusic(LMMonoSingleton<LocManager>.Instance.GetAssetAudioPath(DefaultAssetName.ROULETTE_BG), true);
            if (LMMonoSingleton<GameManager>.Instance.isLandscape)
            {
                HandleSpecialOpen();
            }
            LMMonoSingleton<GlobalEventNotify>.Instance.AddEventListener(EventGameMessage, HandleGameMessageEvent);
            LMMonoSingleton<GlobalEventNotify>.Instance.AddEventListener(EventRoomRevert, HandleRoomRevertEvent);
            CurErrorOddsIndex = -1;
            IsFirst = true;
            UpdateRoom();
            // Game messages cached in LobbyManager are dropped here without being processed, after
            // the snapshot has been applied.
            LMMonoSingleton<LobbyManager>.Instance.GetCacheGameMessages().Clear();
            mHistoryDetail.Init();
        }

        private void OnDestroy()
        {
            // GetInstanceWithoutCreate avoids creating a new GlobalEventNotify during teardown
            // just to unregister. The listeners are removed before the fields below are nulled, so
            // no handler runs against them.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(EventGameMessage, HandleGameMessageEvent);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(EventRoomRevert, HandleRoomRevertEvent);

            }

            _instance = null;

            mTextInfoScp = null;
            mDataBaseScp = null;
            mWhirlMgScp = null;
            mTableChipsScp = null;
            mTableButtonsScp = null;
            mTableTipsScp = null;
            mBoxInfoScp = null;
            mResultScp = null;

            CurPlayerInfo = null;
            mUnConfirmNumberDic = null;
            mConfirmBeNumberDic = null;
            mTotalCofmNumberDIc = null;
            CurTenWinType = null;
            mWinGameBetDIc = null;
            mHistoryDetail = null;
            ShanshuoCor = null;
            mArtFontBetConfirmSpt = null;
            mArtFontChipsBugouSpt = null;
            m_LiveStream = null;
        }


        void ProcessSameBet(RouletteProto.SC_SUBS_SEND_SAME_GAME a)
        {

            // Same-bet replies for other players are ignored. Only this player's unconfirmed set
            // is rebuilt.
            if (a.playerid.CompareTo(LoginManager.Instance.mAccountBaseInfo.id) != 0)
            {
                return;
            }
            // An error text is shown as is. An empty list shows the KEY_GAME7_PROMPT_BET_SAME
            // prompt. Otherwise the server list replaces the unconfirmed set. The total-bet text
            // is refreshed in all three cases.
            if (!string.IsNullOrEmpty(a.errorMsg))
            {
                mTableTipsScp.Show(a.errorMsg, 2f);
            }
            else if (a.newBetLists == null || a.newBetLists.Length == 0)
            {//用户没有下注
                ShowTips(LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_PROMPT_BET_SAME));
            }
            else
            {
                // Clearing first makes the server list the whole unconfirmed set instead of adding
                // to it. ClearUnConfirmBet also resets the balance from CurPlayerInfo.jetton.
                ClearUnConfirmBet();
                for (int i = 0; i < a.newBetLists.Length; i++)
                {
                    CurTotalChips += a.newBetLists[i].betCount;
                    CurUnConfirmChips += a.newBetLists[i].betCount;

                    SaveBetDicFormOneBet(true, a.newBetLists[i]);
                }
                SoundManager.Instance.PlaySound(LMMonoSingleton<LocManager>.Instance.GetAssetAudioPath(DefaultAssetName.ROULETTE_CHIPADDON));
                mTableButtonsScp.SetMidBetButtonShow();
            }
            mTextInfoScp.SetTotalBetText(CurUnConfirmChips);
        }

        private void ProcessUndoBet(RouletteProto.SC_SUBS_SEND_BET_UNDO a)
        {

            // The server sends back the full unconfirmed list that remains after the undo. The
            // local set is therefore rebuilt from that list rather than having one bet removed.
            if (a.playerid.CompareTo(LoginManager.Instance.mAccountBaseInfo.id) != 0)
            {
                return;
            }

            if (mUnConfirmNumberDic.Count == 0)
            {//用户没有下注
                ShowTips(LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_PROMPT_BET_UNDO));
                return;
            }
            ClearUnConfirmBet();
            foreach (RouletteProto.oneBet bet in a.newBetLists)
            {
                CurTotalChips += bet.betCount;
                CurUnConfirmChips += bet.betCount;
                SaveBetDicFormOneBet(true, bet);
            }

            mTextInfoScp.SetTotalBetText(CurUnConfirmChips);
            SoundManager.Instance.PlaySound(LMMonoSingleton<LocManager>.Instance.GetAssetAudioPath(DefaultAssetName.ROULETTE_CHIPADDON));
            // With nothing left at all, the start buttons return. With only confirmed stakes left,
            // the end buttons show. If unconfirmed stakes remain, the current buttons are kept.
            if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0)
            {
                mTableButtonsScp.SetStartBetButtonShow();
            }
            else if (mUnConfirmNumberDic.Count == 0)
            {
                mTableButtonsScp.SetEndBetButtonShow();
            }
            // Only the first cell whose remaining stake lies outside its type's limits gets a tip.
            // Example: with limits 100 to 5000, a cell left with 50 after the undo shows the limit
            // tip and the loop stops.
            foreach (KeyValuePair<int, long> number in mUnConfirmNumberDic)
            {
                enOddsType curBetType;
                TransformTypeFromIndexType(out curBetType, number.Key);

                if (CurAllMinBlind[(int)curBetType] > number.Value || number.Value > CurAllMaxBlind[(int)curBetType])
                {
                    ShowTipsOutOfRange(number.Key);
                    break;
                }
            }
        }



        void ProcessClearBet(RouletteProto.SC_SUBS_SEND_BET_CLEAR a)
        {

            // Clears every own unconfirmed stake once the server confirms the clear. Confirmed
            // stakes stay, and they decide whether the start or end buttons come back.
            if (a.playerid.CompareTo(LoginManager.Instance.mAccountBaseInfo.id) != 0)
            {
                return;
            }

            if (mUnConfirmNumberDic.Count == 0)
            {//用户没有下注
                ShowTips(LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_PROMPT_BET_CLEAR));
            }
            else
            {
                ClearUnConfirmBet();
                ResetPlayerInfoText();
                if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0)
                {
                    mTableButtonsScp.SetStartBetButtonShow();
                }
                else
                {
                    mTableButtonsScp.SetEndBetButtonShow();
                }
            }
        }


        /// <summary>
        /// Only unconfirmed stakes are dropped here. Confirmed stakes and the all-player totals
        /// stay drawn.
        /// </summary>
        private void ResetConfirmBet()
        {//重置默认值
            ClearUnConfirmBet();
        }


        void ProcessGameStart(RouletteProto.SC_SUBS_GAME_START a)
        {
            // A new round wipes every stake from the previous one, own and other players', and
            // hides the result panel. It then shows the new round id and opens betting.
            CurWinLose = 0;
            ClearAllBetEvent();
            ResetPlayerInfoText(false);
            mResultScp.Hide();
            CurUniqueId = a.gameUniqueId;
            mTextInfoScp.SetPeriodeText(CurUniqueId);

            print("cur waite time is " + a.waitTime);
            // waitTime is passed as both the total and the remaining time. SetGameStatus divides
            // by 1000 with integer division, so 15500 counts down from 15.
            SetGameStatus(enGameState.enGameState_bet, a.waitTime, a.waitTime, true);

            ShowTips(mArtFontPlaceBetsSpt);
            SoundManager.Instance.PlaySound(LMMonoSingleton<LocManager>.Instance.GetAssetAudioPath(DefaultAssetName.ROULETTE_PLACEYOURBETS));

            // The stream address comes with every start message, so the stream is shown again each
            // round.
            m_LiveStream.Show(a.vedioAddress, true);
        }

        void ProcessGameStopBet(RouletteProto.SC_SUBS_GAME_STOP_BET a)
        {
            // When betting closes, pending unconfirmed stakes are discarded locally. The state
            // comes from the message, and the timers are passed as 0.
            ResetConfirmBet();
            ResetPlayerInfoText(false);
            SetGameStatus(a.gameStatus, 0, 0, true);
            CurUniqueId = a.gameUniqueId;
            mTextInfoScp.SetPeriodeText(CurUniqueId);
        }

        void ProcessGameDealing(RouletteProto.SC_SUBS_GAME_DEALING a)
        {
            // Same clean-up as stop-bet. The last argument is false, but the dealing case in
            // SetGameStatus uses false on its own anyway.
            ResetConfirmBet();
            ResetPlayerInfoText(false);
            SetGameStatus(a.gameStatus, 0, 0, false);
            CurUniqueId = a.gameUniqueId;
            mTextInfoScp.SetPeriodeText(CurUniqueId);
        }

        void ProcessHistory(RouletteProto.SC_SUBS_QUERY_HISTORY a)
        {
            if (CurRoomId != CurRoomId)
            {
                return;
            }

            // Copies the reply's statistics lists into a StatisticData for the statistics page.
            // The even and big lists are set only when present, so missing ones keep
            // StatisticData's defaults.
            StatisticData sData = new StatisticData();
            if (a.bigBallList.evenLists != null)
            {
                sData.evenLst = a.bigBallList.evenLists;
            }
            if (a.bigBallList.bigLists != null)
            {
                sData.bigLst = a.bigBallList.bigLists;
            }
            sData.historys = a.bigBallList.balls;
            mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Statistic, sData);
        }

        void ProcessGameRes(RouletteProto.SC_SUBS_GAME_RESULET a)
        {

            // Applies a round result for this player. UpdateRoom also calls it with the snapshot's
            // last result, so it must work on a freshly loaded room. Results for other players are
            // ignored.
            if (a.nowPlayer.playerid.CompareTo(LoginManager.Instance.mAccountBaseInfo.id) != 0)
            {
                return;
            }

            Debug.Log("----------> process result");
            // A ball of 0 is treated as no result yet: the KEY_GAME7_RESULT_LATER prompt is shown
            // and nothing is applied.
            if (a.ball == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_RESULT_LATER));
                return;
            }

            // Own name, stakes, balance and win/lose are overwritten from nowPlayer before
            // anything is drawn, and the ball history is replaced.
            CurPlayerInfo.playerNickName = a.nowPlayer.nickName;
            CurPlayerInfo.playerid = a.nowPlayer.playerid;
            CurConfirmBetChips = a.nowPlayer.confirmBet;
            CurTotalChips = a.nowPlayer.bet;
            CurTotalJotten = a.nowPlayer.totalJetton;
            CurWinLose = a.nowPlayer.winLose;
            BigballList = a.bigBallList;
            SetGameStatus(enGameState.enGameState_result, 0, 0, false);


            // The panel shows a win when winLose is zero or more. The last flag tells whether the
            // player had a confirmed stake. The show flag needs both a confirmed stake and at
            // least one winning bet.
            mResultScp.SetResult(a.nowPlayer.winLose >= 0, a.ball, a.nowPlayer.winLose, 0 != a.nowPlayer.confirmBet);
            mResultScp.Show(a.nowPlayer.confirmBet != 0 && (a.winBet != null && a.winBet.Length > 0));
            mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Statistic, null);

            // Each ball picks its own sound by offset into DefaultAssetName. Example: ball 7 gives
            // 11 + 7 - 1 = 17.
            int sfxId = 11 + (a.ball == 0 ? 50 : a.ball) - 1;
            SoundManager.Instance.PlaySound(LMMonoSingleton<LocManager>.Instance.GetAssetAudioPath((DefaultAssetName)sfxId));

            // Winnings are added only when the player had confirmed stakes, on top of the
            // totalJetton just copied. Example: totalJetton 9700 with winning bets of 300 and 600
            // shows 10600.
            if (a.nowPlayer.confirmBet != 0)
            {
                if (a.winBet != null)
                {
                    for (int i = 0; i < a.winBet.Length; i++)
                    {
                        CurTotalJotten += a.winBet[i].winJetton;
                    }
                }

                CurPlayerInfo.jetton = CurTotalJotten;
                mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, true, 1f);
                mTextInfoScp.SetWinLose(CurWinLose);

                if (a.winBet != null && a.winBet.Length != 0)
                {
                    // One lucky-win sound plays if any winning bet's type is in CurTenWinType,
                    // otherwise the normal win sound. With no winning bets, no win sound plays.
                    bool isCongratulation = false;
                    for (int i = 0; i < a.winBet.Length; i++)
                    {
                        if (CurTenWinType.Contains(a.winBet[i].betType))
                        {
                            SoundManager.Instance.PlaySound(LMMonoSingleton<LocManager>.Instance.GetAssetAudioPath(DefaultAssetName.ROULETTE_LUCKYWIN));
                            isCongratulation = true;
                            break;
                        }
                    }
                    if (!isCongratulation)
                    {
                        SoundManager.Instance.PlaySound(LMMonoSingleton<LocManager>.Instance.GetAssetAudioPath(DefaultAssetName.ROULETTE_BETWIN));
                    }
                }
            }
            else
            {
                mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, false);
            }

            // Any highlight still running is stopped before the new ball's sequence starts, so
            // only one sequence writes to the chip view at a time.
            if (ShanshuoCor != null)
            {
                StopCoroutine(ShanshuoCor);
                ShanshuoCor = null;
            }
            ShanshuoCor = StartCoroutine(SetHightLight(a.ball));

            // Passing false refreshes the history data without calling HandleDataPageShow.
            if (mDataBaseScp.CurIsHistoryPageOpen())
            {
                SendDataRequest("历史", false);
            }
        }

        void ProcessConfirmBet(RouletteProto.SC_SUBS_SEND_BET_CONFIRM a)
        {

            // For another player's confirmation, only the all-player totals grow and that player's
            // cells are redrawn.
            if (a.playerid.CompareTo(LoginManager.Instance.mAccountBaseInfo.id) != 0)
            {
                foreach (RouletteProto.oneBet bet in a.betConfirm)
                {
                    SaveTotalConfmFromOneBet(bet);
                }
                return;
            }
            // For this player, the unconfirmed stakes are cleared and the server's confirmed list
            // is stored, each count lowering the balance. Example: with jetton 10000 and confirmed
            // bets of 200 and 300, ClearUnConfirmBet sets the balance to 10000, the loop leaves
            // 9500, and CurConfirmBetChips grows by 500.
            ClearUnConfirmBet();
            foreach (RouletteProto.oneBet bet in a.betConfirm)
            {
                CurConfirmBetChips += bet.betCount;
                CurTotalJotten -= bet.betCount;
                SaveBetDicFormOneBet(false, bet);
            }
            mTableButtonsScp.SetEndBetButtonShow();
            CurTotalChips = 0;
            // The lowered balance becomes CurPlayerInfo.jetton, so later clears of new unconfirmed
            // bets fall back to it.
            CurPlayerInfo.jetton = CurTotalJotten;
            ResetPlayerInfoText();
            ShowTips(mArtFontBetConfirmSpt);
            SoundManager.Instance.PlaySound(LMMonoSingleton<LocManager>.Instance.GetAssetAudioPath(DefaultAssetName.ROULETTE_BETCONFIRM));

            // Passing true also runs HandleDataPageShow with the history label after the request
            // is sent.
            if (mDataBaseScp.CurPageIsHistory)
            {
                SendDataRequest("历史", true);
            }
        }

        void HandleRoomRevertEvent(int eventId, object data)
        {
            // Runs after a room enter or revert event. Without a snapshot nothing happens.
            ClientProto.SC_CMD_ROOM_ENTER_body entryBody = LobbyManager.Instance.GetRoomEnterBody();
            if (entryBody == null)
            {
                return;
            }
            if (entryBody.isReconnect)
            {//断线重连
                ClientProto.FixRoomInfo roomInfo = entryBody.roomInfo;
                RouletteProto.PveRoomRouletteInfo roomInfoPrivate = JsonUtility.FromJson<RouletteProto.PveRoomRouletteInfo>(roomInfo.fixRoomPrivate);
                // On a reconnect whose snapshot carries the same nonzero sequence as LogicSeq, the
                // rebuild is skipped. Example: LogicSeq 42 with snapshot 42 returns here. A
                // snapshot sequence of 0 always rebuilds.
                if (roomInfoPrivate.gameStatus.logicSeq != 0 && roomInfoPrivate.gameStatus.logicSeq == LogicSeq)
                {
                    return;
                }
            }


            UpdateRoom();
        }


        void HandleGameMessageEvent(int eventId, object data)
        {
            // Only objects whose exact runtime type is NotifyGameMessage are accepted.
            if (data.GetType() != typeof(NotifyGameMessage))
            {
                return;
            }

            NotifyGameMessage a = (NotifyGameMessage)data;
            bool isError = false;


            // First pass: sequenced messages are checked against LogicSeq, and a requested revert
            // stops the message. History queries, history detail and back-to-lobby replies have no
            // check and always reach the second pass.
            switch (a.type)
            {
                case SubSendBet:
                    isError = ProcessNeedRevertGame(a.sC_SUBS_SEND_BET.logicSeq);
                    break;
                case SubBet2X:
                    isError = ProcessNeedRevertGame(a.sC_SUBS_SEND_BET_2X.logicSeq);
                    break;
                case SubGameStart:
                    isError = ProcessNeedRevertGame(a.sC_SUBS_GAME_START.logicSeq);
                    break;
                case SubSameGame:
                    isError = ProcessNeedRevertGame(a.sC_SUBS_SEND_SAME_GAME.logicSeq);
                    break;
                case SubBetUndo:
                    isError = ProcessNeedRevertGame(a.sC_SUBS_SEND_BET_UNDO.logicSeq);
                    break;
                case SubBetClear:
                    isError = ProcessNeedRevertGame(a.sC_SUBS_SEND_BET_CLEAR.logicSeq);
                    break;
                case SubGameStopBet:
                    isError = ProcessNeedRevertGame(a.sC_SUBS_GAME_STOP_BET.logicSeq);
                    break;
                case SubGameDealing:
                    isError = ProcessNeedRevertGame(a.sC_SUBS_GAME_DEALING.logicSeq);
                    break;
                case SubBetConfirm:
                    // Confirmations also arrive for other players. Only this player's own
                    // confirmation can trigger a revert.
                    isError = ProcessNeedRevertGameForConfirm(a.sC_SUBS_SEND_BET_CONFIRM.logicSeq, a.sC_SUBS_SEND_BET_CONFIRM.playerid);
                    break;
                case SubGameResult:
                    isError = ProcessNeedRevertGame(a.sC_SUBS_GAME_RESULT.logicSeq);
                    break;
                case SubBetError:
                    isError = ProcessNeedRevertGame(a.sC_SUBS_BET_ERROR.logicSeq);
                    break;
                default:
                    break;
            }

            if (isError)
            {
                return;
            }

            // Second pass: each type is dispatched to its handler. Unknown types are ignored.
            switch (a.type)
            {
                case SubSendBet:
                    ProcessBet(a.sC_SUBS_SEND_BET);
                    break;
                case SubBet2X:
                    Process2xBet(a.sC_SUBS_SEND_BET_2X);
                    break;
                case SubBetUndo:
                    ProcessUndoBet(a.sC_SUBS_SEND_BET_UNDO);
                    break;
                case SubBetClear:
                    ProcessClearBet(a.sC_SUBS_SEND_BET_CLEAR);
                    break;
                case SubSameGame:
                    ProcessSameBet(a.sC_SUBS_SEND_SAME_GAME);
                    break;
                case SubGameStart:
                    ProcessGameStart(a.sC_SUBS_GAME_START);
                    break;
                case SubGameStopBet:
                    ProcessGameStopBet(a.sC_SUBS_GAME_STOP_BET);
                    break;
                case SubGameDealing:
                    ProcessGameDealing(a.sC_SUBS_GAME_DEALING);
                    break;
                case SubBetConfirm:
                    ProcessConfirmBet(a.sC_SUBS_SEND_BET_CONFIRM);
                    break;
                case SubGameResult:
                    ProcessGameRes(a.sC_SUBS_GAME_RESULT);
                    break;
                case SubQueryHistory:
                    ProcessHistory(a.sC_SUBS_QUERY_HISTORY);
                    break;
                case SubBackLobby:
                    ProcessLeaveGame(a.sC_SUBS_ROOM_BACKLOBBY);
                    break;
                case SubQueryRowHistory:
                    ProcessRowHistory(a.sC_SUBS_QUERY_ROW_HISTORY);
                    break;
                case SubQueryHistoryDetail:
                    ProcessHistoryDetail(a.sC_SUBS_QUERY_HISTORY_data);
                    break;
                case SubBetError:
                    ProcessBetError(a.sC_SUBS_BET_ERROR);
                    break;
                default:
                    break;

            }
        }



        void UpdateRoom()
        {
            // Rebuilds the whole table from the room-enter snapshot, whose fixRoomPrivate JSON is
            // parsed into a PveRoomRouletteInfo. Called from MyStart and on room reverts. Without
            // a snapshot it returns quietly.
            ClientProto.SC_CMD_ROOM_ENTER_body entryBody = LobbyManager.Instance.GetRoomEnterBody();
            if (entryBody == null)
            {
                return;
            }
            ClientProto.FixRoomInfo roomInfo = entryBody.roomInfo;
            if (roomInfo == null)
            {
                Debug.LogError("RoomInfo is null !!");
            }
            string roomPrivateJson = roomInfo.fixRoomPrivate;
            if (roomPrivateJson == null)
            {
                Debug.LogError("fixRoomPrivate is null!!");
            }
            RouletteProto.PveRoomRouletteInfo curGameInfo = JsonUtility.FromJson<RouletteProto.PveRoomRouletteInfo>(roomPrivateJson);

            // Title, wheel and chip layout are set only on the first call after MyStart; later
            // reverts keep the layout. Room type 2 gives T24, 3 gives T36 and 4 gives T50. Any
            // other value leaves CurTableType as it was.
            if (IsFirst)
            {
                IsFirst = false;

                enSceneStatus curScreenStatus = LMMonoSingleton<GameManager>.Instance.isLandscape
                                                    ? enSceneStatus.HorizontalScreen
                                                    : enSceneStatus.VerticalScreen;

                switch (roomInfo.roomtype)
                {
                    case 2:
                        mTextInfoScp.SetTitle(LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_24));
                        mWhirlMgScp.InitWhirl(enTableType.T24, curScreenStatus);
                        mTableChipsScp.Init(enTableType.T24);
                        CurTableType = enTableType.T24;
                        break;
                    case 3:
                        mTextInfoScp.SetTitle(LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_36));
                        mWhirlMgScp.InitWhirl(enTableType.T36, curScreenStatus);
                        mTableChipsScp.Init(enTableType.T36);
                        CurTableType = enTableType.T36;
                        break;
                    case 4:
                        mTextInfoScp.SetTitle(LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_50));
                        mWhirlMgScp.InitWhirl(enTableType.T50, curScreenStatus);
                        mTableChipsScp.Init(enTableType.T50);
                        CurTableType = enTableType.T50;
                        break;
                    default:
                        break;
                }
            }

            if (curGameInfo.gameStatus.gameStatus == enGameState.enGameState_noStart)
            {
                Debug.Log("<color=#00FF41FF>---------------------------- waite game -----------------</color>");
            }


            // CurMinBlind and CurMaxBlind are the room's overall limits shown in the limit text.
            // The per-type arrays are assigned further down.
            CurMinBlind = curGameInfo.blindMin;
            CurMaxBlind = curGameInfo.blindMax;
            BaseOneChip = curGameInfo.blindMin;
            CurAllBlind = curGameInfo.blindShow;

            LogicSeq = curGameInfo.gameStatus.logicSeq;
            CurPlayerInfo = curGameInfo.gameStatus.nowPlayer;
            // The balance starts from the snapshot value and is lowered by pending stakes below.
            CurTotalJotten = curGameInfo.gameStatus.nowPlayer.jetton;
            CurGameId = entryBody.gameid;
            CurRoomId = entryBody.roomid;

            CurConfirmBetChips = 0;
            CurUnConfirmChips = 0;
            CurWinLose = 0;
            BigballList = curGameInfo.gameStatus.bigBallList;
            mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Statistic, null);

            // Empty arrays replace missing bet lists, so the loops below can run without null
            // checks.
            if (CurPlayerInfo.notSureBetList == null)
            {
                CurPlayerInfo.notSureBetList = new RouletteProto.oneBet[0];
            }
            if (CurPlayerInfo.confirmBetLists == null)
            {
                CurPlayerInfo.confirmBetLists = new RouletteProto.oneBet[0];
            }

            // All drawn stakes are wiped before the snapshot's stakes are replayed into the
            // dictionaries.
            CurMinBlindForChips = -1;
            ClearAllBetEvent();
            mTableChipsScp.RemoveAllBlueImg();
            mTableButtonsScp.Init(curGameInfo.blindShow);

            mTextInfoScp.SetPeriodeText(curGameInfo.gameStatus.gameUniqueId);

            // Odds index i is cast to enOddsType, so the odds array is ordered by bet type. Types
            // paying 10 or more go into CurTenWinType.
            for (int i = 0; i < curGameInfo.odds.Length; i++)
            {
                if (curGameInfo.odds[i] >= 10f)
                {
                    CurTenWinType.Add((enOddsType)i);
                }

            }

            // Payout rows hold {1, odds}, and bets that the table type does not use get 0. T50
            // uses head and big/small even-odd, T24 uses red/black, dozens and big/small even-odd,
            // and T36 uses red/black and dozens. The odds indexes read are 0, 1, 2, 3, 4, 6, 7 and
            // 8.
            PayoutData data = new PayoutData()
            {
                straight = new float[] { 1, curGameInfo.odds[0] },
                smallbig = new float[] { 1, curGameInfo.odds[2] },
                evenodd = new float[] { 1, curGameInfo.odds[3] }
            };
            if (CurTableType == enTableType.T50)
            {
                data.redblack = new float[] { 1, 0 };
                data.dozen = new float[] { 1, 0 };
                data.head = new float[] { 1, curGameInfo.odds[6] };
                data.evenoddbig = new float[] { 1, curGameInfo.odds[7] };
                data.evenoddsmall = new float[] { 1, curGameInfo.odds[8] };
            }
            else
            {
                data.redblack = new float[] { 1, curGameInfo.odds[1] };
                data.dozen = new float[] { 1, curGameInfo.odds[4] };
                data.head = new float[] { 1, 0 };
                if (CurTableType == enTableType.T24)
                {
                    data.evenoddbig = new float[] { 1, curGameInfo.odds[7] };
                    data.evenoddsmall = new float[] { 1, curGameInfo.odds[8] };
                }
                else
                {
                    data.evenoddbig = new float[] { 1, 0 };
                    data.evenoddsmall = new float[] { 1, 0 };
                }
            }

            //赔率数据
            mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Payout, data);
            CurODDS = curGameInfo.odds;


            // The limit page uses the same layout with {min, max}. It is built only when both
            // limit lists exist, and unused rows are empty two-element arrays.
            if (curGameInfo.blindMinLists != null && curGameInfo.blindMaxLists != null)
            {
                PayoutData limitData = new PayoutData()
                {
                    straight = new float[] { curGameInfo.blindMinLists[0], curGameInfo.blindMaxLists[0] },
                    smallbig = new float[] { curGameInfo.blindMinLists[2], curGameInfo.blindMaxLists[2] },
                    evenodd = new float[] { curGameInfo.blindMinLists[3], curGameInfo.blindMaxLists[3] },
                };
                if (CurTableType == enTableType.T50)
                {
                    limitData.redblack = new float[2];
                    limitData.dozen = new float[2];
                    limitData.head = new float[] { curGameInfo.blindMinLists[6], curGameInfo.blindMaxLists[6] };
                    limitData.evenoddbig = new float[] { curGameInfo.blindMinLists[7], curGameInfo.blindMaxLists[7] };
                    limitData.evenoddsmall = new float[] { curGameInfo.blindMinLists[8], curGameInfo.blindMaxLists[8] };
                }
                else
                {
                    limitData.redblack = new float[] { curGameInfo.blindMinLists[1], curGameInfo.blindMaxLists[1] };
                    limitData.dozen = new float[] { curGameInfo.blindMinLists[4], curGameInfo.blindMaxLists[4] };
                    limitData.head = new float[2];
                    if (CurTableType == enTableType.T24)
                    {
                        limitData.evenoddbig = new float[] { curGameInfo.blindMinLists[7], curGameInfo.blindMaxLists[7] };
                        limitData.evenoddsmall = new float[] { curGameInfo.blindMinLists[8], curGameInfo.blindMaxLists[8] };
                    }
                    else
                    {
                        limitData.evenoddbig = new float[2];
                        limitData.evenoddsmall = new float[2];
                    }
                }
                mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Limit, limitData);
            }
            mDataBaseScp.OpenDefaultPage();

            // These arrays are set before any stake is saved below, because SaveBetDicFormOneBet
            // indexes them.
            CurAllMaxBlind = curGameInfo.blindMaxLists;
            CurAllMinBlind = curGameInfo.blindMinLists;

            // Saving own confirmed bets also feeds the all-player totals. Those totals are then
            // cleared and rebuilt from allConfirmBetLists alone, so own bets are not counted
            // twice.
            foreach (RouletteProto.oneBet bet in CurPlayerInfo.confirmBetLists)
            {
                CurConfirmBetChips += bet.betCount;
                SaveBetDicFormOneBet(false, bet);
            }
            mTotalCofmNumberDIc.Clear();
            foreach (RouletteProto.oneBet bet in curGameInfo.gameStatus.allConfirmBetLists)
            {
                SaveTotalConfmFromOneBet(bet);
            }

            // Pending unconfirmed stakes are restored only while the round is in the bet state. In
            // any other state they are left out.
            if (curGameInfo.gameStatus.gameStatus == enGameState.enGameState_bet)
            {
                foreach (RouletteProto.oneBet bet in CurPlayerInfo.notSureBetList)
                {
                    CurUnConfirmChips += bet.betCount;
                    SaveBetDicFormOneBet(true, bet);
                }
            }

            // Example: a balance of 10000 with pending bets of 200 and 100 gives CurTotalChips 300
            // and a shown balance of 9700.
            CurTotalChips = CurUnConfirmChips;
            CurTotalJotten -= CurUnConfirmChips;
            ResetPlayerInfoText(false);

            enGameState gameStatus = curGameInfo.gameStatus.gameStatus;
            bool isResultShown = false;

            // In the result state, the last result is replayed through ProcessGameRes, which sets
            // the result state itself. Without a usable last result, the table falls back to the
            // dealing state.
            if (curGameInfo.gameStatus.gameStatus == enGameState.enGameState_result)
            {
                if (curGameInfo.gameStatus.lastResult == null || curGameInfo.gameStatus.lastResult.nowPlayer == null)
                {
                    gameStatus = enGameState.enGameState_dealing;
                }
                else
                {
                    ProcessGameRes(curGameInfo.gameStatus.lastResult);
                    isResultShown = true;
                }
            }
            if (!isResultShown)
            {
                SetGameStatus(gameStatus, curGameInfo.gameStatus.curOpAllSce, curGameInfo.gameStatus.curOpRemainSec, false);
            }

            m_LiveStream.Show(curGameInfo.gameStatus.vedioAddress, true);
        }

        void ProcessBet(RouletteProto.SC_SUBS_SEND_BET a)
        {

            // Applies one accepted bet of this player. The stake is saved as unconfirmed, and the
            // server's totalJetton becomes both CurPlayerInfo.jetton and the shown balance.
            if (a.playerid.CompareTo(LoginManager.Instance.mAccountBaseInfo.id) != 0)
            {
                return;
            }
            SaveBetDicFormOneBet(true, a.bet);
            CurPlayerInfo.jetton = a.totalJetton;
            CurTotalChips += a.bet.betCount;
            CurUnConfirmChips += a.bet.betCount;
            CurTotalJotten = a.totalJetton;
            mTextInfoScp.SetTotalBetText(CurUnConfirmChips);
            mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, true);
            mTableButtonsScp.SetMidBetButtonShow();
            SoundManager.Instance.PlaySound(LMMonoSingleton<LocManager>.Instance.GetAssetAudioPath(DefaultAssetName.ROULETTE_CHIPADDON));
            // If the saved cell now breaks its type's limits, the limit tip is shown but the bet
            // stays on the table. The same text is built in ShowTipsOutOfRange and SendConfirmBet.
            if (CurErrorOddsIndex != -1)
            {
                string tmpStr = LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_CONFIRM_ERROR);
                tmpStr = string.Format(tmpStr, UIGame7Config.GetKg(CurAllMinBlind[CurErrorOddsIndex]), UIGame7Config.GetKg(CurAllMaxBlind[CurErrorOddsIndex]));
                ShowTips(tmpStr);
            }
        }

        void Process2xBet(RouletteProto.SC_SUBS_SEND_BET_2X a)
        {

            // Server reply to Send2XBet for this player. On success the unconfirmed set is
            // replaced by the doubled list. The chip sound plays in every case, including after an
            // error or an empty list.
            if (a.playerid.CompareTo(LoginManager.Instance.mAccountBaseInfo.id) != 0)
            {
                return;
            }

            if (!string.IsNullOrEmpty(a.errorMsg))
            {
                ShowTips(a.errorMsg);
            }
            else if (a.newBetLists == null || a.newBetLists.Length == 0)
            {//用户没有下注
                ShowTips(LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_PROMPT_BET_2XBET));
            }
            else
            {
                ClearUnConfirmBet();
                foreach (RouletteProto.oneBet bet in a.newBetLists)
                {
                    SaveBetDicFormOneBet(true, bet);
                    CurTotalChips += bet.betCount;
                    CurUnConfirmChips += bet.betCount;
                }
                mTextInfoScp.SetTotalBetText(CurUnConfirmChips);
            }
            SoundManager.Instance.PlaySound(LMMonoSingleton<LocManager>.Instance.GetAssetAudioPath(DefaultAssetName.ROULETTE_CHIPADDON));
        }

        void ProcessBetError(RouletteProto.SC_SUBS_BET_ERROR a)
        {
            // Shows the server's error text. A null or empty message is ignored.
            if (string.IsNullOrEmpty(a.errorMsg))
            {
                return;
            }
            ShowTips(a.errorMsg);
        }

        void ProcessLeaveGame(RouletteProto.SC_SUBS_ROOM_BACKLOBBY a)
        {

            // Handles a back-to-lobby reply for this player. On failure the reason is shown as a
            // tip.
            if (a.levelPlayerId.CompareTo(LoginManager.Instance.mAccountBaseInfo.id) != 0)
            {
                return;
            }

            if (a.result)
            {
                if (a.jetton > -999999999)
                {
                    LMMonoSingleton<LoginManager>.Instance.SetTwoCoin(a.jetton);
                }
                // The home state is entered only while MainRoot is in CStateGame. A numeric reason
                // is looked up as a LocKey. Any other non-empty reason except "0" is passed on
                // verbatim.
                if (MainRoot.GetCurGameState() == "CStateGame")
                {
                    MainRoot.ChangeCtrl("CStateHome", false);
                    LMMonoSingleton<LobbyManager>.Instance.SetStartBackRef(string.Empty);
                    if (!string.IsNullOrEmpty(a.reason) && a.reason != "0")
                    {
                        int b;
                        if (int.TryParse(a.reason, out b))
                        {
                            LMMonoSingleton<LobbyManager>.Instance.SetStartBackRef(LMMonoSingleton<LocManager>.Instance.GetString((LocKey)b));
                        }
                        else
                        {
                            LMMonoSingleton<LobbyManager>.Instance.SetStartBackRef(a.reason);
                        }
                    }
                    Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.Instance.GetStartBackRef() + ":");
                    //恢复屏幕方向
                    if (LoginManager.IsVerticalMode)
                    {
                        // GameManager.isLandscape is set from the wheel's current layout before
                        // the screen orientation is forced.
                        if (mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.HorizontalScreen)
                        {
                            LMMonoSingleton<GameManager>.Instance.isLandscape = true;
                            if (Input.deviceOrientation != DeviceOrientation.Portrait || Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
                            {
                                Screen.orientation = ScreenOrientation.LandscapeLeft;
                            }
                        }
                        else
                        {
                            LMMonoSingleton<GameManager>.Instance.isLandscape = false;
                            Screen.orientation = ScreenOrientation.Portrait;
                        }
                    }
                }
            }
            else
            {
                ShowTips(a.reason);
            }
        }

        void ProcessRowHistory(RouletteProto.SC_SUBS_QUERY_ROW_HISTORY a)
        {
            // The history page is cleared, then entries are added from the last array element back
            // to the first. Example: with three entries the order is his[2], his[1], his[0].
            mDataBaseScp.ClearData();
            //返回最近数据情况
            if (a.his != null && a.his.Length > 0)
            {
                int ii = a.his.Length - 1;
                HistoryData d = new HistoryData
                {
                    periode = a.his[ii].periode + string.Empty,
                    type = a.his[ii].type,
                    amount = a.his[ii].amount,
                    balance = a.his[ii].finalJetton,
                    roomId = a.his[ii].historyUniqueId,
                    isAdd = true
                };
                // The game label comes from the gameId string. "7" uses the room-type title, and
                // "12" and "13" use those games' titles. Any other id leaves game unset.
                if (a.his[ii].gameId.Equals(7.ToString()))
                {
                    d.game = TransformRoomType((enRoomType)a.his[ii].roomType);
                }
                else if (a.his[ii].gameId.Equals(12.ToString()))
                {
                    d.game = LocManager.Instance.GetString(LocKey.KEY_GAME12_TITLE);
                }
                else if (a.his[ii].gameId.Equals(13.ToString()))
                {
                    d.game = LocManager.Instance.GetString(LocKey.KEY_GAME13_TITLE);
                }
                mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.History, d);

                for (int i = a.his.Length - 2; i >= 0; i--)
                {
                    d = new HistoryData
                    {
                        periode = a.his[i].periode + string.Empty,
                        type = a.his[i].type,
                        amount = a.his[i].amount,
                        balance = a.his[i].finalJetton,
                        roomId = a.his[i].historyUniqueId,
                        isAdd = true
                    };
                    if (a.his[i].gameId.Equals(7.ToString()))
                    {
                        d.game = TransformRoomType((enRoomType)a.his[i].roomType);
                    }
                    else if (a.his[i].gameId.Equals(12.ToString()))
                    {
                        d.game = LocManager.Instance.GetString(LocKey.KEY_GAME12_TITLE);
                    }
                    else if (a.his[i].gameId.Equals(13.ToString()))
                    {
                        d.game = LocManager.Instance.GetString(LocKey.KEY_GAME13_TITLE);
                    }
                    mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.History, d);
                }
            }
        }


        void ProcessHistoryDetail(RouletteProto.SC_SUBS_QUERY_HISTORY_Detail d)
        {
            // A reply without a bet list leaves the detail view untouched.
            if (d.betLists == null)
            {
                return;
            }
            mHistoryDetail.SetData(d.betLists, d.ball, d.gameId);
        }

        bool ProcessNeedRevertGame(int a)
        {
            // Accepts a sequence equal to LogicSeq or one or two ahead of it, then stores it.
            // Example: with LogicSeq 10, values 10 to 12 pass. 9 or 13 sets LogicSeq to -1, moves
            // the heartbeat time 2 seconds ahead, asks for a scene revert, and makes the caller
            // drop the message. While LogicSeq is -1, only -1, 0 and 1 pass until UpdateRoom sets
            // it again.
            Debug.LogError("ISEQ:" + a + ":" + LogicSeq);
            if (LogicSeq != a && LogicSeq != a - 1 && LogicSeq != a - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + a + ":" + LogicSeq);
                LogicSeq = -1;
                WsNetMgr.SetLastSendHeartBeatTime(Time.realtimeSinceStartup + 2f);
                WsNetMgr.SendSceneRevert();
                return true;
            }
            LogicSeq = a;
            return false;
        }

        bool ProcessNeedRevertGameForConfirm(int a, string b)
        {
            // Same window as ProcessNeedRevertGame, applied only to this player's confirmation.
            // Another player's confirmation is never rejected, and its sequence is also stored as
            // LogicSeq.
            Debug.LogError("ISEQ:" + a + ":" + LogicSeq);
            if (LoginManager.Instance.mAccountBaseInfo.id.CompareTo(b) == 0 && LogicSeq != a && LogicSeq != a - 1 && LogicSeq != a - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + a + ":" + LogicSeq);
                LogicSeq = -1;
                WsNetMgr.SetLastSendHeartBeatTime(Time.realtimeSinceStartup + 2f);
                WsNetMgr.SendSceneRevert();
                return true;
            }
            LogicSeq = a;
            return false;
        }

        string TransformRoomType(enRoomType a)
        {
            // Returns the localized table title for a room type, or an empty string for any other
            // type.
            string returnVal = string.Empty;
            switch (a)
            {
                case enRoomType.enRoomType_24ball:
                    returnVal = LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_24);
                    break;
                case enRoomType.enRoomType_36ball:
                    returnVal = LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_36);
                    break;
                case enRoomType.enRoomType_50ball:
                    returnVal = LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_50);
                    break;
                default:
                    break;
            }

            return returnVal;
        }

        void ClearUnConfirmBet()
        {
            // A cell that also holds a confirmed stake is redrawn with that amount, and the other
            // cells are reset to zero. Example: CurTotalChips 200 with 500 unconfirmed gives -300,
            // clamped to 0. The balance is restored from CurPlayerInfo.jetton, so CurPlayerInfo
            // must already be set.
            foreach (KeyValuePair<int, long> a in mUnConfirmNumberDic)
            {
                if (mConfirmBeNumberDic.ContainsKey(a.Key))
                {
                    mTableChipsScp.SetOneBet(a.Key, -1, 0, mConfirmBeNumberDic[a.Key]);
                }
                else
                {
                    mTableChipsScp.SetOneBet(a.Key, 0, 0, 0);
                }
            }
            CurTotalChips -= CurUnConfirmChips;
            CurTotalChips = CurTotalChips < 0 ? 0 : CurTotalChips;
            mUnConfirmNumberDic.Clear();
            CurUnConfirmChips = 0;
            CurTotalJotten = CurPlayerInfo.jetton;
            CurErrorOddsIndex = -1;
        }

        void ClearAllBetEvent()
        {
            // Resets the table for a new round or a rebuild. It stops the highlight, clears the
            // highlights, zeroes every cell from all three dictionaries in the view, and empties
            // them along with the stake sums.
            if (ShanshuoCor != null)
            {
                StopCoroutine(ShanshuoCor);
                ShanshuoCor = null;
            }
            mTableChipsScp.RemoveHighLight();
            foreach (KeyValuePair<int, long> a in mUnConfirmNumberDic)
            {
                mTableChipsScp.SetOneBet(a.Key, 0, 0, 0);
                // Changing the confirmed dictionary inside this loop is allowed because the loop
                // enumerates the unconfirmed one.
                mConfirmBeNumberDic.Remove(a.Key);
            }
            foreach (KeyValuePair<int, long> a in mConfirmBeNumberDic)
            {
                mTableChipsScp.SetOneBet(a.Key, 0, 0, 0);
            }
            foreach (KeyValuePair<int, long> a in mTotalCofmNumberDIc)
            {
                mTableChipsScp.SetOneBet(a.Key, 0, 0, 0);
            }

            mUnConfirmNumberDic.Clear();
            mConfirmBeNumberDic.Clear();
            mTotalCofmNumberDIc.Clear();
            mWinGameBetDIc.Clear();

            CurUnConfirmChips = 0;
            CurConfirmBetChips = 0;
            CurTotalChips = 0;
            CurErrorOddsIndex = -1;

        }

        void HandleDataPageShow(string a)
        {
            // Opens one data page by its label (history, statistics, payout, limit) for the
            // current screen layout. Any other label closes all pages. The button highlight gets
            // the label when ShowDataPage reports the page open, and is empty otherwise.
            bool isOpenState = false;
            bool isVerticalScreen = mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen;
            switch (a)
            {
                case "历史":
                    print("send data request about history");
                    isOpenState = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.History, isVerticalScreen);
                    break;
                case "统计":
                    print("send data request about statistic");
                    isOpenState = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Statistic, isVerticalScreen);
                    break;
                case "赔率":
                    print("send data request about payout");
                    isOpenState = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Payout, isVerticalScreen);
                    break;
                case "限制":
                    print("send data request about payout");
                    isOpenState = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Limit, isVerticalScreen);
                    break;
                default:
                    mDataBaseScp.CloseAllPage();
                    break;
            }
            mTableButtonsScp.ShowDataClickImg(isOpenState ? a : string.Empty);
        }

        void SetGameStatus(enGameState a, int b = 0, int c = 0, bool d = true)
        {
            // The floating box is closed on every state change. b and c are the total and
            // remaining time in milliseconds, and only the no-start and bet states use them. d is
            // passed on to TableTo3D and the button calls.
            CloseFLoatBoxWillChipsPressUp();
            switch (a)
            {
                case enGameState.enGameState_noStart:
                    mTableChipsScp.TableTo3D(false, d);
                    mTableButtonsScp.ShowButtons(false);
                    mTextInfoScp.CountForWaite(b / 1000, c / 1000);
                    SetTableBetStatus(false);
                    mResultScp.Hide();
                    mTableChipsScp.ShowTableMask();
                    break;
                case enGameState.enGameState_bet:
                    mTableChipsScp.TableTo3D(false, d);
                    mTableButtonsScp.ShowButtons(d);
                    mTextInfoScp.CountForStart(b / 1000, c / 1000);

                    SetTableBetStatus(true);
                    mResultScp.Hide();
                    mTableChipsScp.ShowTableMask();
                    break;
                case enGameState.enGameState_waitDealing:
                    mTableChipsScp.TableTo3D(true, d);
                    mTableButtonsScp.HideButtons(d);
                    mTextInfoScp.StopCount();
                    SetTableBetStatus(false);
                    mResultScp.Hide();
                    mTableChipsScp.HideTableMask();
                    break;
                case enGameState.enGameState_dealing:
                    mTableChipsScp.TableTo3D(true, false);
                    mTableButtonsScp.HideButtons(false);
                    mTextInfoScp.StartDealing();
                    SetTableBetStatus(false);
                    mResultScp.Hide();
                    mTableChipsScp.HideTableMask();
                    // The dealing case always shows the start-dealing art and plays its sound,
                    // including when UpdateRoom restores this state on reconnect.
                    ShowTips(mArtFontStartdealingSpt);
                    SoundManager.Instance.PlaySound(LMMonoSingleton<LocManager>.Instance.GetAssetAudioPath(DefaultAssetName.ROULETTE_STARTDEALING));
                    break;
                case enGameState.enGameState_result:
                    mTableChipsScp.TableTo3D(true, d);
                    mTableButtonsScp.HideButtons(d);
                    mTextInfoScp.HideForResult();
                    SetTableBetStatus(false);
                    mTableChipsScp.HideTableMask();

                    break;
                default:
                    Debug.LogError("Error game status.");
                    break;
            }
        }

        private void SetTableBetStatus(bool a)
        {
            // When betting opens: pending stakes show the middle buttons, only confirmed stakes
            // show the end buttons, and no stakes show the start buttons. When betting closes, the
            // end buttons always show and chip input stops.
            if (a)
            {
                if (CurUnConfirmChips != 0)
                {
                    mTableButtonsScp.SetMidBetButtonShow();
                }
                else if (CurConfirmBetChips != 0)
                {
                    mTableButtonsScp.SetEndBetButtonShow();
                }
                else
                {
                    mTableButtonsScp.SetStartBetButtonShow();
                }
                mTableChipsScp.StartBet();
            }
            else
            {
                mTableButtonsScp.SetEndBetButtonShow();
                mTableChipsScp.StopBet();
            }
        }

        /// <summary>
        /// 到二段赌注机制下的转换
        /// </summary>
        /// <param name="a">类型</param>
        /// <param name="b">一段投注上报的值</param>
        /// <returns></returns>
        int TransformTypeFromIndexType(out enOddsType a, int b)
        {
            // Maps an outside-bet cell id from 60 to 80 to its bet type (out a) and the start
            // value sent to the server. Big, big-even and big-odd use different start values on
            // T50 than on T24 and T36. Any other id, including straight-number cells, returns 0
            // with enOdds_straightSingle.
            int returnVal = 0;
            a = enOddsType.enOdds_straightSingle;
            switch (b)
            {
                case 60:
                    returnVal = UIGame7Config.BET_START_RED;
                    a = enOddsType.enOdds_redBlack;
                    break;
                case 61:
                    returnVal = UIGame7Config.BET_START_BLACK;
                    a = enOddsType.enOdds_redBlack;
                    break;
                case 62:
                    returnVal = UIGame7Config.BET_START_SMALL;
                    a = enOddsType.enOdds_smallBig;
                    break;
                case 63:
                    returnVal = CurTableType == enTableType.T50 ? UIGame7Config.BET_START_BIG_50 : UIGame7Config.BET_START_BIG_2436;
                    a = enOddsType.enOdds_smallBig;
                    break;
                case 64:
                    returnVal = UIGame7Config.BET_START_EVEN;
                    a = enOddsType.enOdds_evenOdd;
                    break;
                case 65:
                    returnVal = UIGame7Config.BET_START_ODD;
                    a = enOddsType.enOdds_evenOdd;
                    break;
                case 66:
                    returnVal = UIGame7Config.BET_START_TWOTOONE1;
                    a = enOddsType.enOdds_2to1;
                    break;
                case 67:
                    returnVal = UIGame7Config.BET_START_TWOTOONE2;
                    a = enOddsType.enOdds_2to1;
                    break;
                case 68:
                    returnVal = UIGame7Config.BET_START_TWOTOONE3;
                    a = enOddsType.enOdds_2to1;
                    break;
                case 69:
                    returnVal = CurTableType == enTableType.T50 ? UIGame7Config.BET_START_BIGEVEN_50 : UIGame7Config.BET_START_BIGEVEN_2436;
                    a = enOddsType.enOdds_bigEvenOdd;
                    break;
                case 70:
                    returnVal = CurTableType == enTableType.T50 ? UIGame7Config.BET_START_BIGODD_50 : UIGame7Config.BET_START_BIGODD_2436;
                    a = enOddsType.enOdds_bigEvenOdd;
                    break;
                case 71:
                    returnVal = UIGame7Config.BET_START_SMALLEVEN;
                    a = enOddsType.enOdds_smallEvenOdd;
                    break;
                case 72:
                    returnVal = UIGame7Config.BET_START_SMALLODD;
                    a = enOddsType.enOdds_smallEvenOdd;
                    break;
                case 73:
                    returnVal = UIGame7Config.BET_START_HEAD0;
                    a = enOddsType.enOdds_head;
                    break;
                case 74:
                    returnVal = UIGame7Config.BET_START_HEAD1;
                    a = enOddsType.enOdds_head;
                    break;
                case 75:
                    returnVal = UIGame7Config.BET_START_HEAD2;
                    a = enOddsType.enOdds_head;
                    break;
                case 76:
                    returnVal = UIGame7Config.BET_START_HEAD3;
                    a = enOddsType.enOdds_head;
                    break;
                case 77:
                    returnVal = UIGame7Config.BET_START_HEAD4;
                    a = enOddsType.enOdds_head;
                    break;
                case 78:
                    returnVal = UIGame7Config.BET_START_FIRSTTWELVE;
                    a = enOddsType.enOdds_dozen;
                    break;
                case 79:
                    returnVal = UIGame7Config.BET_START_SECONDTWELVE;
                    a = enOddsType.enOdds_dozen;
                    break;
                case 80:
                    returnVal = UIGame7Config.BET_START_THIRDTWELVE;
                    a = enOddsType.enOdds_dozen;
                    break;
                default:
                    break;
            }
            return returnVal;


        }
        /// <summary>
        /// 到一段赌注机制下的转换
        /// </summary>
        /// <param name="a">区域id</param>
        /// <param name="b">数值</param>
        /// <returns></returns>
        int TransformBetTypeIndex(enOddsType a, int b)
        {
            // Turns a server bet (type, start value b) into the cell id used as a dictionary key.
            // Straight numbers: on T50, ball 50 becomes 0 and others keep their value; on T24 and
            // T36 the value drops by one, so 17 becomes 16. Outside bets use colour, the middle
            // number, parity or UIGame7Config indexes. -1 means no cell matched, for example a
            // colour that is neither red nor black.
            int returnVal = -1;
            int tmpInt = -1;
            switch (a)
            {
                case enOddsType.enOdds_straightSingle:
                    returnVal = b;
                    if (CurTableType == enTableType.T50)
                    {
                        returnVal = b == 50 ? 0 : b;
                    }
                    else
                    {
                        returnVal = b - 1;
                    }
                    break;
                case enOddsType.enOdds_redBlack:
                    Color tmpColor = UIGame7Config.GetNumberColor(CurTableType, b);
                    if (tmpColor == Color.red)
                    {
                        returnVal = RedRedIdNum;//RedId
                    }
                    else if (tmpColor == Color.black)
                    {
                        returnVal = BlackBlackIdNum;//BlackId
                    }
                    break;
                case enOddsType.enOdds_smallBig:
                    // Numbers up to and including the middle number count as small. Example: with
                    // middle 18, b = 18 gives SmallIdNum and b = 19 gives BigIdNum. A middle
                    // number of 0 or less returns -1.
                    int tmpMidNum = UIGame7Config.GetTableMidNum(CurTableType);
                    if (tmpMidNum > 0)
                    {
                        if (b <= tmpMidNum)
                        {
                            returnVal = SmallIdNum;//SmallId
                        }
                        else
                        {
                            returnVal = BigIdNum;//BigId
                        }
                    }
                    break;
                case enOddsType.enOdds_evenOdd:
                    if (b % 2 == 0)
                    {
                        returnVal = EvenIdNum;//EvenId
                    }
                    else
                    {
                        returnVal = OddIdNum;//OddId
                    }
                    break;
                case enOddsType.enOdds_dozen:
                    tmpInt = UIGame7Config.GetDozenOrHeadIndex(CurTableType, b);
                    if (tmpInt == -1)
                    {
                        break;
                    }
                    // The dozen index from UIGame7Config is added to Dozen1IdNum, so index 2 gives
                    // 80. An index of -1 leaves the result at -1.
                    returnVal = Dozen1IdNum + tmpInt;//Dozen1,2,3
                    break;
                case enOddsType.enOdds_2to1:
                    tmpInt = UIGame7Config.Get2To1Index(CurTableType, b);
                    if (tmpInt == -1)
                    {
                        break;
                    }
                    returnVal = Two2OneIdBegin + tmpInt;
                    break;
                case enOddsType.enOdds_head:
                    tmpInt = UIGame7Config.GetDozenOrHeadIndex(CurTableType, b);
                    if (tmpInt == -1)
                    {
                        break;
                    }
                    returnVal = Head0IdNum + tmpInt;//Head0,1,2,3,4
                    break;
                case enOddsType.enOdds_bigEvenOdd:
                    if (b % 2 == 0)
                    {
                        returnVal = BigEvenIdNum;//BigEvenId
                    }
                    else
                    {
                        returnVal = BigOddIdNum;//BigOddId
                    }
                    break;
                case enOddsType.enOdds_smallEvenOdd:
                    if (b % 2 == 0)
                    {
                        returnVal = SmallEvenIdNum;//SmallEvenId
                    }
                    else
                    {
                        returnVal = SmallOddIdNum;//SmallOdd
                    }
                    break;
                default:
                    break;
            }



            return returnVal;
        }


        void SaveTotalConfmFromOneBet(RouletteProto.oneBet a)
        {
            // Adds one confirmed bet to the all-player totals and redraws that cell with the new
            // total.
            int key = TransformBetTypeIndex((enOddsType)a.betType, a.betStart);

            if (mTotalCofmNumberDIc.ContainsKey(key))
            {
                mTotalCofmNumberDIc[key] += a.betCount;
            }
            else
            {
                mTotalCofmNumberDIc.Add(key, a.betCount);
            }

            mTableChipsScp.SetOneBet(key, mTotalCofmNumberDIc[key], -1, -1);

        }

        /// <summary>
        /// checkIsNeedSave   true: save to unConfirmDic   flase: save to confirmDic
        /// </summary>
        /// <param name="a"></param>
        void SaveBetDicFormOneBet(bool checkIsNeedSave, RouletteProto.oneBet a)
        {
            // After the amount is stored, the cell's unconfirmed plus confirmed stake is checked
            // against the limits of the bet's type. Example: with limits 100 to 5000, a first 50
            // chip leaves CurErrorOddsIndex at the bet type and draws the chip with the error
            // flag. A second 50 reaches 100 and resets the index to -1. CurErrorOddsIndex reflects
            // only the most recently saved bet.
            Dictionary<int, long> addUseDic = checkIsNeedSave ? mUnConfirmNumberDic : mConfirmBeNumberDic;
            int key = TransformBetTypeIndex((enOddsType)a.betType, a.betStart);
            if (key != -1)
            {
                if (addUseDic.ContainsKey(key))
                {
                    addUseDic[key] += a.betCount;
                }
                else
                {
                    addUseDic.Add(key, a.betCount);
                }
            }

            // Confirmed bets also feed the all-player totals, so both confirmed paths draw the
            // same total.
            if (!checkIsNeedSave)
            {
                SaveTotalConfmFromOneBet(a);
            }

            bool tmpBool = true;
            CurErrorOddsIndex = a.betType;
            long tmpLong = 0;
            if (mUnConfirmNumberDic.ContainsKey(key))
            {
                tmpLong += mUnConfirmNumberDic[key];
            }

            if (mConfirmBeNumberDic.ContainsKey(key))
            {
                tmpLong += mConfirmBeNumberDic[key];
            }

            if (CurAllMinBlind[a.betType] <= tmpLong && tmpLong <= CurAllMaxBlind[a.betType])
            {
                tmpBool = false;
                CurErrorOddsIndex = -1;
            }

            if (checkIsNeedSave)
            {
                mTableChipsScp.SetOneBet(key, -1, mUnConfirmNumberDic[key], -1, tmpBool);
            }
            else
            {
                mTableChipsScp.SetOneBet(key, mTotalCofmNumberDIc[key], -1, mConfirmBeNumberDic[key]);
            }
        }

        void ResetPlayerInfoText(bool a = true, float b = 0f)
        {
            print("<color=#FF0D0DFF>开始动画</color>");
            // Running tweens are stopped before all player texts are redrawn from the current
            // sums. a and b go to the balance, pending and confirmed texts.
            mTextInfoScp.StopTween();
            mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, CurTotalJotten, a, b);
            mTextInfoScp.SetTotalBetText(CurUnConfirmChips, a, b);
            mTextInfoScp.SetConfirmBetText(CurConfirmBetChips, a, b);
            mTextInfoScp.SetLimitText(CurMinBlind, CurMaxBlind);
            mTextInfoScp.SetWinLose(CurWinLose);
        }

        private void ShowTipsOutOfRange(int a)
        {
            // Shows the limit tip for a cell id, using the min and max of the bet type that
            // TransformTypeFromIndexType returns. Straight-number cells resolve to
            // enOdds_straightSingle.
            enOddsType curBetType;
            TransformTypeFromIndexType(out curBetType, a);
            string tmpStr = LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_CONFIRM_ERROR);
            tmpStr = string.Format(tmpStr, UIGame7Config.GetKg(CurAllMinBlind[(int)curBetType]), UIGame7Config.GetKg(CurAllMaxBlind[(int)curBetType]));
            ShowTips(tmpStr);
        }

        #region Get and Set

        public Color GetNumberColor(int a)
        {
            // Colour of ball a on the current table. An unknown table type returns blue.
            switch (CurTableType)
            {
                case enTableType.T24:
                    return UIGame7Config.GetNumberColor(enTableType.T24, a);
                case enTableType.T36:
                    return UIGame7Config.GetNumberColor(enTableType.T36, a);
                case enTableType.T50:
                    return UIGame7Config.GetNumberColor(enTableType.T50, a);
                default:
                    return Color.blue;
            }
        }

        public enSceneStatus GetCurScenceStatus()
        {
            return mWhirlMgScp.GetCurScenceStatus();
        }
        #endregion


        private IEnumerator SetHightLight(int a)
        {
            // Highlights the winning cells one after another with short waits: the number, red or
            // black (not on T50), small or big, even or odd, the head group on T50 or the 2-to-1
            // column elsewhere, the dozens on T36, and the big/small even-odd cells on T24 and
            // T50. Each id is recorded in mWinGameBetDIc. A ball above the table's maximum
            // highlights nothing.
            if (a > UIGame7Config.GetMaxIndex(CurTableType))
            {
                yield return null;
            }
            else
            {
                int key = -1;
                // On T50 ball 50 shares cell 0. On other tables the number cell is one below the
                // ball.
                if (CurTableType == enTableType.T50 && a == 50)
                {
                    a = 0;
                }
                mTableChipsScp.SetValueHighLight(CurTableType == enTableType.T50 ? a : a - 1);
                yield return new WaitForSeconds(0.1f);

                mWinGameBetDIc.Add(CurTableType == enTableType.T50 ? a : a - 1);

                key = 0;
                if (CurTableType != enTableType.T50)
                {
                    Color tmpColor = UIGame7Config.GetNumberColor(CurTableType, a);
                    key = tmpColor == Color.black ? BlackBlackIdNum : RedRedIdNum;//hongheiqu
                    mTableChipsScp.SetValueHighLight(key);
                    mWinGameBetDIc.Add(key);
                    yield return new WaitForSeconds(0);
                }

                key = a <= UIGame7Config.GetTableMidNum(CurTableType) ? SmallIdNum : BigIdNum;
                mTableChipsScp.SetValueHighLight(key);
                mWinGameBetDIc.Add(key);
                yield return new WaitForSeconds(0.1f);

                key = a % 2 == 0 ? EvenIdNum : OddIdNum;//danshuang
                mTableChipsScp.SetValueHighLight(key);
                mWinGameBetDIc.Add(key);
                yield return new WaitForSeconds(0f);

                if (CurTableType == enTableType.T50)
                {
                    //toushuqu
                    int tmpIndex = (a == 50) ? 0 : a;
                    // Heads group by tens. Example: ball 37 gives 73 + 3 = 76, the BET_START_HEAD3
                    // cell. Ball 50, already turned into 0, gives 73.
                    key = Head0IdNum + tmpIndex / 10;
                    mTableChipsScp.SetValueHighLight(key);
                    mWinGameBetDIc.Add(key);
                    yield return new WaitForSeconds(0);
                }
                else
                {
                    //liangliange
                    key = Two2OneIdBegin + UIGame7Config.Get2To1Index(CurTableType, a);
                    mTableChipsScp.SetValueHighLight(key);
                    mWinGameBetDIc.Add(key);
                    yield return new WaitForSeconds(0);
                }

                //shierqu
                if (CurTableType == enTableType.T36)
                {
                    key = Dozen1IdNum + UIGame7Config.GetDozenOrHeadIndex(CurTableType, a);
                    mTableChipsScp.SetValueHighLight(key);
                    mWinGameBetDIc.Add(key);
                    yield return new WaitForSeconds(0.1f);
                }

                if (CurTableType != enTableType.T36)
                {
                    if (a > UIGame7Config.GetTableMidNum(CurTableType))
                    {
                        key = a % 2 == 0 ? BigEvenIdNum : BigOddIdNum;
                        mTableChipsScp.SetValueHighLight(key);
                        mWinGameBetDIc.Add(key);
                        yield return new WaitForSeconds(0f);
                    }
                    else
                    {
                        key = a % 2 == 0 ? SmallEvenIdNum : SmallOddIdNum;
                        mTableChipsScp.SetValueHighLight(key);
                        mWinGameBetDIc.Add(key);
                        yield return new WaitForSeconds(0f);
                    }
                }
            }
            // Cleared when the sequence ends, so later code does not try to stop a finished
            // coroutine.
            ShanshuoCor = null;
        }

        #region 按钮消息和点击按钮生成的消息
        public void SendNumberClickBet(int a)
        {//a(1..50)   or a (1..36)
            // Sends one straight bet of CurOneChips after two local checks. The balance must cover
            // pending stakes plus this chip, and the cell's stake plus this chip must lie within
            // the index-0 limits. Nothing changes locally until the reply reaches ProcessBet.
            Debug.LogError("CurOneChipsNow:" + CurOneChips);
            if (CurTotalJotten - CurUnConfirmChips - CurOneChips < 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_PROMPT_CHIPS_NOTENOUGT));
                return;
            }

            // Example on T50: a = 1 becomes cell 0 and is sent as 50, and a = 12 becomes cell 11
            // and is sent as 11. On T24 or T36, a = 5 checks cell 4 and is sent as 5.
            if (CurTableType == enTableType.T50)
            {
                a--;
            }

            int checkInt = CurTableType == enTableType.T50 ? a : a - 1;
            long checkLong = 0;
            if (mUnConfirmNumberDic.ContainsKey(checkInt))
            {
                checkLong += mUnConfirmNumberDic[checkInt];
            }

            if (mConfirmBeNumberDic.ContainsKey(checkInt))
            {
                checkLong += mConfirmBeNumberDic[checkInt];
            }
            checkLong = CurOneChips + checkLong;

            if (CurAllMinBlind[0] > checkLong || checkLong > CurAllMaxBlind[0])
            {
                ShowTipsOutOfRange(checkInt);
                return;
            }

            if (a == 0 && CurTableType == enTableType.T50)
            {
                a = 50;
            }

            RouletteProto.CS_SUBS_SEND_BET data = new RouletteProto.CS_SUBS_SEND_BET()
            {
                betType = enOddsType.enOdds_straightSingle,
                betStart = a,
                betCount = CurOneChips,
            };

            string str = JsonUtility.ToJson(data);
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, CurGameId, SubSendBet, str);
        }

        public void SendExternClickBet(int a)
        {
            // Outside-bet version. a is a cell id from 60 to 80, converted into the bet type and
            // start value for the request, with limits taken from that type. Example on T50: 63 is
            // sent as smallBig with BET_START_BIG_50.
            if (CurTotalJotten - CurUnConfirmChips - CurOneChips < 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_PROMPT_CHIPS_NOTENOUGT));
                return;
            }
            enOddsType curBetType;
            int changeVal = TransformTypeFromIndexType(out curBetType, a);

            long checkLong = 0;
            if (mUnConfirmNumberDic.ContainsKey(a))
            {
                checkLong += mUnConfirmNumberDic[a];
            }

            if (mConfirmBeNumberDic.ContainsKey(a))
            {
                checkLong += mConfirmBeNumberDic[a];
            }
            checkLong = CurOneChips + checkLong;

            if (CurAllMinBlind[(int)curBetType] > checkLong || checkLong > CurAllMaxBlind[(int)curBetType])
            {
                ShowTipsOutOfRange(a);
                return;
            }

            RouletteProto.CS_SUBS_SEND_BET data = new RouletteProto.CS_SUBS_SEND_BET()
            {
                betType = curBetType,
                betStart = changeVal,
                betCount = CurOneChips,
            };
            string str = JsonUtility.ToJson(data);
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, CurGameId, SubSendBet, str);
        }

        public void SendConfirmBet()
        {
            // Asks the server to confirm all pending stakes with an empty confirm-type body. While
            // CurErrorOddsIndex marks a limit breach, the tip is shown instead and nothing is
            // sent.
            if (CurErrorOddsIndex == -1)
            {
                RouletteProto.SC_SUBS_SEND_BET_CONFIRM data = new RouletteProto.SC_SUBS_SEND_BET_CONFIRM();

                string str = JsonUtility.ToJson(data);
                WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, CurGameId, SubBetConfirm, str);
            }
            else
            {
                string tmpStr = LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_CONFIRM_ERROR);
                tmpStr = string.Format(tmpStr, UIGame7Config.GetKg(CurAllMinBlind[CurErrorOddsIndex]), UIGame7Config.GetKg(CurAllMaxBlind[CurErrorOddsIndex]));
                ShowTips(tmpStr);
            }
        }

        public void Send2XBet()
        {

            // Checks that doubling each pending stake stays within its type's limits; confirmed
            // stakes on the same cell are not included. Example: 400 pending on cell 60 with a max
            // of 500 doubles to 800, so the tip is shown and no request is sent.
            foreach (KeyValuePair<int, long> a in mUnConfirmNumberDic)
            {
                enOddsType curBetType;
                TransformTypeFromIndexType(out curBetType, a.Key);

                if (CurAllMinBlind[(int)curBetType] > a.Value * 2 || a.Value * 2 > CurAllMaxBlind[(int)curBetType])
                {
                    ShowTipsOutOfRange(a.Key);
                    return;
                }
            }
            RouletteProto.SC_SUBS_SEND_BET_2X data = new RouletteProto.SC_SUBS_SEND_BET_2X();
            string str = JsonUtility.ToJson(data);
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, CurGameId, SubBet2X, str);
        }

        public void SendClearBet()
        {
            // Clear, undo and repeat each send an empty body. Their replies return through
            // HandleGameMessageEvent to ProcessClearBet, ProcessUndoBet and ProcessSameBet.
            RouletteProto.SC_SUBS_SEND_BET_CLEAR data = new RouletteProto.SC_SUBS_SEND_BET_CLEAR();
            string str = JsonUtility.ToJson(data);
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, CurGameId, SubBetClear, str);
        }

        public void SendUndoBet()
        {
            RouletteProto.SC_SUBS_SEND_BET_UNDO data = new RouletteProto.SC_SUBS_SEND_BET_UNDO();
            string str = JsonUtility.ToJson(data);
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, CurGameId, SubBetUndo, str);
        }

        public void SendSameBet()
        {
            RouletteProto.SC_SUBS_SEND_SAME_GAME data = new RouletteProto.SC_SUBS_SEND_SAME_GAME();
            string str = JsonUtility.ToJson(data);
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, CurGameId, SubSameGame, str);
        }

        public void SendDataRequest(string a, bool b = true)
        {
            // Only the history label sends a request, a row-history query, and the other labels
            // send nothing. b decides whether HandleDataPageShow also runs for the label.
            switch (a)
            {
                case "统计":
                    break;
                case "历史":
                    RouletteProto.SC_SUBS_QUERY_ROW_HISTORY data = new RouletteProto.SC_SUBS_QUERY_ROW_HISTORY();
                    string str = JsonUtility.ToJson(data);
                    WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, CurGameId, SubQueryRowHistory, str);
                    break;
                default:
                    break;
            }
            if (b)
            {
                HandleDataPageShow(a);
            }
        }

        public void SetOneChips(long a)
        {

            // Zero or negative values are ignored, and the previous chip size stays.
            if (a > 0)
            {
                Debug.LogError("setOneChipS:" + a);
                CurOneChips = a;
            }
        }

        public void ShowTips(string a, float b = 2f)
        {
            mTableTipsScp.Show(a, b);
        }

        public void ShowTips(Sprite a, float b = 2f)
        {
            mTableTipsScp.Show(a, b);
        }

        public void ShowTipsWithTime0()
        {
            // Shows the mArtFontChipsBugouSpt art for 2 seconds together with the
            // ROULETTE_NOMOREBET sound.
            mTableTipsScp.Show(mArtFontChipsBugouSpt, 2f);
            SoundManager.Instance.PlaySound(LMMonoSingleton<LocManager>.Instance.GetAssetAudioPath(DefaultAssetName.ROULETTE_NOMOREBET));
        }

        public void AddXiahuaxian(Text a)
        {
            try
            {
                // Turns off best fit and lowers fontSize one step at a time until preferredWidth
                // fits the rect width. It then sizes the image_underline child to that width and a
                // height of 1. A missing child or any other failure is caught and logged.
                a.resizeTextForBestFit = false;
                float width = a.rectTransform.sizeDelta.x;
                float preferredWidth = a.preferredWidth;
                while (width < preferredWidth)
                {
                    a.fontSize--;
                    preferredWidth = a.preferredWidth;
                }
                RectTransform underline = a.transform.Find("image_underline") as RectTransform;
                underline.sizeDelta = new Vector2(preferredWidth, 1f);
            }
            catch (Exception ex)
            {
                Debug.LogError("add underline error.\n" + ex.Message);
            }
        }

        public void HandlePayoutClick()
        {
            bool isOpenState = false;
            print("send data request about payout");

            // Same as the payout case of HandleDataPageShow, for direct button use.
            isOpenState = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Payout, mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen);
            mTableButtonsScp.ShowDataClickImg(isOpenState ? "赔率" : string.Empty);
        }

        public void HandleLimitClick()
        {
            bool isOpenState = false;
            print("send data request about limit");

            // Same as the limit case of HandleDataPageShow, for direct button use.
            isOpenState = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Limit, mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen);
            mTableButtonsScp.ShowDataClickImg(isOpenState ? "限制" : string.Empty);
        }

        public void SendHistoryDetail(int gameId, string magicStr, int unqueId)
        {
            // The detail view is primed before the request, so ProcessHistoryDetail can fill it
            // when the reply arrives.
            mHistoryDetail.InitBefor(gameId, magicStr);
            RouletteProto.CS_SUBS_QUERY_HISTORY_DETAIL data = new RouletteProto.CS_SUBS_QUERY_HISTORY_DETAIL()
            {
                historyUniqueId = unqueId
            };

            string str = JsonUtility.ToJson(data);
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, CurGameId, SubQueryHistoryDetail, str);
        }


        void Update()
        {
            // Escape closes the leave dialog when it is open and opens it otherwise.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (mBoxInfoScp.IsOpen)
                {
                    mBoxInfoScp.CloseBox();
                }
                else
                {
                    mBoxInfoScp.OpenBox(LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_BOX_TITLE_LEAVE), LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_BOX_CONTENT_LEAVE), HandleLeaveRequest);
                }
            }

            if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
            {//手机端
                // Outside Windows, the tilt chooses the layout: |acceleration.x| of 0.8 or more
                // asks for vertical, |acceleration.y| of 0.8 or more asks for horizontal. Work is
                // done only when ChangeWhirl returns true. Both checks run in the same frame, so
                // when both axes pass, the horizontal change runs second.
                if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f)
                {
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.VerticalScreen))
                    {
                        if (m_FloatingBox)
                        {
                            m_FloatingBox.Close();
                        }
                        LMMonoSingleton<GameManager>.Instance.isLandscape = false;
                        mDataBaseScp.CloseAllPage();
                        mTableButtonsScp.ShowDataClickImg(string.Empty);
                    }
                }

                if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f)
                {
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.HorizontalScreen))
                    {
                        if (m_FloatingBox)
                        {
                            m_FloatingBox.Close();
                        }
                        LMMonoSingleton<GameManager>.Instance.isLandscape = true;
                        HandleSpecialOpen();
                    }
                }
            }
            else
            {//电脑端
                // On Windows, Q and W switch the layout without changing GameManager.isLandscape,
                // unlike the tilt branch.
                if (Input.GetKeyDown(KeyCode.Q))
                {
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.VerticalScreen))
                    {
                        if (m_FloatingBox)
                        {
                            m_FloatingBox.Close();
                        }
                        mDataBaseScp.CloseAllPage();
                        mTableButtonsScp.ShowDataClickImg(string.Empty);
                    }
                }
                else if (Input.GetKeyDown(KeyCode.W))
                {
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.HorizontalScreen))
                    {
                        if (m_FloatingBox)
                        {
                            m_FloatingBox.Close();
                        }
                        HandleSpecialOpen();
                    }
                }
            }
        }

        void HandleSpecialOpen()
        {
            // The payout button is highlighted only when SpecialOpen reports that the page was
            // opened.
            if (mDataBaseScp.SpecialOpen(UIGame7DataBase.enDataPageType.Payout))
            {
                mTableButtonsScp.ShowDataClickImg("赔率");
            }
        }


        void HandleLeaveRequest()
        {
            // Confirm callback of the leave dialog. It records the game function and id in
            // GameManager, shows the loading panel, and sends the back-lobby command through
            // WsNetMgr.Send rather than as a game message.
            LMMonoSingleton<GameManager>.Instance.SetCurFunc(GameFunc.enFunc_NumbergamePage);
            LMMonoSingleton<GameManager>.Instance.mGameId = CurGameId;

            MLPanelMgr.Show(MLPanelMgr.Loading, false);

            ClientProto.CS_CMD_ROOM_BACKLOBBY data = new ClientProto.CS_CMD_ROOM_BACKLOBBY()
            {
                cmd = CmdRoomBackLobby
            };
            string str = JsonUtility.ToJson(data);
            WsNetMgr.Send(str, false);
        }

        public void SendLeaveRequest()
        {
            // Opens the same leave dialog as the Escape key, with HandleLeaveRequest as its
            // confirm action.
            mBoxInfoScp.OpenBox(LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_BOX_TITLE_LEAVE), LMMonoSingleton<LocManager>.Instance.GetString(LocKey.KEY_GAME7_BOX_CONTENT_LEAVE), HandleLeaveRequest);
        }


        #endregion
        private void HideResult()
        {
            mResultScp.Hide();
        }

        internal void CloseFLoatBoxWillChipsPressUp()
        {
            // Called from SetGameStatus on every state change, and safe to call when no floating
            // box is assigned.
            if (m_FloatingBox)
            {
                m_FloatingBox.Close();
            }
        }

        internal void OpenFLoatBoxWillChipsPressDown(int index, bool isNum, bool isHigh, Vector3 pos)
        {
            // Shows the limits and odds for a pressed cell. When isNum is true, index is an offset
            // from RedRedIdNum that is turned into a cell id and a bet type; for example, index 3
            // gives 63, smallBig. Otherwise the index-0 values are shown. showOdd stays -1 while
            // CurODDS is not set.
            if (m_FloatingBox)
            {
                long showMinValue = 0;
                long showMaxValue = 0;
                float showOdd = -1;
                if (isNum)
                {
                    index += RedRedIdNum;
                    enOddsType type = enOddsType.enOdds_straightSingle;
                    int id = TransformTypeFromIndexType(out type, index);
                    showMinValue = CurAllMinBlind[(int)type];
                    showMaxValue = CurAllMaxBlind[(int)type];
                    if (CurODDS != null)
                        showOdd = CurODDS[(int)type];
                }
                else
                {
                    showMinValue = CurAllMinBlind[0];
                    showMaxValue = CurAllMaxBlind[0];
                    if (CurODDS != null)
                        showOdd = CurODDS[0];
                }
                m_FloatingBox.Show(pos, showMinValue, showMaxValue, showOdd, isHigh);
            }
        }
    }
}
