/*
 * Drives the 3D view of a card table: it places hand cards and a middle stack of face-down cards,
 * moves chip stacks between seats and pool piles, shows seat info and timers, and moves the "D"
 * marker. Init (or SetTableMaxCapacity) picks the open positions from RootForPointGame.mSetOpenSet
 * and packs them into per-seat arrays. These two must run before any method that loops over those
 * arrays, because the arrays stay null until then. Incoming chair ids pass through CheckTableID,
 * which remaps them in place through _chair2ItemMap, and InitPlayerInfo can rotate that map.
 * CalcChipsHeap turns an amount into chip meshes for the stack components.
 */
using DG.Tweening;
using UnityEngine;
using System.Text;
using System;
using System.Collections.Generic;
using enTPBetState = TPBetState;

namespace PointGame
{
    /// <summary>
    /// Pairs the two chip stacks that belong to one seat. Because this is a struct held in an
    /// array, its fields must be set through the array element (such as _playerChips[i].chips);
    /// copying it to a local and assigning there would not change the array.
    /// </summary>
    struct TableChipsCache
    {
        /// <summary>
        /// Filled from m_PlayerChipsItems for the seat.
        /// </summary>
        internal Point3DChips chips;
        /// <summary>
        /// Filled from m_SendChipsItems for the seat; bet amounts are added here.
        /// </summary>
        internal Point3DChips reserve;

        /// <summary>
        /// Binds both stacks to the controller. It runs after the two fields are set, and acts on
        /// the fields of this struct value.
        /// </summary>
        internal void Init(Point3DController target)
        {
            chips.Init(target);
            reserve.Init(target);
        }
    }

    internal sealed class Point3DController : MonoBehaviour
    {
        /// <summary>
        /// Card meshes, looked up by the triangular index that GetCardMesh computes.
        /// </summary>
        [HeaderAttribute("Card")]
        [SerializeField]
        private Mesh[] m_CardMesh = new Mesh[1];

        /// <summary>
        /// One mesh per denomination, indexed in parallel with _CHIPS_FIXED_VALUE_ by
        /// CalcChipsHeap.
        /// </summary>
        [HeaderAttribute("Chips")]
        [SerializeField]
        Mesh[] m_ChipsMesh = new Mesh[1];

        /// <summary>
        /// Card items for every physical position, in the same order as m_PlayerInfoItems,
        /// m_PlayerChipsItems and m_SendChipsItems. Index i in each refers to the same position.
        /// </summary>
        [SerializeField]
        Point3DCard[] m_CardItems;
        /// <summary>
        /// Its position is passed to every UpdateHandCard and TryRecycleToMid call as the middle
        /// point of the table.
        /// </summary>
        [SerializeField]
        Transform m_MidCardTF;

        [SerializeField]
        Point3DChips[] m_PlayerChipsItems;
        [SerializeField]
        Point3DChips[] m_SendChipsItems;
        /// <summary>
        /// Pool piles. CheckTableInSecond accepts pool ids 0 to 2 only.
        /// </summary>
        [SerializeField]
        Point3DChips[] m_PoolChipsItems;

        [HeaderAttribute("Chair")]
        [SerializeField]
        Point3DPlayerInfo[] m_PlayerInfoItems;

        [HeaderAttribute("Text In Table")]
        [SerializeField]
        TextMesh m_TableChipPoolCountText;

        [HeaderAttribute("D in table")]
        [SerializeField]
        GameObject m_DGo;

        /// <summary>
        /// Face-down cards in the middle stack. The first _curFakeCardInMidShowCount entries are
        /// meant to be active.
        /// </summary>
        [SerializeField]
        GameObject[] m_FakeCardInMid;

        [HeaderAttribute("Card point in table")]
        [SerializeField]
        Material m_RedMaterial;

        [SerializeField]
        Material m_GreenMaterial;

        /// <summary>
        /// Compacted per-seat arrays, sized _tableMaxCapacity. Index k is the k-th open position in
        /// m_CardItems order.
        /// </summary>
        Point3DCard[] _playerCardByChairId;
        TableChipsCache[] _playerChips;
        Point3DChips[] _tableChips;
        Point3DPlayerInfo[] _playerInfo;

        /// <summary>
        /// Order in which seat indices asked for a hand-card slot; a seat's position in this list
        /// is its slot number (see FIX_CHAIR_ID).
        /// </summary>
        List<int> _midCardIndexLst = new List<int>();

        /// <summary>
        /// Number of middle-stack cards currently counted as shown, kept between 0 and
        /// _curFakeCardInMidMaxCount by the push and pick methods.
        /// </summary>
        int _curFakeCardInMidShowCount;
        /// <summary>
        /// Set by Init to four times the capacity.
        /// </summary>
        int _curFakeCardInMidMaxCount;

        int _curDIndex;


        /// <summary>
        /// Zero until Init or SetTableMaxCapacity runs, so CheckTableID rejects every id before
        /// then.
        /// </summary>
        int _tableMaxCapacity;

        /// <summary>
        /// Maps an incoming chair id (the index) to a compacted seat index (the value). It is
        /// identity after setup and rotated by InitPlayerInfo.
        /// </summary>
        int[] _chair2ItemMap;

        /// <summary>
        /// Running tween of the D marker, so a new move can kill it first.
        /// </summary>
        DG.Tweening.Tweener _dFlyTw;

