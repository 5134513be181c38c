/*
 * Drives a Gaple table from server events and player input. LoadRoom seats members from the shared
 * room-enter reply, and every game message first updates LogicSeq, which the network layer reads
 * through GetLogicSeq, then goes to one handler by subcommand. _myChair, _turn and _table carry
 * state between handlers: the current turn decides whether own cards are marked, and the chain
 * data from put-card replies is passed to the card table. A dragged card is sent as a put request
 * only if it matches the candidate stored for that side by GetChoicePuts; otherwise it returns to
 * the hand. Seat changes are also written into the shared room-enter reply.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GAPLEProto;

namespace Valravik
{
    /// <summary>
    /// 加扎普 (Gaple) 的牌桌: 按进房应答摆好座位, 把服务器的游戏消息 (发牌, 轮到谁, 出牌, 过牌, 机器人代打,
    /// 比牌结果, 坐下, 站起, 离开) 和房间里的聊天交给座位, 牌桌和结果页, 并发出座位, 手牌和菜单的请求
    /// </summary>
    [RequireComponent(typeof(UIGame42ResHelper))]
    public class UIGame42Root : GameRoot<UIGame42Root>
    {
        /// <summary>
        /// Game id used both for the buy-in page and for every game message sent from this table.
        /// </summary>
        private const string GapleGameId = "42";

        /// <summary>座位, 下标即椅子号</summary>
        [SerializeField]
        private UIGame42Player[] m_Players;

        [SerializeField]
        private UIGame42CardTable m_CardTable;

        [SerializeField]
        private UIGame42ForUI m_ForUI;

        /// <summary>
        /// -1 means this account has no seat here. LoadRoom, OnSitDown and LeaveSeat set it, and
        /// hand access and turn marking check it.
        /// </summary>
        private int _myChair = -1;
        private string _roomId = string.Empty;
        /// <summary>
        /// Starts as a default instance, so the blind display and buy-in limits read zeros until a
        /// reply carries table settings.
        /// </summary>
        private FixRoomGapleInfo _roomPrivate = new FixRoomGapleInfo();

        // 当前轮到的座位与牌链两端
        private SC_SUBS_NOTICE_PLAY _turn;

        // 拖牌时提示的放法, 按 UIGame42CardTable.PutSide 的值
        private cardPutInTable[] _tryPuts = new cardPutInTable[4];

        private UIGame42CardTable.TableData _table;

        /// <summary>
        /// 还没出到桌上, 也不在自己手里的牌 (记牌器点开一个点数时标为未出)
        /// </summary>
        internal List<int> Top5CardLst
        {
            get
            {
                // Each tile is coded as low * 10 + high with low <= high, so the loops yield 28
                // codes from 00 to 66, e.g. the 3-5 tile is 35. Codes already on the table or in
                // this hand are skipped.
                List<int> cards = new List<int>();
                List<int> seen = new List<int>(m_CardTable.GetTableCards());
                seen.AddRange(GetMyHoleCards());
                for (int low = 0; low <= 6; low++)
                {
                    for (int high = low; high <= 6; high++)
                    {
                        if (!seen.Contains(low * 10 + high))
                        {
                            cards.Add(low * 10 + high);
                        }
                    }
                }
                return cards;
            }
        }

        /// <summary>
        /// 自己手里的牌 (也还没出)
        /// </summary>
        internal List<int> Top6Card2Lst
        {
            get { return new List<int>(GetMyHoleCards()); }
        }

        protected override void Awake()
        {
            base.Awake();
            // Initialises the Gaple text manager only when no instance exists yet, so a second
            // table does not initialise it again.
            if (LMMonoSingleton<Game42LocManager>.GetInstanceWithoutCreate() == null)
            {
                LMMonoSingleton<Game42LocManager>.GetInstance().Init();
            }
            // The network layer reads this table's LogicSeq through this getter; OnDestroy removes
            // it again.
            WsNetMgr.AddActiveSeqGetter(GetLogicSeq);
            GlobalEventNotify.GetInstance().AddEventListener(EventKey.GAME_MESSAGE, OnGameMessage);
            GlobalEventNotify.GetInstance().AddEventListener(EventKey.ROOM_ENTER, OnRoomEnter);
            GlobalEventNotify.GetInstance().AddEventListener(EventKey.CHAT, OnChat);
        }

        // 座位与手牌各自的 Start 之后再摆座位
        private IEnumerator Start()
        {
            yield return null;
            LoadRoom(LobbyManager.GetInstance().GetRoomEnterBody());
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            WsNetMgr.RemoveActiveSeqGetter(GetLogicSeq);
            // Checked first so that teardown does not go through GetInstance when no notifier
            // exists.
            if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
            {
                GlobalEventNotify.GetInstance().RemoveEventListener(EventKey.GAME_MESSAGE, OnGameMessage);
                GlobalEventNotify.GetInstance().RemoveEventListener(EventKey.ROOM_ENTER, OnRoomEnter);
                GlobalEventNotify.GetInstance().RemoveEventListener(EventKey.CHAT, OnChat);
            }
        }

        private int GetLogicSeq()
        {
            return LogicSeq;
        }

        #region 座位

        /// <summary>
        /// 座位上有没有玩家
        /// </summary>
        public bool HaveHeadPlayer(int chair)
        {
            // The range check lets callers pass any chair number, including -1.
            return chair >= 0 && chair < m_Players.Length && m_Players[chair].IsReady;
        }

        /// <summary>
        /// 点空座坐下: 打开买入页 (openType 为买入页的打开方式), 买入后由买入页发坐下请求
        /// </summary>
        internal void RequestSitDown(int openType, int chair)
        {
            long coin = LoginManager.GetInstance().GetAccountBaseInfo().coin;
            // Coins come from the account, and the take-in limits from the parsed table settings.
            UIGame42TakeCoinPage.TryShowPage(coin, _roomPrivate.minTakeIn, _roomPrivate.maxTakeIn, GapleGameId, _roomId, openType, chair);
        }

        /// <summary>
        /// 菜单里的坐下: chair 为 -1 时坐第一个空座
        /// </summary>
        internal void UpDownMessages(int openType, int chair)
        {
            // The loop runs only while chair is negative, so it stops at the first empty seat. If
            // every seat is taken, chair stays -1 and is passed on as is.
            for (int i = 0; chair < 0 && i < m_Players.Length; i++)
            {
                if (!HaveHeadPlayer(i))
                {
                    chair = i;
                }
            }
            RequestSitDown(openType, chair);
        }

        /// <summary>
        /// 站起 (留在桌边)
        /// </summary>
        internal void StandUpMessages()
        {
            SendGapleMessage(ProtoIndexes.GAPLE_SUBS_STANDUP, JsonUtility.ToJson(new CS_SUBS_STANDUP()));
        }

        /// <summary>
        /// 离开牌桌 (服务器应答后回大厅或桌子列表)
        /// </summary>
        internal void ExitGame()
        {
            ClientProto.CS_CMD_ROOM_BACKLOBBY req = new ClientProto.CS_CMD_ROOM_BACKLOBBY();
            // Sent as a plain room command, not wrapped as a Gaple game message.
            req.cmd = (int)ProtoIndexes.CMD_ROOM_BACKLOBBY;
            WsNetMgr.Send(JsonUtility.ToJson(req));
        }

        /// <summary>
        /// 取消自己座位的机器人代打
        /// </summary>
        internal void CancelRobot()
        {
            // Uses the same subcommand number that the server uses for its robot notices.
            SendGapleMessage(ProtoIndexes.GAPLE_SUBS_ROBOT, JsonUtility.ToJson(new CS_SUBS_ROBOT_CANCEL()));
        }

        internal int[] GetMyHoleCards()
        {
            // Empty when not seated, so the callers and the card counting work without a seat.
            return _myChair >= 0 ? m_Players[_myChair].GetHoleCards() : new int[0];
        }

        #endregion

        #region 拖牌出牌

        /// <summary>
        /// 拖起一张牌: 在牌桌上提示可放的位置, 返回提示牌的位置 (中, 左, 右; 每个为横屏与竖屏的世界坐标)
        /// </summary>
        internal Vector3[][] GetChoicePuts(cardPutInTable midCard, cardPutInTable leftCard, cardPutInTable rightCard)
        {
            // Each side's candidate is kept so ShowOutCardEnd can check the dropped card later; a
            // null candidate means that side cannot take the card.
            _tryPuts[(int)UIGame42CardTable.PutSide.Mid] = midCard;
            _tryPuts[(int)UIGame42CardTable.PutSide.Left] = leftCard;
            _tryPuts[(int)UIGame42CardTable.PutSide.Right] = rightCard;
            return m_CardTable.ShowTryPutCards(midCard, leftCard, rightCard);
        }

        internal void ShowChoiceGo(UIGame42CardTable.PutSide side)
        {
            m_CardTable.SelectTryPutSide(side);
        }

        /// <summary>
        /// 放手: 牌飞到所选一边的提示位置 (那边没有提示时不飞)
        /// </summary>
        internal IEnumerator CardApproachTable(UIGame42CardTable.PutSide side, int card, Vector3 position, UIWhirlScp.Type screen)
        {
            return m_CardTable.FlyPutCard(side, card, position, screen);
        }

        /// <summary>
        /// 牌放到了桌上: 接得上服务器给的这一端就发出牌请求, 接不上就回到手里
        /// </summary>
        internal void ShowOutCardEnd(UIGame42CardTable.PutSide side, int card, Vector3 position)
        {
            cardPutInTable put = _tryPuts[(int)side];
            // A drop on a side with no candidate, or with a candidate for a different card, counts
            // as a failed play: the hints go and the card is put back a frame later.
            if (put == null || put.card != card)
            {
                m_CardTable.ClearTryPutItems();
                StartCoroutine(BackToHand(card));
                return;
            }
            // The stored candidate is filled in with the own seat and sent as is; the table is
            // changed only when the server's put-card reply comes back.
            put.chairId = _myChair;
            CS_SUBS_PUT_CARD req = new CS_SUBS_PUT_CARD();
            req.side = (int)side;
            req.put = put;
            SendGapleMessage(ProtoIndexes.GAPLE_SUBS_PUT_CARD, JsonUtility.ToJson(req));
        }

        /// <summary>
        /// 只在手牌里拖动了 (没有出牌): 去掉桌上的提示
        /// </summary>
        internal void DisableMyHandDrag()
        {
            m_CardTable.ClearTryPutItems();
        }

        // 手牌同步 (拖动结束) 之后再把牌放回手里, 仍是自己的回合
        private IEnumerator BackToHand(int card)
        {
            // Waits one frame before re-adding the card to the hand.
            yield return null;
            if (_myChair < 0)
            {
                yield break;
            }
            // Rebuilds the hand from the current cards plus the returned one and pushes the whole
            // list to the seat.
            List<int> cards = new List<int>(m_Players[_myChair].GetHoleCards());
            cards.Add(card);
            m_Players[_myChair].UpdataPlayerAdd(cards.ToArray());
            // Marks the hand again only if the last turn notice is still for this seat.
            if (_turn != null && _turn.chair == _myChair)
            {
                MarkMyTurn();
            }
        }

        // 标出能接上两端的牌, 手牌可以拖到桌上
        private void MarkMyTurn()
        {
            // Highlights by the turn's first-play flag and the chain's two end points; the true
            // argument below also reaches inactive card objects.
            m_Players[_myChair].HighLightCards(_turn.isFirst, _turn.leftPoint, _turn.rightPoint);
            foreach (UIGame42PlayerCard cards in m_Players[_myChair].GetComponentsInChildren<UIGame42PlayerCard>(true))
            {
                cards.StartWhile();
            }
        }

        #endregion

        #region 服务器消息

        private void OnRoomEnter(int eventId, object data)
        {
            LoadRoom(LobbyManager.GetInstance().GetRoomEnterBody());
        }

        private void LoadRoom(ClientProto.SC_CMD_ROOM_ENTER_body body)
        {
            if (body == null)
            {
                return;
            }
            // A reload first closes any result page and clears the turn, since the reply gives no
            // current turn.
            UIGame42ResultPage.Close();
            _roomId = body.roomid;
            _turn = null;
            // The previous settings are kept when the reply has no private JSON.
            if (body.roomInfo != null && !string.IsNullOrEmpty(body.roomInfo.fixRoomPrivate))
            {
                _roomPrivate = JsonUtility.FromJson<FixRoomGapleInfo>(body.roomInfo.fixRoomPrivate);
            }
            if (body.roomInfo != null)
            {
                m_ForUI.DisplayRoomId(body.roomInfo.roomtype, body.roomid);
            }
            m_ForUI.DisplayBind(_roomPrivate.blind);

            string myId = LoginManager.GetInstance().GetAccountBaseInfo().id;
            _myChair = -1;
            // Every seat is first reset to empty, so seats missing from the member list end up
            // cleared.
            for (int i = 0; i < m_Players.Length; i++)
            {
                m_Players[i].SitDown(EmptyChair(i), null, false);
            }
            ClientProto.RoomMember[] members = body.memberlist ?? new ClientProto.RoomMember[0];
            foreach (ClientProto.RoomMember member in members)
            {
                // Members with a chair outside the seat array are skipped.
                if (member.chair < 0 || member.chair >= m_Players.Length)
                {
                    continue;
                }
                // The own seat is built from the member's money through MemberChair and marked as
                // self; other seats are loaded as re-entered players.
                if (member.id == myId)
                {
                    _myChair = member.chair;
                    m_Players[member.chair].SitDown(MemberChair(member), member, true);
                }
                else
                {
                    m_Players[member.chair].LoadReEnterTablePlayer(member, false);
                }
            }
            // The chain and the move history are cleared; put-card replies fill the table again.
            m_CardTable.ClearTable();
            UIGame42MoveHistory.Reset();
        }

        private void OnGameMessage(int eventId, object data)
        {
            GapleGameMessage msg = data as GapleGameMessage;
            if (msg == null)
            {
                return;
            }
            // Set before the handlers run, so anything sent from a handler carries the sequence of
            // the message now being handled.
            LogicSeq = msg.logicSeq;
            // Subcommands with no case here are ignored.
            switch ((ProtoIndexes)msg.subcmd)
            {
                case ProtoIndexes.GAPLE_SUBS_GAME_START:
                    OnGameStart(msg.gameStart);
                    break;
                case ProtoIndexes.GAPLE_SUBS_NOTICE_PLAY:
                    OnNoticePlay(msg.noticePlay);
                    break;
                case ProtoIndexes.GAPLE_SUBS_PUT_CARD:
                    OnPutCard(msg.putCard);
                    break;
                case ProtoIndexes.GAPLE_SUBS_PASS:
                    OnPass(msg.pass);
                    break;
                case ProtoIndexes.GAPLE_SUBS_COMP_CARDS_RES:
                    OnCompCardsRes(msg.compCardsRes);
                    break;
                case ProtoIndexes.GAPLE_SUBS_ROBOT:
                    // A robot notice only switches that seat's robot marker.
                    m_Players[msg.robot.chair].IsRobot(msg.robot.isRobot);
                    break;
                case ProtoIndexes.GAPLE_SUBS_ROOM_BACKLOBBY:
                    OnBackLobby(msg.backLobby);
                    break;
                case ProtoIndexes.GAPLE_SUBS_STANDUP:
                    OnStandUp(msg.standUp);
                    break;
                case ProtoIndexes.GAPLE_SUBS_SITDOWN:
                    OnSitDown(msg.sitDown);
                    break;
            }
        }

        // 开局: 各座位的状态, 自己的手牌翻开, 别人的显示牌数
        private void OnGameStart(SC_SUBS_GAME_START start)
        {
            UIGame42ResultPage.Close();
            _turn = null;
            // A fresh TableData per round; put-card replies write into it before it goes to the
            // card table.
            _table = new UIGame42CardTable.TableData();
            m_CardTable.ClearTable();
            // The table is set to its opening state: the first-play flag, no first card and empty
            // left and right chains.
            m_CardTable.SetTableData(true, null, new cardPutInTable[0], new cardPutInTable[0]);
            UIGame42MoveHistory.AddGameStart(start.gameNum);
            m_ForUI.DisplayPeriodeNum(start.gameNum);
            bool mePlaying = false;
            foreach (ChairStatus chair in start.chairs)
            {
                UIGame42Player player = m_Players[chair.charId];
                player.PlayerNextRoundChear();
                player.UpdatePlayerData(chair);
                player.UpdatePlayerD(chair.charId == start.dChair);
                // Only the own seat, and only when it plays this round, gets the deal animation
                // with its hole cards; mePlaying then tells the card table whether this player
                // takes part.
                if (chair.charId == _myChair && chair.isPlaying)
                {
                    mePlaying = true;
                    StartCoroutine(player.DealCardAnimation(chair.holeCards));
                }
            }
            m_CardTable.SetMePlaying(mePlaying);
        }

        // 轮到一个座位: 它的倒计时; 轮到自己时标出能出的牌
        private void OnNoticePlay(SC_SUBS_NOTICE_PLAY turn)
        {
            // Stored so that a returned card can re-mark the hand if the turn is still this
            // seat's.
            _turn = turn;
            for (int i = 0; i < m_Players.Length; i++)
            {
                // Only the seat whose turn it is shows a countdown and has its pass marker
                // cleared; every other seat's countdown is set to 0, 0.
                if (i == turn.chair)
                {
                    m_Players[i].PlayerConsoling(false);
                    m_Players[i].ShowCountDown(turn.time, turn.totalTime);
                }
                else
                {
                    m_Players[i].ShowCountDown(0, 0);
                }
            }
            if (turn.chair == _myChair)
            {
                MarkMyTurn();
            }
        }

        // 一个座位出了牌: 牌从它那里飞到牌链上
        private void OnPutCard(SC_SUBS_PUT_CARD put)
        {
            UIGame42Player player = m_Players[put.chair];
            player.ShowCountDown(0, 0);
            // A play on the Mid side is the opening play. The server's first card and both chains
            // replace the stored ones.
            _table.IsOpening = put.side == (int)UIGame42CardTable.PutSide.Mid;
            _table.FirstCard = put.firstCard;
            _table.LeftCards = put.leftCards;
            _table.RightCards = put.rightCards;
            // The flying card objects are taken from the seat before its hand or card count is
            // changed.
            UIGame42Card[] flyCards = player.GetPlayCards(put.put.card);
            if (put.chair == _myChair)
            {
                player.PlayerOutCard(put.put.card);
            }
            else
            {
                player.UpdatePlayerOtherHoleCardCount(put.cardCount);
            }
            // The bool tells the card table whether the new card went to the left end.
            StartCoroutine(m_CardTable.ReplaceTableCard(_table, put.side == (int)UIGame42CardTable.PutSide.Left, put.put.card, flyCards));
            UIGame42MoveHistory.AddMove(player.NickName, TPBetState.enTPBetState_PLAY, put.put.card, string.Empty, 0, 0);
        }

        private void OnPass(SC_SUBS_PASS pass)
        {
            UIGame42Player player = m_Players[pass.chair];
            player.ShowCountDown(0, 0);
            // A pass shows the seat's pass marker and the values it lacks (notHaveDice).
            player.PlayerConsoling(true);
            player.PlayerGetLackDice(pass.notHaveDice);
            UIGame42MoveHistory.AddMove(player.NickName, TPBetState.enTPBetState_PASS, -1, string.Empty, 0, 0);
        }

        // 比牌结果: 各座位亮牌, 输赢的筹码, 结果页
        private void OnCompCardsRes(SC_SUBS_COMP_CARDS_RES res)
        {
            _turn = null;
            int[] icons = new int[res.AllPlayerCmpRes.Length];
            for (int i = 0; i < res.AllPlayerCmpRes.Length; i++)
            {
                CmpPlayer cmp = res.AllPlayerCmpRes[i];
                UIGame42Player player = m_Players[cmp.CharId];
                // The winner shows winJetton and every other seat shows minus loseJetton. With
                // winChair 2, winJetton 500 and loseJetton 100, chair 2 shows +500 and the others
                // -100.
                long winLose = cmp.CharId == res.winChair ? res.winJetton : -res.loseJetton;
                // icons follows the order of AllPlayerCmpRes and is handed to the result page
                // together with the reply.
                icons[i] = player.IconID;
                player.ShowCountDown(0, 0);
                player.SetCompareInfo(cmp);
                player.ShowOtherHoleCards(cmp.holeCards);
                player.ShowBetJettons(cmp.finalJetton, true);
                player.ShowGetJettonsNumber(winLose);
                if (winLose > 0)
                {
                    // The score roll runs only for a positive amount.
                    player.PlayerWinScoreRoll();
                }
                UIGame42MoveHistory.AddResult(cmp.nickName, 0, winLose, 0);
            }
            m_CardTable.SetMePlaying(false);
            UIGame42ResultPage.ToggleResultPageGo(res, icons);
        }

        private void OnSitDown(SC_SUBS_SITDOWN sit)
        {
            // A failed sit-down only shows the server's error as a tip.
            if (!sit.result)
            {
                GameManager.ShowMessage(sit.errmsg, GameManager.MessageType.enType_Tip);
                return;
            }
            bool isMe = sit.member.id == LoginManager.GetInstance().GetAccountBaseInfo().id;
            if (isMe)
            {
                _myChair = sit.chair.charId;
            }
            // The member's chair is filled from the seat status before the shared member list is
            // updated.
            sit.member.chair = sit.chair.charId;
            m_Players[sit.chair.charId].SitDown(sit.chair, sit.member, isMe);
            SetRoomMember(sit.member.id, sit.member);
            UIGame42MoveHistory.AddSitDown(sit.member.name);
        }

        private void OnStandUp(SC_SUBS_STANDUP stand)
        {
            UIGame42Player player = m_Players[stand.chair];
            // A pending stand-up only marks the seat; the seat is cleared when a later notice has
            // willStandUp false.
            if (stand.willStandUp)
            {
                player.PlayerWillStandUp(true);
                return;
            }
            UIGame42MoveHistory.AddStandUp(player.NickName);
            LeaveSeat(stand.chair);
        }

        // 离开牌桌: 自己离开时回大厅 (或桌子列表), 别人离开时他的座位空出
        private void OnBackLobby(SC_SUBS_ROOM_BACKLOBBY back)
        {
            if (!back.result)
            {
                GameManager.ShowMessage(back.reason, GameManager.MessageType.enType_Tip);
                return;
            }
            // This account leaving hands over to the lobby with the returned jetton; no seat is
            // cleared here.
            if (back.levelPlayerId == LoginManager.GetInstance().GetAccountBaseInfo().id)
            {
                LobbyManager.GetInstance().BackFromGapleRoom(back.jetton);
                return;
            }
            for (int i = 0; i < m_Players.Length; i++)
            {
                // Every ready seat with that player's id is cleared.
                if (m_Players[i].IsReady && m_Players[i].UserId == back.levelPlayerId)
                {
                    LeaveSeat(i);
                }
            }
        }

        // 房间里的聊天: 说话人座位上的气泡
        private void OnChat(int eventId, object data)
        {
            // Cast directly: the CHAT event is expected to carry an SC_CMD_CHAT.
            ClientProto.SC_CMD_CHAT chat = (ClientProto.SC_CMD_CHAT)data;
            for (int i = 0; i < m_Players.Length; i++)
            {
                if (m_Players[i].IsReady && m_Players[i].UserId == chat.body.playerId)
                {
                    // The content is shown as an emoji when its type equals
                    // LobbyManager.CHAT_TYPE_EMOJ, otherwise as text.
                    m_Players[i].PlayerSendMsg(chat.body.content.type == LobbyManager.CHAT_TYPE_EMOJ, chat.body.content.tent);
                }
            }
        }

        private void LeaveSeat(int chair)
        {
            UIGame42Player player = m_Players[chair];
            // The member list is updated before the seat is cleared, because the player's id is
            // read from the seat.
            SetRoomMember(player.UserId, null);
            player.CleanPlayerData();
            player.ClearPlayerData();
            if (chair == _myChair)
            {
                _myChair = -1;
            }
        }

        #endregion

        // 进房应答里的座位名单随坐下站起更新 (菜单按它判断自己是否坐着)
        private static void SetRoomMember(string playerId, ClientProto.RoomMember member)
        {
            // Edits the reply held by LobbyManager in place, so a later LoadRoom from that same
            // object sees these seat changes.
            ClientProto.SC_CMD_ROOM_ENTER_body body = LobbyManager.GetInstance().GetRoomEnterBody();
            if (body == null)
            {
                return;
            }
            List<ClientProto.RoomMember> members = new List<ClientProto.RoomMember>(body.memberlist ?? new ClientProto.RoomMember[0]);
            // Every entry with that id is removed first, so a member is never listed twice; a null
            // member only removes.
            members.RemoveAll(m => m.id == playerId);
            if (member != null)
            {
                members.Add(member);
            }
            body.memberlist = members.ToArray();
        }

        private void SendGapleMessage(ProtoIndexes subcmd, string json)
        {
            // Wraps the subcommand and JSON as a game message for game 42.
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GapleGameId, (int)subcmd, json);
        }

        private static ChairStatus EmptyChair(int chair)
        {
            // Only the chair is set; all other fields keep their defaults, which is how an empty
            // seat is shown.
            ChairStatus status = new ChairStatus();
            status.charId = chair;
            return status;
        }

        private static ChairStatus MemberChair(ClientProto.RoomMember member)
        {
            ChairStatus status = EmptyChair(member.chair);
            status.bIsSet = true;
            status.playerid = member.id;
            status.playerNickName = member.name;
            // The member's jetton is shown as the seat's chips and the member's coin as the total
            // money.
            status.totalJetton = member.jetton;
            status.allPacketJetton = member.coin;
            return status;
        }
    }
}