        /// <summary>
        /// Chip denominations in ascending order; CalcChipsHeap walks this list greedily from the
        /// largest usable value.
        /// </summary>
        internal long[] _CHIPS_FIXED_VALUE_ = new long[] { 1, 2, 5, 10, 20, 50, 100, 200, 500, 1000, 2000, 5000, 10000, 20000, 50000, 100000, 200000, 500000, 1000000, 2000000, 5000000, 10000000, 20000000, 50000000, 100000000, 200000000, 500000000, 1000000000, 2000000000, 5000000000, 10000000000, 20000000000, 50000000000 };
        /// <summary>
        /// Upper limit of each heap, in ascending order. Its length (3) is the heap count passed to
        /// GetCurrectHeapCount everywhere.
        /// </summary>
        internal long[] _CHIPS_HEAP_CLIP_ = new long[] { 100000, 100000000, 100000000000 };

        /// <summary>
        /// Delay in seconds between seats when cards are dealt one seat after another.
        /// </summary>
        float _CARD_INTERVALS_ = 0.25f;

#region main game logic

        /// <summary>
        /// Returns the slot of a seat in _midCardIndexLst, adding the seat at the end if it is
        /// missing. Starting from an empty list, asking for seats 0, 1, 2 gives slots 0, 1, 2.
        /// Asking again returns the same slot until MidCardIndexRemove takes the seat out, which
        /// moves every later seat down by one.
        /// </summary>
        int FIX_CHAIR_ID(int inLog)
        {
            int index = _midCardIndexLst.IndexOf(inLog);
            if (index == -1)
            {
                index = _midCardIndexLst.Count;
                _midCardIndexLst.Add(inLog);
            }
            return index;
        }
        /// <summary>
        /// Shows the black head mask on every seat when given Hide, and clears it for any other
        /// state.
        /// </summary>
        internal void HidePlayerHeadIcon(enHeadIconState hide_show)
        {
            for (int i = 0; i < _playerInfo.Length; i++)
            {
                _playerInfo[i].ShowUserHeadBlackMask(hide_show == enHeadIconState.Hide);
            }
        }

        /// <summary>
        /// Rebuilds the seat arrays for a new capacity (0 to 7). Unlike Init, it resets player
        /// info, clears chips and sets the chair index on each card, and it does not touch the pool
        /// piles or the middle stack.
        /// </summary>
        internal void SetTableMaxCapacity(int inMaxCapacity)
        {
            // Out-of-range capacities and a missing card array leave every existing array
            // unchanged.
            if (inMaxCapacity < 0 || inMaxCapacity > 7)
            {
                return;
            }

            if (m_CardItems == null)
            {
                return;
            }

            _tableMaxCapacity = inMaxCapacity;

            _playerInfo = new Point3DPlayerInfo[_tableMaxCapacity];
            _playerCardByChairId = new Point3DCard[_tableMaxCapacity];
            _chair2ItemMap = new int[_tableMaxCapacity];
            _playerChips = new TableChipsCache[_tableMaxCapacity];


            int curPlayerIndex = 0;
            int curShowIndex = 0;
            for (int i = 0; i < m_CardItems.Length; i++)
            {
                // A value of 1 in the open-set table marks position i as used at this capacity.
                // Used positions are packed into seat indices 0, 1, 2… in order.
                curShowIndex = RootForPointGame.mSetOpenSet[inMaxCapacity, i];
                if (curShowIndex == 1)
                {
                    _playerCardByChairId[curPlayerIndex] = m_CardItems[i];
                    _playerCardByChairId[curPlayerIndex].Init(curPlayerIndex, this);
                    _playerCardByChairId[curPlayerIndex].SetChairIndex(curPlayerIndex);
                    _playerCardByChairId[curPlayerIndex].UpdateCardForm();

                    _chair2ItemMap[curPlayerIndex] = curPlayerIndex;

                    _playerInfo[curPlayerIndex] = m_PlayerInfoItems[i];
                    _playerInfo[curPlayerIndex].ResetPlayerInfo();

                    _playerChips[curPlayerIndex].chips = m_PlayerChipsItems[i];
                    _playerChips[curPlayerIndex].chips.ClearChips();

                    _playerChips[curPlayerIndex].reserve = m_SendChipsItems[i];
                    _playerChips[curPlayerIndex].reserve.ClearChips();

                    // Called through the array element so that the two stacks just assigned are
                    // the ones initialised.
                    _playerChips[curPlayerIndex].Init(this);

                    ++curPlayerIndex;
                }
                else
                {
                    // Positions that are not used at this capacity are hidden or turned off
                    // through their own components.
                    m_CardItems[i].NeedShowOrNot();
                    m_PlayerInfoItems[i].HidePlayerInfo();
                    m_PlayerChipsItems[i].IAmBen();
                    m_SendChipsItems[i].IAmBen();
                }
            }

            // Lays every hand out again in middle-stack form, which also registers each seat in
            // _midCardIndexLst.
            ChangeCardForm(false);
        }

        /// <summary>
        /// Clears every pool pile and both stacks of every seat, using the clear variant that also
        /// handles messages.
        /// </summary>
        void InitTableWithReset()
        {
            for (int i = 0; i < _tableChips.Length; i++)
            {
                _tableChips[i].ClearChipsWithGMsg();
            }

            for (int i = 0; i < _playerChips.Length; i++)
            {
                ResetChipsAndInfo(i);
            }
        }

        /// <summary>
        /// Treats inChairID as a pool index (0 to 2), not a seat id. It clears the seat stacks at
        /// that same index and puts jetton on that pool pile with no action tag.
        /// </summary>
        internal void SendTableInSecond(int inChairID, long jetton)
        {
            if (!CheckTableInSecond(inChairID))
            {
                return;
            }

            ResetChipsAndInfo(inChairID);
            _tableChips[inChairID].AddChips(enChipAct.NONE, jetton);
        }

        /// <summary>
        /// 玩家身前动作ui
        /// </summary>
        /// <param name="inBetState"></param>
        /// <param name="inBetMoney"></param>
        /// <param name="inCurPrice"></param>
        internal void SetPlayerPrice(enTPBetState inBetState, int inChairID, long inBetMoney, long inCurPrice, bool showChips)
        {
            int chairId = inChairID;
            if (!CheckTableID(ref chairId))
            {
                return;
            }

            // Both stacks are cleared first, so the call redraws the seat rather than adding to
            // what is shown.
            ResetChipsAndInfo(chairId);

            // With a positive price, the seat stack is shown first and the completion callback
            // updates the chip label and flies inCurPrice from the send stack. With zero or less,
            // the amount is added to the send stack at once, tagged with the action taken from the
            // bet state.
            if (inCurPrice > 0)
            {
                _playerChips[chairId].chips.ShowChip(inBetMoney, showChips,
                    _playerChips[chairId].reserve.GetCurrectHeapCount(_CHIPS_HEAP_CLIP_.Length),
                    (bool state) =>
                    {
                        _playerInfo[chairId].SetUserChipNum(inBetMoney);
                        _playerChips[chairId].reserve.ChipsFly2Anther(inCurPrice);
                    });
            }
            else
            {
                _playerChips[chairId].reserve.AddChips(GetChipActFromMessage(inBetState), inCurPrice);
                _playerInfo[chairId].SetUserChipNum(inBetMoney);
            }
        }

        /// <summary>
        /// States not listed, and ALLIN, BET and RAISE, give RIASE except that unlisted states keep
        /// the starting value BIG_BLIND.
        /// </summary>
        enChipAct GetChipActFromMessage(enTPBetState inCurAct)
        {
            enChipAct resultAct = enChipAct.BIG_BLIND;

            switch (inCurAct)
            {
                case enTPBetState.enTPBetState_ALLIN:
                case enTPBetState.enTPBetState_BET:
                case enTPBetState.enTPBetState_RAISE:
                    resultAct = enChipAct.RIASE;
                    break;
                case enTPBetState.enTPBetState_BIGBLIND:
                    resultAct = enChipAct.BIG_BLIND;
                    break;
                case enTPBetState.enTPBetState_SMALLBLIND:
                    resultAct = enChipAct.MIN_BLIND;
                    break;
                case enTPBetState.enTPBetState_CHECK:
                    resultAct = enChipAct.CHECK;
                    break;
                case enTPBetState.enTPBetState_CALL:
                    resultAct = enChipAct.CALL;
                    break;
                case enTPBetState.enTPBetState_FOLD:
                    resultAct = enChipAct.FOLD;
                    break;
            }

            return resultAct;
        }

        /// <summary>
        /// 设置桌直接发牌桌子身前筹码
        /// </summary>
        /// <param name="inActionName"></param>
        /// <param name="inChairID"></param>
        /// <param name="inBetMoney"></param>
        internal void SendTableInSecond(enChipAct inActionName, int inChairID, long inBetMoney)
        {
            if (!CheckTableID(ref inChairID))
            {
                return;
            }

            ResetChipsAndInfo(inChairID);
            _playerChips[inChairID].reserve.AddChips(inActionName, inBetMoney);
        }

        /// <summary>
        /// Expects a seat index that has already been remapped; callers run CheckTableID first.
        /// </summary>
        void ResetChipsAndInfo(int inChairID)
        {
            _playerChips[inChairID].chips.ClearChipsWithGMsg();
            _playerChips[inChairID].reserve.ClearChipsWithGMsg();
        }

        /// <summary>
        /// Fills in the seat's nickname and chip info from the status message.
        /// </summary>
        internal void SetPlayerState(int inChairId, DominoProto.ChairStatus inChairStatus)
        {
            if (!CheckTableID(ref inChairId))
            {
                return;
            }

            _playerInfo[inChairId].SetUserNickAndChipInfo(inChairStatus);
        }

        /// <summary>
        /// Seat info gets the chair id as received, while the arrays are indexed by the remapped
        /// id. The hand is then laid out in middle-stack form at the seat's slot.
        /// </summary>
        internal void CreatePlayerInfo(int inChairId)
        {
            int originChairId = inChairId;
            if (!CheckTableID(ref inChairId))
            {
                return;
            }

            _playerInfo[inChairId].Init(originChairId);
            _playerChips[inChairId].chips.Reset();
            _playerChips[inChairId].reserve.Reset();

            int midCardId = FIX_CHAIR_ID(inChairId);
            _playerCardByChairId[inChairId].UpdateHandCard(midCardId, m_MidCardTF.position, false);
        }

        /// <summary>
        /// Rotates the chair map so that map[k] = (k + inChairID) mod capacity. With capacity 5 and
        /// inChairID 2 it becomes 2 - 3 - 4 - 0 - 1, so chair 0 lands on seat 2 and chair 3 on seat
        /// 0. The map is written to the log.
        /// </summary>
        internal void InitPlayerInfo(int inChairID)
        {
            int chairId = 0;
            for (int i = inChairID; i < _tableMaxCapacity; ++i)
            {
                _chair2ItemMap[chairId] = i;
                ++chairId;
            }

            for (int i = 0; i < inChairID; ++i)
            {
                _chair2ItemMap[chairId] = i;
                ++chairId;
            }

            string temp = string.Empty;
            for (int i = 0; i < _chair2ItemMap.Length; i++)
            {
                temp += _chair2ItemMap[i].ToString() + " - ";
            }
            Debug.Log(temp);
        }

        /// <summary>
        /// A point value of 9 uses the red material; every other value uses the green one.
        /// </summary>
        internal Material GetCardPointMaterial(int pointValue)
        {
            if (pointValue == 9)
            {
                return m_RedMaterial;
            }

            return m_GreenMaterial;
        }

        /// <summary>
        /// One-time setup. After the first successful call, _playerChips is non-null and later
        /// calls return at once; SetTableMaxCapacity is the way to rebuild. It also sizes the
        /// middle stack and binds the pool piles.
        /// </summary>
        internal void Init(int inMaxCapacity)
        {
            if (inMaxCapacity < 0 || inMaxCapacity > 7)
            {
                return;
            }

            if (m_CardItems == null)
            {
                return;
            }

            if (_playerChips != null)
            {
                return;
            }

            Debug.Log("-----------------init now-------------" + inMaxCapacity + " " + Time.time);

#region 准备中间牌队列
            _tableMaxCapacity = inMaxCapacity;
            // Four middle cards per seat; with capacity 6, the first 24 fake cards can be shown
            // and the rest are turned off.
            _curFakeCardInMidMaxCount = _tableMaxCapacity * 4;

            for (int i = _curFakeCardInMidMaxCount; i < m_FakeCardInMid.Length; ++i)
            {
                m_FakeCardInMid[i].SetActive(false);
            }
#endregion

            _playerInfo = new Point3DPlayerInfo[_tableMaxCapacity];
            _playerCardByChairId = new Point3DCard[_tableMaxCapacity];
            _chair2ItemMap = new int[_tableMaxCapacity];
            _playerChips = new TableChipsCache[_tableMaxCapacity];

            int curPlayerIndex = 0;
            int curShowIndex = 0;

            // Same position packing as in SetTableMaxCapacity, but the seat components are bound
            // without being reset.
            for (int i = 0; i < m_CardItems.Length; i++)
            {
                curShowIndex = RootForPointGame.mSetOpenSet[inMaxCapacity, i];
                if (curShowIndex == 1)
                {
                    _playerCardByChairId[curPlayerIndex] = m_CardItems[i];
                    _playerCardByChairId[curPlayerIndex].Init(curPlayerIndex, this);
                    _playerCardByChairId[curPlayerIndex].UpdateCardForm();

                    _chair2ItemMap[curPlayerIndex] = curPlayerIndex;

                    _playerInfo[curPlayerIndex] = m_PlayerInfoItems[i];

                    _playerChips[curPlayerIndex].chips = m_PlayerChipsItems[i];
                    _playerChips[curPlayerIndex].reserve = m_SendChipsItems[i];

                    _playerChips[curPlayerIndex].Init(this);

                    ++curPlayerIndex;
                }
                else
                {
                    m_CardItems[i].NeedShowOrNot();
                    m_PlayerInfoItems[i].HidePlayerInfo();
                    m_PlayerChipsItems[i].IAmBen();
                    m_SendChipsItems[i].IAmBen();
                }
            }

            _tableChips = new Point3DChips[m_PoolChipsItems.Length];
            for (int i = 0; i < m_PoolChipsItems.Length; ++i)
            {
                _tableChips[i] = m_PoolChipsItems[i];
                _tableChips[i].Init(this);
            }

            ChangeCardForm(false);
        }

        /// <summary>
        /// Remaps the chair, then passes the card values to the seat's card component in two steps:
        /// first UpdateCard with 0, the card count and false, then UpdateCards with the values and
        /// whether to show them.
        /// </summary>
        internal void SetPlayerCards(int inChairID, int[] inCards, bool inShowCards = false)
        {
            if (!CheckTableID(ref inChairID))
            {
                return;
            }
            _playerCardByChairId[inChairID].UpdateCard(0, inCards.Length, false);
            _playerCardByChairId[inChairID].UpdateCards(inCards, inShowCards);
        }

        /// <summary>
        /// Checks a pool index: only 0, 1 and 2 pass.
        /// </summary>
        bool CheckTableInSecond(int inNeedInterval)
        {
            if (inNeedInterval < 0 || inNeedInterval >= 3)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// 从桌子身前筹码飞到玩家身前
        /// </summary>
        /// <param name="inTableJetton"></param>
        /// <param name="inMoneyByChip"></param>
        /// <param name="inSendID"></param>
        /// <param name="isFromeReconnent"></param>
        internal void ProperClientChipInRoom(int inSendID, long inTableJetton, long inMoneyByChip, long inMidMoney, bool isFromeReconnent)
        {
            int sendId = inSendID;
            if (!CheckTableID(ref sendId))
            {
                return;
            }

            SetTableInSecond();

            for (int i = 0; i < _tableChips.Length; ++i)
            {
                _tableChips[i].ShowMultiCoin(isFromeReconnent,
                    _playerChips[sendId].chips.GetCurrectHeapCount(_CHIPS_HEAP_CLIP_.Length),
                    (bool state) =>
                    {
                        _playerChips[sendId].chips.ChipsFly2Anther(inMoneyByChip);
                        _playerInfo[sendId].SetUserOperResultNum(inMoneyByChip, inTableJetton, inMidMoney);
                        SetChipPoolCount(0);
                    });
            }
        }

        /// <summary>
        /// Serialises an empty CS_SUBS_SHOW_LAST_CARD with JsonUtility and sends it as a game
        /// message for the current game id.
        /// </summary>
        internal void FeschBasicInfo()
        {
            DominoProto.CS_SUBS_SHOW_LAST_CARD lastCard = new DominoProto.CS_SUBS_SHOW_LAST_CARD();
            string msg = JsonUtility.ToJson(lastCard);
            WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, RootForPointGame.GetInstance().mGameID, 16, msg);
        }

        /// <summary>
        /// Accepts ids from 0 to capacity − 1 and replaces the id in place with the mapped seat
        /// index, so callers must use the variable only after a true result.
        /// </summary>
        bool CheckTableID(ref int inTableID)
        {
            if (inTableID < 0 || inTableID >= _tableMaxCapacity)
            {
                return false;
            }

            inTableID = _chair2ItemMap[inTableID];
            return true;
        }

        /// <summary>
        /// Clears all chip stacks and hides the history view on every seat; by default the hands
        /// are first laid out again in middle-stack form.
        /// </summary>
        internal void UpdateLabel(bool needResetCardForm = true)
        {
            if (needResetCardForm)
            {
                ChangeCardForm(false);
            }

            SetTableInSecond();

            for (int i = 0; i < _playerInfo.Length; ++i)
            {
                _playerInfo[i].HideHisRecord();
            }
        }

        /// <summary>
        /// Calls Reset on both stacks of each seat, without clearing the pool piles.
        /// </summary>
        internal void ResetChips()
        {
            for (int i = 0; i < _tableMaxCapacity; i++)
            {
                _playerChips[i].chips.Reset();
                _playerChips[i].reserve.Reset();
            }
        }

        /// <summary>
        /// Clears the pool piles and all seat stacks, then calls Reset on every send stack.
        /// </summary>
        internal void SetTableInSecond()
        {
            InitTableWithReset();
            for (int i = 0; i < _playerChips.Length; ++i)
            {
                _playerChips[i].reserve.Reset();
            }
        }

        /// <summary>
        /// Redraws the seat stack as exactly inLastTableJetton (no action tag) and writes the same
        /// value to the chip label.
        /// </summary>
        internal void SetPlayer2TableLastPrice(int inChairID, long inLastTableJetton)
        {
            if (!CheckTableID(ref inChairID))
            {
                return;
            }
            ResetChipsAndInfo(inChairID);
            _playerChips[inChairID].chips.Reset();
            _playerChips[inChairID].chips.AddChips(enChipAct.NONE, inLastTableJetton);
            _playerInfo[inChairID].SetUserChipNum(inLastTableJetton);
        }

        /// <summary>
        /// Uses the member's chair and jetton to redraw the seat stack, then fills the seat info
        /// from the member record.
        /// </summary>
        internal void PlayerStandUp(ClientProto.RoomMember member)
        {
            if (member == null)
            {
                return;
            }
            int sendId = member.chair;
            if (!CheckTableID(ref sendId))
            {
                return;
            }


            ResetChipsAndInfo(sendId);
            _playerChips[sendId].chips.Reset();
            _playerChips[sendId].chips.AddChips(enChipAct.NONE, member.jetton);
            _playerInfo[sendId].SetPlayerInfo(member);
        }

        /// <summary>
        /// Switches the seat to its history view. With no hand cards, an empty array or betState 1,
        /// the hand goes back to middle-stack form; otherwise the recorded cards are shown, passing
        /// their count.
        /// </summary>
        internal void SetHisPlayerInfo(DominoProto.hisMemberInfo inMemberInfo)
        {
            if (inMemberInfo == null)
            {
                return;
            }


            int chairId = inMemberInfo.iChairId;
            if (!CheckTableID(ref chairId))
            {
                return;
            }

            _playerInfo[chairId].SwithUserInfo2HistoryRecord(inMemberInfo);
            if (inMemberInfo.handCards == null || inMemberInfo.handCards.Length == 0 || inMemberInfo.betState == 1)
            {
                _playerCardByChairId[chairId].UpdateHandCard(FIX_CHAIR_ID(chairId), m_MidCardTF.position, false);
            }
            else
            {
                _playerCardByChairId[chairId].UpdateCards(inMemberInfo.handCards, inMemberInfo.handCards.Length);
            }
        }

        /// <summary>
        /// Puts the seat's hand in middle-stack form, with a staggered move if asked, and shows the
        /// seat info.
        /// </summary>
        internal void ReadStateOfSelf(int inChairID, bool inNeedInterval = false)
        {
            if (!CheckTableID(ref inChairID))
            {
                return;
            }

            int midCardId = FIX_CHAIR_ID(inChairID);
            _playerCardByChairId[inChairID].UpdateHandCard(midCardId, m_MidCardTF.position, inNeedInterval);

            _playerInfo[inChairID].ShowPlayerInfo();
        }

        /// <summary>
        /// Passes the point value and the open, D-open and no-win flags to the seat's card
        /// component.
        /// </summary>
        internal void SetPlayerCardState(int inChairId, int inPointValue, bool inNeedOpen = false, bool inNeedDOpen = false, bool inNeedDontWin = false)
        {
            if (!CheckTableID(ref inChairId))
            {
                return;
            }

            _playerCardByChairId[inChairId].UpdateCard(inPointValue, inNeedOpen, inNeedDOpen, inNeedDontWin);
        }

        /// <summary>
        /// For each seat in index order, gets (or creates) its slot and moves its hand to that slot
        /// around the middle point. Does nothing before the seat arrays exist.
        /// </summary>
        internal void ChangeCardForm(bool inNeedInterval)
        {
            if (_playerCardByChairId != null)
            {
                int curCardIndex = 0;
                for (int i = 0; i < _playerCardByChairId.Length; ++i)
                {
                    curCardIndex = FIX_CHAIR_ID(i);
                    _playerCardByChairId[i].UpdateHandCard(curCardIndex, m_MidCardTF.position, inNeedInterval);
                }
            }
        }

        void SetDPosition(Vector3 worldPos)
        {
            if (m_DGo != null)
            {
                m_DGo.transform.position = worldPos;
            }
        }

        /// <summary>
        /// Removing a seat moves every seat listed after it down one slot.
        /// </summary>
        void MidCardIndexRemove(int id)
        {
            if (_midCardIndexLst.Contains(id))
            {
                _midCardIndexLst.Remove(id);
            }
        }

        /// <summary>
        /// Remaps the chair and shows inPokerNum cards from inPokerData on that seat.
        /// </summary>
        internal void JettonFromDPok2BetState(int inChairID, int[] inPokerData, int inPokerNum)
        {
            if (!CheckTableID(ref inChairID))
            {
                return;
            }

            _playerCardByChairId[inChairID].UpdateCards(inPokerData, inPokerNum);
        }

        /// <summary>
        /// Loops over all physical positions, including ones hidden at this capacity, and stops
        /// their head-mask timers.
        /// </summary>
        internal void HideAllCropClock()
        {
            for (int i = 0; i < m_PlayerInfoItems.Length; ++i)
            {
                m_PlayerInfoItems[i].StopHeadMask();
            }
        }

        /// <summary>
        /// Hides cards from the top of the middle stack. With 10 shown and inPickCount 3, it hides
        /// indices 9, 8 and 7 and leaves 7 shown. A pick larger than the count stops at zero.
        /// </summary>
        internal void PickMidCardStackCards(int inPickCount)
        {
            if (m_FakeCardInMid == null)
            {
                return;
            }

            int willGoIndexNum = _curFakeCardInMidShowCount - inPickCount;
            if (willGoIndexNum < 0)
            {
                willGoIndexNum = 0;
            }

            // The loop stops at any index outside the max count or the array.
            for (int i = _curFakeCardInMidShowCount - 1; i >= willGoIndexNum; --i)
            {
                if (i >= _curFakeCardInMidMaxCount || i < 0 || i >= m_FakeCardInMid.Length)
                {
                    break;
                }

                m_FakeCardInMid[i].SetActive(false);
            }

            _curFakeCardInMidShowCount = willGoIndexNum;
        }

        /// <summary>
        /// Moves the shown count up by inPushCount, capped at the max count. With 5 shown and a
        /// push of 3, the target is 8, indices 4 to 6 are turned on and the count becomes 8.
        /// </summary>
        internal void PushMidCardStackCards(int inPushCount)
        {
            if (m_FakeCardInMid == null)
            {
                return;
            }

            int willGoIndexNum = _curFakeCardInMidShowCount + inPushCount;
            if (willGoIndexNum > _curFakeCardInMidMaxCount)
            {
                willGoIndexNum = _curFakeCardInMidMaxCount;
            }

            int nowShowIndex = Mathf.Clamp(_curFakeCardInMidShowCount - 1, 0, _curFakeCardInMidMaxCount);
            for (int i = nowShowIndex; i < willGoIndexNum - 1; ++i)
            {
                if (i >= _curFakeCardInMidMaxCount || i < 0 || i >= m_FakeCardInMid.Length)
                {
                    break;
                }

                m_FakeCardInMid[i].SetActive(true);
            }

            _curFakeCardInMidShowCount = willGoIndexNum;
        }

        /// <summary>
        /// Turns the bet state into a chip action and places the amount on the seat's send stack
        /// through the three-argument SendTableInSecond.
        /// </summary>
        internal void NeedCompiseTable2ChipsComeFromSendChip(enTPBetState inActionName, int inChairID, long inActionMoney)
        {
            SendTableInSecond(GetChipActFromMessage(inActionName), inChairID, inActionMoney);
        }

        /// <summary>
        /// 显示玩家准备状态的旋转动画
        /// </summary>
        /// <param name="inChairID"></param>
        internal void ShowWaittingState(int inChairID)
        {
            if (!CheckTableID(ref inChairID))
            {
                return;
            }
            _playerInfo[inChairID].ShowUserHeadBlackMask(true);
        }

        /// <summary>
        /// Each seat's slot is worked out just before it tries to return its hand to the middle. A
        /// seat that succeeds leaves the list, so later seats move down: with list [0, 1, 2], if
        /// seat 0 goes back, seat 1 is then given slot 0.
        /// </summary>
        internal void RecycleHandCards()
        {
            for (int i = 0; i < _playerCardByChairId.Length; ++i)
            {
                int midCardId = FIX_CHAIR_ID(i);
                if (_playerCardByChairId[i].TryRecycleToMid(midCardId, m_MidCardTF.position))
                {
                    MidCardIndexRemove(i);
                }
            }
        }

        /// <summary>
        /// Deals cards to the listed chairs in two phases: first a direct batch given to every seat
        /// at once, then a batch staggered seat by seat. Afterwards the local player's cards are
        /// shown on m_CardItems[0].
        /// </summary>
        internal void DealCards(int[] inChairIDs, int[] inSelfCards, int inStartIndex, int inCardCount, int inDirectCount, bool inNeedAnim)
        {
            if (inChairIDs == null)
            {
                return;
            }

            bool hasSelf = false;
            for (int i = 0; i < inChairIDs.Length; ++i)
            {
                // The local-chair check compares raw ids, so it has to run before CheckTableID
                // rewrites the element.
                if (!hasSelf)
                {
                    hasSelf = inChairIDs[i] == LMMonoSingleton<LobbyManager>.GetInstance().GetMyChairID();
                }

                // The caller's array is rewritten in place with seat indices. Ids that fail the
                // check become seat 0.
                if (!CheckTableID(ref inChairIDs[i]))
                {
                    inChairIDs[i] = 0;
                }
            }

            int playerCount = inChairIDs.Length;
            float delay = 0f;
            if (inDirectCount > 0)
            {
                // The direct count is split evenly and rounded up. For example, 5 direct cards for
                // 2 seats gives 3 per seat, and the start index and remaining count then move by
                // 3.
                int directPerPlayer = Mathf.CeilToInt((float)inDirectCount / (float)inChairIDs.Length);
                for (int i = 0; i < playerCount; ++i)
                {
                    _playerCardByChairId[inChairIDs[i]].DealCard(inNeedAnim, inStartIndex, directPerPlayer, false, 0f, 0f, false, false);
                }

                inStartIndex += directPerPlayer;
                inCardCount -= directPerPlayer;
            }

            if (inCardCount > 0)
            {
                // Delays rise by 0.25 s per seat. With 4 seats they are 0, 0.25, 0.5 and 0.75, and
                // the total interval is 1.0.
                float totalInterval = _CARD_INTERVALS_ * inChairIDs.Length;
                for (int i = 0; i < inChairIDs.Length; ++i)
                {
                    delay = _CARD_INTERVALS_ * i;
                    // The self-card flag is true only for the first card item, and only when
                    // non-empty self cards were given.
                    _playerCardByChairId[inChairIDs[i]].DealCard(inNeedAnim, inStartIndex, inCardCount, true, delay, totalInterval,
                        _playerCardByChairId[inChairIDs[i]] == m_CardItems[0] && inSelfCards != null && inSelfCards.Length > 0,
                        hasSelf);
                }
            }

            // Dealt seats leave the middle-slot list, so their slots are given to the seats left.
            for (int i = 0; i < inChairIDs.Length; ++i)
            {
                MidCardIndexRemove(inChairIDs[i]);
            }

            if (inSelfCards != null)
            {
                m_CardItems[0].ShowSelfCards(inSelfCards);
            }
        }

        /// <summary>
        /// Uses a triangular index: each tens digit t starts after rows of 7, 6, 5… entries, and
        /// the units digit is offset by t. Values 0 to 6 give 0 to 6, 11 gives 7 + 1 − 1 = 7, and
        /// 23 gives 7 + 6 + 3 − 2 = 14. The result is clamped into the mesh array.
        /// </summary>
        internal Mesh GetCardMesh(int inCardValue)
        {
            int meshIndex = 0;
            int tens = inCardValue / 10;
            for (int i = 0; i < tens; ++i)
            {
                meshIndex += 7 - i;
            }

            meshIndex += inCardValue % 10 - tens;
            meshIndex = Mathf.Clamp(meshIndex, 0, m_CardMesh.Length - 1);
            return m_CardMesh[meshIndex];
        }

        /// <summary>
        /// Pads the number to nine digits and puts commas at positions 3 and 7. For example,
        /// 1234567 becomes "001234567" and then "001,234,567".
        /// </summary>
        internal void SetChipPoolCount(long inPoolCount)
        {
            if (m_TableChipPoolCountText != null)
            {
                StringBuilder countText = new StringBuilder(inPoolCount.ToString().PadLeft(9, '0'));
                countText.Insert(3, ',');
                countText.Insert(7, ',');
                m_TableChipPoolCountText.text = countText.ToString();
            }
        }

        /// <summary>
        /// Moves the D marker to the seat's D position, either tweened over 0.5 s or at once. Any
        /// running tween is killed without completing first, so only the latest move finishes. The
        /// remapped seat is stored in _curDIndex.
        /// </summary>
        internal void ShowDPosition(int inChairID, bool inNeedFly)
        {
            if (!CheckTableID(ref inChairID))
            {
                return;
            }

            if (m_DGo == null)
            {
                return;
            }

            if (_dFlyTw != null)
            {
                _dFlyTw.Kill(false);
            }

            Vector3 dPos = _playerInfo[inChairID].GetDPos();
            if (inNeedFly)
            {
                _dFlyTw = m_DGo.transform.DOMove(dPos, 0.5f, false).OnComplete(() =>
                {
                    SetDPosition(dPos);
                    _dFlyTw = null;
                });
            }
            else
            {
                SetDPosition(dPos);
            }

            _curDIndex = inChairID;
        }

        /// <summary>
        /// Clears the table, then animates every seat's send stack toward pool pile inPoolID. All
        /// callbacks share the captured hasArrived flag, so the pool fly and onComplete run once,
        /// on the first callback that reports true.
        /// </summary>
        internal void PlayerChipsFly2Pool(int inPoolID, long inPoolMoney, bool isFromeReconnent, Action onComplete)
        {
            if (!CheckTableInSecond(inPoolID))
            {
                return;
            }

            InitTableWithReset();

            bool hasArrived = false;
            for (int i = 0; i < _playerChips.Length; ++i)
            {
                _playerChips[i].reserve.ShowMultiCoin(isFromeReconnent,
                    _tableChips[inPoolID].GetCurrectHeapCount(_CHIPS_HEAP_CLIP_.Length),
                    (bool state) =>
                    {
                        if (state && !hasArrived)
                        {
                            _tableChips[inPoolID].ChipsFly2Anther(inPoolMoney);
                            hasArrived = true;
                            if (onComplete != null)
                            {
                                onComplete();
                            }
                        }
                    });
            }
        }

        /// <summary>
        /// Hides the whole middle stack and resets every seat's cards.
        /// </summary>
        internal void ResetAllCards()
        {
            PickMidCardStackCards(_curFakeCardInMidMaxCount);
            for (int i = 0; i < _playerCardByChairId.Length; ++i)
            {
                _playerCardByChairId[i].ResetCard();
            }
        }

        /// <summary>
        /// Remaps the chair and sets the seat's head-mask countdown from the current and maximum
        /// time.
        /// </summary>
        internal void SetPlayerClock(int inChairID, int inTime, int inMaxTime)
        {
            if (!CheckTableID(ref inChairID))
            {
                return;
            }

            _playerInfo[inChairID].SetHeadMaskTime(inTime, inMaxTime);
        }

        /// <summary>
        /// Shows the first max-count fake cards, marks the stack full and lays out every hand
        /// again.
        /// </summary>
        internal void FillMidCardStack()
        {
            for (int i = 0; i < _curFakeCardInMidMaxCount; ++i)
            {
                m_FakeCardInMid[i].SetActive(true);
            }

            _curFakeCardInMidShowCount = _curFakeCardInMidMaxCount;
            ChangeCardForm(false);
        }

        /// <summary>
        /// SendTableInSecond remaps its own copy of the chair id, so this method remaps again
        /// before its own steps. The seat info is given the chair id as received.
        /// </summary>
        internal void PlayerSitDown(int inChairID, long inJetton)
        {
            int originChairId = inChairID;
            SendTableInSecond(enChipAct.NONE, inChairID, inJetton);
            if (!CheckTableID(ref inChairID))
            {
                return;
            }

            _playerCardByChairId[inChairID].UpdateHandCard(FIX_CHAIR_ID(inChairID), m_MidCardTF.position, false);
            _playerChips[inChairID].chips.Reset();
            _playerInfo[inChairID].Init(originChairId);
            _playerInfo[inChairID].ShowSitDown();
        }

        /// <summary>
        /// Splits inMoney into up to three heaps and fills each heap with chip meshes by greedy
        /// choice of denomination. It returns the total chip count; zero or less gives empty
        /// outputs and 0. For example, 250000 makes heap 0 = 250000 mod 100000 = 50000 and heap 1 =
        /// 200000, each drawn as one chip (50000 and 200000), so the result is 2.
        /// </summary>
        internal int CalcChipsHeap(long inMoney, out long[] outHeapMoney, out Mesh[][] outHeapMeshes)
        {
            if (inMoney <= 0)
            {
                outHeapMoney = new long[0];
                outHeapMeshes = new Mesh[0][];
                return 0;
            }

            outHeapMoney = new long[_CHIPS_HEAP_CLIP_.Length];
            outHeapMeshes = null;
            int heapCount = -1;
            long leftMoney = inMoney;
            for (int i = 0; i < _CHIPS_HEAP_CLIP_.Length; ++i)
            {
                if (leftMoney <= 0)
                {
                    break;
                }

                // An exact multiple fills the heap to its full limit rather than leaving it at
                // zero. For example, 100000 gives heap 0 = 100000 and nothing is left.
                outHeapMoney[i] = leftMoney % _CHIPS_HEAP_CLIP_[i];
                if (outHeapMoney[i] <= 0)
                {
                    outHeapMoney[i] = _CHIPS_HEAP_CLIP_[i];
                    heapCount = i + 1;
                }
                else
                {
                    heapCount = i + 1;
                }

                leftMoney -= outHeapMoney[i];
            }

            if (heapCount == -1)
            {
                Debug.LogError("error at calc heap array: " + inMoney.ToString());
                outHeapMoney = new long[0];
                outHeapMeshes = new Mesh[0][];
                return 0;
            }

            // The outer array has only heapCount rows. Later heaps have zero money, find no
            // denomination and are skipped before they could be written.
            outHeapMeshes = new Mesh[heapCount][];
            int chipKindCount = 0;
            long heapMoney = 0;
            int totalChipCount = 0;
            List<Mesh> heapMeshes = new List<Mesh>();
            for (int i = 0; i < outHeapMoney.Length; ++i)
            {
                chipKindCount = 0;
                heapMoney = outHeapMoney[i];
                // Counts the leading denominations that are below the heap's limit and no more
                // than its money. After the decrement, chipKindCount is the index of the largest
                // one that can be used.
                for (int j = 0; j < _CHIPS_FIXED_VALUE_.Length; ++j)
                {
                    if (_CHIPS_HEAP_CLIP_[i] > _CHIPS_FIXED_VALUE_[j] && heapMoney >= _CHIPS_FIXED_VALUE_[j])
                    {
                        ++chipKindCount;
                    }
                    else
                    {
                        break;
                    }
                }

                if (chipKindCount == 0)
                {
                    continue;
                }

                if (chipKindCount > 0)
                {
                    --chipKindCount;
                }

                heapMeshes.Clear();
                int chipIndex = chipKindCount;
                // Takes the current denomination while the money still covers it, otherwise steps
                // down. For example, a heap of 100000 (limit 100000) starts at 50000 and uses it
                // twice, giving 2 chips.
                while (chipIndex >= 0)
                {
                    if (heapMoney >= _CHIPS_FIXED_VALUE_[chipIndex])
                    {
                        heapMoney -= _CHIPS_FIXED_VALUE_[chipIndex];
                        heapMeshes.Add(m_ChipsMesh[chipIndex]);
                        ++totalChipCount;
                    }
                    else
                    {
                        --chipIndex;
                    }
                }

                outHeapMeshes[i] = heapMeshes.ToArray();
            }

            return totalChipCount;
        }
#endregion
    }
}
