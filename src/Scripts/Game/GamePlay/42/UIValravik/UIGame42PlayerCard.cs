/*
 * Runs the local player's hand of two-ended pip tiles. Cards sit in a row and can be reordered by
 * dragging sideways, or played by dragging upward while a turn is open. Init or RInit must run
 * first: they lay out the slot positions, hook each card's drag callbacks to OnDragStart,
 * OnDragging and OnDragEnd, and measure the card height used as a drag threshold. During a drag,
 * _cardsDragDisLst holds the shown cards in their current order, and MoveCardToSequenceAry tweens
 * entry i to slot i. The drag-end coroutine reports a played card to UIGame42Root and sends the
 * final order through onDragEndCardSync.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Valravik
{
    /// <summary>
    /// Besides the drag flow, other methods set the turn state, mask cards that can't be played,
    /// and drive the watch-mode counter, the revealed cards and the fly card.
    /// </summary>
    internal class UIGame42PlayerCard : MonoBehaviour
    {
        /// <summary>
        /// Set by StartSelfGame. Play shows the draggable hand, Watch shows the remaining-count
        /// root, and Wait hides both.
        /// </summary>
        internal enum eType
        {
            Wait,
            Play,
            Watch,
        }

        /// <summary>
        /// Hand means the dragged card still counts as part of the row and reorders its neighbours.
        /// Table means it was lifted past _cardHeight and moved to the end of the order.
        /// </summary>
        internal enum eDragType
        {
            Hand,
            Table,
        }

        /// <summary>
        /// Active only in Watch mode. m_CardDragRootGo below is active only in Play mode.
        /// </summary>
        [SerializeField]
        GameObject m_CardCntRootGo;
        [SerializeField]
        GameObject m_CardDragRootGo;

        /// <summary>
        /// Its parent object is what gets shown or hidden, so the parent holds the whole counter
        /// widget.
        /// </summary>
        [SerializeField]
        Text m_HandCardCntTxt;
        [SerializeField]
        GameObject m_HandCardLastOneGo;

        /// <summary>
        /// Animations move and toggle the fly card's parent container, not the card itself.
        /// </summary>
        [SerializeField]
        UIGame42Card m_FlyCard;

        /// <summary>
        /// Draggable hand cards. The array index matches the slot index that ResetCardAry and
        /// SetCardUI use.
        /// </summary>
        [SerializeField]
        UIGame42Card[] m_CardDragAry;
        /// <summary>
        /// Cards used to reveal a hand face down after play, filled by ShowDisplayCards.
        /// </summary>
        [SerializeField]
        UIGame42Card[] m_CardDisplayAry;

        /// <summary>
        /// Opened-card images, indexed in parallel with m_CardDragAry; ShowOpenCard hides the hand
        /// card at the same index.
        /// </summary>
        [SerializeField]
        Image[] m_CardOpenAry;



        /// <summary>
        /// Tween that moves cards into their slots. The OnComplete callback sets it to null, so a
        /// non-null value means a move may still be running.
        /// </summary>
        Sequence      _cardMoveSeq;
        /// <summary>
        /// Kept so StopMoveCard can cancel an unfinished drag-end coroutine when a new drag begins.
        /// </summary>
        Coroutine     _dragEndCor;
        eType         _enType;
        /// <summary>
        /// -1 when no drag is active. ReInit uses it to reset only the card being dragged.
        /// </summary>
        int           _curCardDragIndex = -1;
        /// <summary>
        /// World-space rise above this transform at which a drag leaves the hand. Init replaces the
        /// default with the card's full height times lossyScale.y; a half height of 70 at scale
        /// 0.01 gives 1.4.
        /// </summary>
        float         _cardHeight = 140f;
        /// <summary>
        /// World-space rise at which a play side is highlighted and a release counts as a table
        /// drop. Unlike _cardHeight it is never rescaled.
        /// </summary>
        float         _cardPutTableHeight = 50f;

        /// <summary>
        /// Horizontal spacing between slots in anchored units, also used as the half-width offset
        /// for the world positions.
        /// </summary>
        int              _cardWidth = 70;
        /// <summary>
        /// World x per slot, read by GetDragPstIndex to map a pointer position to a slot.
        /// </summary>
        List<Vector3>    _cardWorldPst = new List<Vector3>();
        /// <summary>
        /// Anchored slot positions. Slot i is (40 + 70 * i, 0), so with seven cards slot 6 is at
        /// (460, 0).
        /// </summary>
        List<Vector2>    _cardPstLst = new List<Vector2>();
        /// <summary>
        /// Built from the shown cards when a drag or play starts, and cleared when the drag ends.
        /// </summary>
        List<UIGame42Card> _cardsDragDisLst = new List<UIGame42Card>();
        
        /// <summary>
        /// Side chosen by the last DragInTable call, used when the card is dropped.
        /// </summary>
        UIGame42CardTable.PutSide _curChoiceType = UIGame42CardTable.PutSide.Mid;

        /// <summary>
        /// True when a card may go to the middle of an empty table; SetPlayTurnInfo and DragInTable
        /// skip the end-matching rules in that case.
        /// </summary>
        bool             _isFirstTurn;
        /// <summary>
        /// Pip values open at the left and right ends of the table, stored by SetPlayTurnInfo.
        /// </summary>
        int              _tableLeftPutPoint;
        int              _tableRightPutPoint;
        /// <summary>
        /// World targets for each play side, taken from GetChoicePuts at drag start and compared by
        /// distance in DragInTable.
        /// </summary>
        Vector3          _midPutPst;
        Vector3          _leftPutPst;
        Vector3          _rightPutPst;
        /// <summary>
        /// Set by StartWhile, cleared when a card is played or by ReInit. Playing a card and
        /// showing play sides both require it.
        /// </summary>
        bool             _isMyDragTurn;

        /// <summary>
        /// Selects which of the two candidate positions GetChoicePuts returns for each side is
        /// used.
        /// </summary>
        UIWhirlScp.Type _curForwardType;
        int[]            _cards;
        eDragType        _curDragType = eDragType.Hand;

        /// <summary>
        /// 拖动结束后同步手牌顺序
        /// </summary>
        internal Action<int[]>    onDragEndCardSync;


        /// <summary>
        /// 初始化玩家手牌显示
        ///     <param name="a"></param>
        /// </summary>
        /// <param name="a"></param>
        internal void Init(UIWhirlScp.Type a)
        {
            // Init and RInit run the same steps: layout, callback wiring, height measurement and
            // card init. The callbacks are assigned rather than added, so calling either again
            // replaces the earlier handlers.
            _curForwardType = a;

            if (m_FlyCard != null)
            {
                m_FlyCard.Init();
            }

            // Slots are only built when there are drag cards, so with an empty array both position
            // lists stay as they were.
            if (m_CardDragAry.Length > 0)
            {
                _cardPstLst.Clear();
                _cardWorldPst.Clear();
                
                Vector2 startPst = new Vector2(40, 0);
                Vector2 cardInterval = new Vector2(_cardWidth, 0);
                Vector2 cardHalfSize = cardInterval / 2;
                
                for (int i = 0; i < m_CardDragAry.Length; i++)
                {
                    // With spacing 70, card 2 gets (40 + 140, 0) = (180, 0).
                    _cardPstLst.Add(startPst + cardInterval * i);
                    m_CardDragAry[i].SetAnchoredPosition(_cardPstLst[i]);
                    // The world position is read after the anchored position is set, so it
                    // reflects the new slot. The half-width (35, 0) is then added to it.
                    _cardWorldPst.Add(m_CardDragAry[i].GetWorldPosition() + cardHalfSize);
                }
            }

            UIGame42PlayerCardDrag drag = null;
            for (int i = 0; i < m_CardDragAry.Length; i++)
            {
                m_CardDragAry[i].Init();
                drag = m_CardDragAry[i].GetComponent<UIGame42PlayerCardDrag>();
                if (drag != null)
                {
                    // The loop variable is copied so each closure keeps its own card index instead
                    // of sharing the final value of i.
                    var tempI = i;
                    drag.onDragStart = () => { OnDragStart(tempI); };
                    drag.onDrag = (pst) => { OnDragging(tempI, pst); };
                    drag.onDragEnd = (pst, qua) => { OnDragEnd(tempI, pst, qua); };
                }
            }

            // drag holds the result for the last card in the array. If that card has no drag
            // component, the height is 0 and any upward move leaves the hand.
            _cardHeight = (drag == null) ? 0 : drag.GetComponent<UIGame42Card>().GetHalfSize().y * 2 * transform.lossyScale.y;

            for (int i = 0; i < m_CardDisplayAry.Length; i++)
            {
                m_CardDisplayAry[i].Init();
            }
        }


        /// <summary>
        /// 重新初始化玩家手牌显示
        /// </summary>
        /// <param name="a"></param>
        internal void RInit(UIWhirlScp.Type a)
        {
            // Same steps as Init. See the comments there.
            _curForwardType = a;

            if (m_FlyCard != null)
            {
                m_FlyCard.Init();
            }

            if (m_CardDragAry.Length > 0)
            {
                _cardPstLst.Clear();
                _cardWorldPst.Clear();
                
                Vector2 startPst = new Vector2(40, 0);
                Vector2 cardInterval = new Vector2(_cardWidth, 0);
                Vector2 cardHalfSize = cardInterval / 2;
                
                for (int i = 0; i < m_CardDragAry.Length; i++)
                {
                    _cardPstLst.Add(startPst + cardInterval * i);
                    m_CardDragAry[i].SetAnchoredPosition(_cardPstLst[i]);
                    _cardWorldPst.Add(m_CardDragAry[i].GetWorldPosition() + cardHalfSize);
                }
            }

            UIGame42PlayerCardDrag drag = null;
            for (int i = 0; i < m_CardDragAry.Length; i++)
            {
                m_CardDragAry[i].Init();
                drag = m_CardDragAry[i].GetComponent<UIGame42PlayerCardDrag>();
                if (drag != null)
                {
                    var tempI = i;
                    drag.onDragStart = () => { OnDragStart(tempI); };
                    drag.onDrag = (pst) => { OnDragging(tempI, pst); };
                    drag.onDragEnd = (pst, qua) => { OnDragEnd(tempI, pst, qua); };
                }
            }

            _cardHeight = (drag == null) ? 0 : drag.GetComponent<UIGame42Card>().GetHalfSize().y * 2 * transform.lossyScale.y;

            for (int i = 0; i < m_CardDisplayAry.Length; i++)
            {
                m_CardDisplayAry[i].Init();
            }
        }


        /// <summary>
        /// 重新计算手牌位置
        /// </summary>
        internal void ResetCardPst()
        {
            // Recomputes the slots without rewiring callbacks. The height comes from card 0
            // directly, whether or not it has a drag component.
            if (m_CardDragAry.Length > 0)
            {
                _cardPstLst.Clear();
                _cardWorldPst.Clear();

                Vector2 startPst = new Vector2(40, 0);
                Vector2 cardInterval = new Vector2(_cardWidth, 0);
                Vector2 cardHalfSize = cardInterval / 2;

                for (int i = 0; i < m_CardDragAry.Length; i++)
                {
                    _cardPstLst.Add(startPst + cardInterval * i);
                    m_CardDragAry[i].SetAnchoredPosition(_cardPstLst[i]);
                    _cardWorldPst.Add(m_CardDragAry[i].GetWorldPosition() + cardHalfSize);
                }

                // Full card height in world units: half size y times 2 times the vertical world
                // scale.
                _cardHeight = m_CardDragAry[0].GetHalfSize().y * 2 * transform.lossyScale.y;
            }
        }


        /// <summary>
        /// 拖动开始
        ///     <param name="a"></param>
        /// </summary>
        /// <param name="a"></param>
        void OnDragStart(int a)
        {
            // Cancels any drag-end coroutine and tween and snaps every card to its array-index
            // slot, so the order rebuilt below starts from a settled row.
            StopMoveCard();
            _curCardDragIndex = a;

            _curDragType = eDragType.Hand;
            // Moving the card to the last sibling draws it above the other cards while it is
            // dragged.
            m_CardDragAry[a].transform.SetAsLastSibling();

            // Shown cards are collected in array order. Hidden (already played) cards are left
            // out, so the row closes up.
            _cardsDragDisLst.Clear();
            for (int i = 0; i < m_CardDragAry.Length; i++)
            {
                if (m_CardDragAry[i].IsShown())
                {
                    _cardsDragDisLst.Add(m_CardDragAry[i]);
                }
            }

            // Play targets are computed only when the player may play. Otherwise DragInTable
            // returns early and the targets are never read.
            if (_isMyDragTurn)
            {
                if (_isFirstTurn)
                {
                    // On a first turn only the middle side applies. The connect type comes from
                    // comparing the card's own two pip values.
                    var a1 = new GAPLEProto.cardPutInTable();
                    a1.card = m_CardDragAry[a].Number;
                    a1.connectType = GetPutCardType(m_CardDragAry[a]);

                    // The result is indexed 0 middle, 1 left, 2 right, and a null entry means that
                    // side is unavailable. Each entry holds a horizontal position at 0 and another
                    // at 1.
                    var outArr = UIGame42Root.GetInstance().GetChoicePuts(a1, null, null);

                    if (outArr[0] != null)
                    {
                        _midPutPst = _curForwardType == UIWhirlScp.Type.Horizontal ? outArr[0][0] : outArr[0][1];
                    }
                    else
                    {
                        // With no middle entry the target falls back to the world origin.
                        _midPutPst = Vector3.zero;
                    }
                }
                else
                {
                    GAPLEProto.cardPutInTable a1 = null;
                    GAPLEProto.cardPutInTable a2 = null;

                    GAPLEProto.CardConnectType connectType = GAPLEProto.CardConnectType.BOTH;

                    // connectType is shared between the two calls but written only when a call
                    // returns true. Each request is built only when its call succeeds, so a stale
                    // value is never used.
                    if (GetPutCardType(m_CardDragAry[a], _tableLeftPutPoint, true, ref connectType))
                    {
                        a1 = new GAPLEProto.cardPutInTable();
                        a1.card = m_CardDragAry[a].Number;
                        a1.connectType = connectType;
                    }

                    if (GetPutCardType(m_CardDragAry[a], _tableRightPutPoint, false, ref connectType))
                    {
                        a2 = new GAPLEProto.cardPutInTable();
                        a2.card = m_CardDragAry[a].Number;
                        a2.connectType = connectType;
                    }

                    var outArr = UIGame42Root.GetInstance().GetChoicePuts(null, a1, a2);

                    // The far-off value 7777 makes an unavailable side lose the distance
                    // comparison. If both sides are unavailable the distances tie and DragInTable
                    // picks Right.
                    _leftPutPst = _rightPutPst = Vector3.one * 7777;

                    if (outArr[1] != null)
                    {
                        _leftPutPst = _curForwardType == UIWhirlScp.Type.Horizontal ? outArr[1][0] : outArr[1][1];
                    }

                    if (outArr[2] != null)
                    {
                        _rightPutPst = _curForwardType == UIWhirlScp.Type.Horizontal ? outArr[2][0] : outArr[2][1];
                    }
                }
            }
        }

        /// <summary>
        /// 拖动进行时
        ///     <param name="a"></param>
        /// </summary>
        /// <param name="a"></param>
        void OnDragging(int a, Vector3 b)
        {
            _curCardDragIndex = a;
            // The pointer height is measured against this component's transform, not the card's
            // start position.
            var cardPst = transform.position;
            if (b.y - cardPst.y > _cardHeight)
            {
                // 选中
                if (_curDragType == eDragType.Hand)
                {
                    // The switch to Table runs once per crossing, because the type only changes
                    // back after dropping below the threshold.
                    _curDragType = eDragType.Table;

                    // ---要切换牌放到桌面
                    InhandToTable(a);
                }
            }
            else
            {
                // Back below the lift height, the card rejoins the row and can swap places again.
                _curDragType = eDragType.Hand;

                // 在手牌上点前与其他牌交换位置
                DragInhand(a, b);
            }

            // This check is separate from the lift check above, so one pointer position can both
            // reorder the row and highlight a play side.
            if (b.y - cardPst.y > _cardPutTableHeight)
            {
                //  ---显示出牌位置选择
                DragInTable(a, b);
            }
            else
            {
                // Below the lower threshold any play-side highlight is cleared.
                UIGame42Root.GetInstance().ShowChoiceGo(UIGame42CardTable.PutSide.None);
            }
        }

        /// <summary>
        /// 拖动结束
        ///     <param name="a"></param>
        ///     <param name="b"></param>
        ///     <param name="c"></param>
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        void OnDragEnd(int a, Vector3 b, Quaternion c)
        {
            // The handle is stored so StopMoveCard can interrupt the animation if a new drag
            // starts.
            _dragEndCor = StartCoroutine(_OnDragEnd(a, b, c));
        }


        /// <summary>
        /// 协程 - 拖动结束
        ///     <param name="index"></param>
        ///     <param name="pst"></param>
        ///     <param name="qua"></param>
        /// </summary>
        /// <param name="index"></param>
        /// <param name="pst"></param>
        /// <param name="qua"></param>
        IEnumerator _OnDragEnd(int index, Vector3 pst, Quaternion qua)
        {
            if (_cardMoveSeq != null)
            {
                // Stops the tween started during dragging so it does not fight the final
                // placement.
                _cardMoveSeq.Kill();
            }

            // The card's position in the current drag order, later replaced if the drop picks a
            // new slot.
            var dragIndex = _cardsDragDisLst.FindIndex(a => a == m_CardDragAry[index]);
            var isPutOut = false;
            var putCard = -1;

            // A release above the lower threshold counts as a table drop even if the card never
            // rose past _cardHeight.
            if (pst.y - transform.position.y > _cardPutTableHeight)
            {
                _curDragType = eDragType.Table;
            }

            if (_curDragType == eDragType.Table)
            {
                // 如果还能出牌，则出牌
                if (_isMyDragTurn)
                {
                    // The turn flag is cleared before the yield below, so a second drop during the
                    // animation cannot play another card.
                    _isMyDragTurn = false;

                    m_CardDragAry[index].Hide();
                    _cardsDragDisLst.Remove(m_CardDragAry[index]);

                    isPutOut = true;
                    putCard = m_CardDragAry[index].Number;

                    // Waits for the root's approach animation, passing the chosen side, the card
                    // number, the release position and the orientation.
                    yield return UIGame42Root.GetInstance().CardApproachTable(_curChoiceType, m_CardDragAry[index].Number, pst, _curForwardType);
                }
                else
                {
                    // Without a turn, a table drop becomes a reorder: the release x picks the slot
                    // and the card is reinserted there.
                    var newIndex = GetDragPstIndex(pst);
                    if (newIndex != dragIndex)
                    {
                        dragIndex = newIndex;

                        _cardsDragDisLst.Remove(m_CardDragAry[index]);
                        _cardsDragDisLst.Insert(newIndex, m_CardDragAry[index]);
                    }

                    // The card is placed back at the release point face up, so the next tween
                    // slides it from there into its slot.
                    _cardsDragDisLst[dragIndex].ShowFront();
                    _cardsDragDisLst[dragIndex].SetPosition(pst);
                }
            }
            else
            {
                _cardsDragDisLst[dragIndex].ShowFront();
                _cardsDragDisLst[dragIndex].SetPosition(pst);
            }

            // Tweens every remaining card to the slot matching its list index, closing any gap
            // left by a played card.
            MoveCardToSequenceAry();

            if (_cardMoveSeq != null)
            {
                // Waits until the sequence finishes, or is killed, before reporting.
                yield return _cardMoveSeq.WaitForCompletion();
            }
            else
            {
                yield return null;
            }

            // putCard stays -1 unless a card was played, so the root is told about a play only
            // after the row has settled.
            if (putCard != -1)
            {
                // 显示完成后通知UIGame42View
                UIGame42Root.GetInstance().ShowOutCardEnd(_curChoiceType, putCard, pst);
            }

            if (onDragEndCardSync != null)
            {
                // Card numbers in their new left-to-right order; a played card is already removed
                // from the list.
                var myCards = new int[_cardsDragDisLst.Count];
                for (int i = 0; i < _cardsDragDisLst.Count; i++)
                {
                    myCards[i] = _cardsDragDisLst[i].Number;
                }

                onDragEndCardSync(myCards);
            }

            _cardsDragDisLst.Clear();
            _curCardDragIndex = -1;

            // When no card was played, the root's DisableMyHandDrag is called.
            if (!isPutOut)
            {
                UIGame42Root.GetInstance().DisableMyHandDrag();
            }

            // Cleared so StopMoveCard does not try to stop a coroutine that has already finished.
            _dragEndCor = null;
        }

        /// <summary>
        /// 移动卡片到指定位置排队
        ///     <param name="delay"></param>
        /// </summary>
        /// <param name="delay"></param>
        void MoveCardToSequenceAry(float delay = 0)
        {
            if (_cardMoveSeq != null)
            {
                // Restarting kills the previous sequence, so only one layout tween runs at a time.
                _cardMoveSeq.Kill();
            }
            _cardMoveSeq = DOTween.Sequence();

            for (int i = 0; i < _cardsDragDisLst.Count; i++)
            {
                // Every tween is inserted at time 0, so all cards move together over 0.2 seconds
                // toward the slot matching their list index.
                _cardMoveSeq.Insert(0, _cardsDragDisLst[i].TweenAnchoredPosition(_cardPstLst[i], 0.2f));
            }

            // PutOutCK passes 0.8 seconds so the row waits before closing the gap.
            _cardMoveSeq.SetDelay(delay);
            _cardMoveSeq.OnComplete(() => { _cardMoveSeq = null; });
        }

        /// <summary>
        /// 获取拖动时位置排队索引
        ///     <param name="out"></param>
        /// </summary>
        /// <param name="out"></param>
        /// <returns></returns>
        int GetDragPstIndex(Vector3 @out)
        {
            // Counts slots whose world x lies left of the pointer, looking only at the first Count
            // slots. With slot x values 1, 2, 3, 4 and a pointer at 2.5, the result is 2. The list
            // must hold at least one card.
            var index = 0;
            if (@out.x < _cardWorldPst[0].x)
            {
                index = 0;
            }
            else if (@out.x > _cardWorldPst[_cardsDragDisLst.Count - 1].x)
            {
                index = _cardsDragDisLst.Count - 1;
            }
            else
            {
                for (int i = 0; i < _cardsDragDisLst.Count; i++)
                {
                    if (@out.x > _cardWorldPst[i].x)
                    {
                        index++;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // The result is clamped to the last occupied slot.
            if (index >= _cardsDragDisLst.Count)
            {
                index = _cardsDragDisLst.Count - 1;
            }

            return index;
        }

        /// <summary>
        /// 还原位置排队
        /// </summary>
        internal void ResetCardAry()
        {
            // Positions follow array index, not drag order. _cardPstLst must already hold at least
            // as many entries as there are cards.
            for (int i = 0; i < m_CardDragAry.Length; i++)
            {
                m_CardDragAry[i].SetAnchoredPosition(_cardPstLst[i]);
            }
        }



        /// <summary>
        /// 设置拖动监听
        ///     <param name="enable"></param>
        /// </summary>
        /// <param name="enable"></param>
        internal void SetCardsDrag(bool enable)
        {
            for (int i = 0; i < m_CardDragAry.Length; i++)
            {
                // Every card is expected to carry a drag component.
                m_CardDragAry[i].GetComponent<UIGame42PlayerCardDrag>().enabled = enable;
            }
        }


        /// <summary>
        /// 设置游戏状态
        ///     <param name="isSelf"></param>
        ///     <param name="enable"></param>
        /// </summary>
        /// <param name="isSelf"></param>
        /// <param name="enable"></param>
        internal void StartSelfGame(bool isSelf, bool enable)
        {
            if (enable)
            {
                // Play is used for your own seat and Watch for another player's seat, but only
                // when enabled.
                _enType = isSelf ? eType.Play : eType.Watch;
            }
            else
            {
                _enType = eType.Wait;
            }

            if (m_CardDragRootGo != null)
            {
                m_CardDragRootGo.SetActive(_enType == eType.Play);
            }

            if (m_CardCntRootGo != null)
            {
                m_CardCntRootGo.SetActive(_enType == eType.Watch);
            }

            if (m_FlyCard != null)
            {
                // The fly card container is hidden on every state change.
                m_FlyCard.transform.parent.gameObject.SetActive(false);
            }
        }


        /// <summary>
        /// 出一张牌 - 在手牌上
        ///     <param name="a"></param>
        /// </summary>
        /// <param name="a"></param>
        void InhandToTable(int a)
        {
            // Moving the lifted card to the end of the list lets the other cards close up to its
            // left.
            _cardsDragDisLst.Remove(m_CardDragAry[a]);
            _cardsDragDisLst.Add(m_CardDragAry[a]);

            MoveCardToSequenceAry();
        }


        /// <summary>
        /// 拖动在手牌上
        ///     <param name="a"></param>
        /// </summary>
        /// <param name="a"></param>
        void DragInhand(int a, Vector3 b)
        {
            // Target slot from the pointer x, compared with the card's current position in the
            // drag order.
            var dragIndex = GetDragPstIndex(b);

            var cardIndex = _cardsDragDisLst.FindIndex(c => c == m_CardDragAry[a]);

            // 不交换
            if (dragIndex == cardIndex)
            {
                return;
            }

            _cardsDragDisLst.Remove(m_CardDragAry[a]);
            _cardsDragDisLst.Insert(dragIndex, m_CardDragAry[a]);

            MoveCardToSequenceAry();
        }

        /// <summary>
        /// 拖动在出牌区上
        ///     <param name="a"></param>
        /// </summary>
        /// <param name="a"></param>
        void DragInTable(int a, Vector3 b)
        {
            // Play sides are highlighted only while a card may be played.
            if (!_isMyDragTurn)
            {
                return;
            }

            // A first play can only go to the middle, so no distance is measured.
            if (_isFirstTurn)
            {
                _curChoiceType = UIGame42CardTable.PutSide.Mid;
                UIGame42Root.GetInstance().ShowChoiceGo(UIGame42CardTable.PutSide.Mid);
            }
            else
            {
                // The nearer of the two targets wins, and a tie goes to Right. Targets set to 7777
                // by OnDragStart are effectively never nearer.
                var dis1 = Vector3.Distance(b, _leftPutPst);
                var dis2 = Vector3.Distance(b, _rightPutPst);
                if (dis1 < dis2)
                {
                    _curChoiceType = UIGame42CardTable.PutSide.Left;
                    UIGame42Root.GetInstance().ShowChoiceGo(UIGame42CardTable.PutSide.Left);
                }
                else
                {
                    _curChoiceType = UIGame42CardTable.PutSide.Right;
                    UIGame42Root.GetInstance().ShowChoiceGo(UIGame42CardTable.PutSide.Right);
                }
            }
        }

        /// <summary>
        /// 根据牌根获取出牌类型
        ///     <param name="a"></param>
        /// </summary>
        /// <param name="a"></param>
        GAPLEProto.CardConnectType GetPutCardType(UIGame42Card a)
        {
            // A double gives BOTH. Otherwise a lower first value gives LEFT, so (2,5) gives LEFT
            // and (5,2) gives RIGHT.
            if (a.FirstPips == a.SecondPips)
            {
                return GAPLEProto.CardConnectType.BOTH; ;
            }
            else if (a.FirstPips < a.SecondPips)
            {
                return GAPLEProto.CardConnectType.LEFT;
            }
            else
            {
                return GAPLEProto.CardConnectType.RIGHT;
            }
        }

        /// <summary>
        /// 根据牌根获取出牌类型，牌根对应出牌点
        ///     <param name="a"></param>
        ///     <param name="point"></param>
        ///     <param name="isLeftPoint"></param>
        /// </summary>
        /// <param name="a"></param>
        /// <param name="point"></param>
        /// <param name="isLeftPoint"></param>
        bool GetPutCardType(UIGame42Card a, int point, bool isLeftPoint, ref GAPLEProto.CardConnectType type)
        {
            // Returns false when neither pip value equals the open end, leaving type unchanged.
            if (a.FirstPips != point && a.SecondPips != point)
            {
                return false;
            }

            if (a.FirstPips == a.SecondPips)
            {
                type = GAPLEProto.CardConnectType.BOTH;
            }
            else if (a.FirstPips == point)
            {
                // Card (3,6) on a left end of 3 matches with its first value and gives RIGHT. On a
                // right end of 3 it gives LEFT.
                type = isLeftPoint ? GAPLEProto.CardConnectType.RIGHT : GAPLEProto.CardConnectType.LEFT;
            }
            else
            {
                type = isLeftPoint ? GAPLEProto.CardConnectType.LEFT : GAPLEProto.CardConnectType.RIGHT;
            }

            return true;
        }



        /// <summary>
        /// 设置玩家手牌
        ///     <param name="a"></param>
        /// </summary>
        /// <param name="a"></param>
        internal void SetCardUI(int[] a)
        {
            // Cards beyond the given count are hidden, and extra values beyond the array length
            // are ignored.
            _cards = a;

            var aLen = Mathf.Min(m_CardDragAry.Length, a.Length);
            for (int i = 0; i < aLen; i++)
            {
                m_CardDragAry[i].Show();
                m_CardDragAry[i].ShowFront();
                m_CardDragAry[i].SetValue(a[i]);
            }

            for (int i = aLen; i < m_CardDragAry.Length; i++)
            {
                m_CardDragAry[i].Hide();
            }
            // Shown cards are snapped to their array-index slots.
            ResetCardAry();
        }

        /// <summary>
        /// 设置回合信息
        ///     <param name="a"></param>
        ///     <param name="b"></param>
        ///     <param name="c"></param>
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        internal void SetPlayTurnInfo(bool a, int b, int c)
        {
            // Only the Play mode stores turn info, so Watch and Wait seats keep their previous
            // values.
            if (_enType != eType.Play)
            {
                return;
            }

            _isFirstTurn = a;
            _tableLeftPutPoint = b;
            _tableRightPutPoint = c;

            for (int i = 0; i < m_CardDragAry.Length; i++)
            {
                // A card stays unmasked if either value matches either open end, or on a first
                // turn. With ends 2 and 5, card (5,1) stays unmasked and (3,4) is masked. Hidden
                // cards are updated too.
                if (m_CardDragAry[i].FirstPips == b || m_CardDragAry[i].FirstPips == c
                    || m_CardDragAry[i].SecondPips == b || m_CardDragAry[i].SecondPips == c
                    || _isFirstTurn)
                {
                    m_CardDragAry[i].ShowFront();
                }
                else
                {
                    m_CardDragAry[i].ShowFrontMasked();
                }
            }
        }

        /// <summary>
        /// 轮到自己时刷新回合信息
        /// </summary>
        internal void RefreshPlayTurnInfo()
        {
            // Re-applies the stored end values only while a turn is open.
            if (_isMyDragTurn)
            {
                SetPlayTurnInfo(_isFirstTurn, _tableLeftPutPoint, _tableRightPutPoint);
            }
        }

        /// <summary>
        /// 还原所有手牌状态
        /// </summary>
        internal void SetAllCardsUse()
        {
            // Clears every mask, in Play mode only.
            if (_enType != eType.Play)
            {
                return;
            }

            for (int i = 0; i < m_CardDragAry.Length; i++)
            {
                m_CardDragAry[i].ShowFront();
            }
        }

        /// <summary>
        /// 打出牌（放在出牌区域中）
        ///     <param name="a"></param>
        /// </summary>
        /// <param name="a"></param>
        internal void PutOutCK(int a)
        {
            // Out-of-range indices are ignored.
            if (a < 0 || m_CardDragAry.Length <= a)
            {
                return;
            }

            m_CardDragAry[a].Hide();

            // The drag order is rebuilt from the shown cards after the card is hidden, so the
            // remaining cards slide left.
            _cardsDragDisLst.Clear();
            for (int i = 0; i < m_CardDragAry.Length; i++)
            {
                if (m_CardDragAry[i].IsShown())
                {
                    _cardsDragDisLst.Add(m_CardDragAry[i]);
                }
            }
            MoveCardToSequenceAry(0.8f);
        }

        /// <summary>
        /// 隐藏展示的牌
        /// </summary>
        internal void HideDisplayCards()
        {
            for (int i = 0; i < m_CardDisplayAry.Length; i++)
            {
                m_CardDisplayAry[i].Hide();
            }
        }

        /// <summary>
        /// 展示玩家手牌
        ///     <param name="a"></param>
        /// </summary>
        /// <param name="a"></param>
        internal void ShowDisplayCards(int[] a)
        {
            // A null array hides all cards. The later loop then runs zero times and hides them
            // again.
            if (a == null)
            {
                HideDisplayCards();
            }

            // Passing 0 hides the remaining-count widget while cards are revealed.
            LeftCardCnt(0);

            var aLen = a == null ? 0 : Mathf.Min(m_CardDisplayAry.Length, a.Length);
            for (int i = 0; i < aLen; i++)
            {
                m_CardDisplayAry[i].SetValue(a[i]);
                m_CardDisplayAry[i].Show();
                // Revealed cards show their face in the masked style.
                m_CardDisplayAry[i].ShowFrontMasked();
            }

            for (int i = aLen; i < m_CardDisplayAry.Length; i++)
            {
                m_CardDisplayAry[i].Hide();
            }
        }

        /// <summary>
        /// 隐藏已展示的牌
        ///     <param name="a"></param>
        /// </summary>
        /// <param name="a"></param>
        internal void HideOpenCards(int a)
        {
            // The count is clamped to the image array, and only the first a images are hidden.
            a = Mathf.Min(a, m_CardOpenAry.Length);
            for (int i = 0; i < a; i++)
            {
                m_CardOpenAry[i].gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 展示一张牌
        ///     <param name="a"></param>
        ///     <param name="b"></param>
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        internal void ShowOpenCard(int a, Sprite b)
        {
            // Indices outside the opened-image array are ignored.
            if (0 <= a && a < m_CardOpenAry.Length)
            {
                m_CardOpenAry[a].gameObject.SetActive(true);
                m_CardOpenAry[a].sprite = b;
                m_CardOpenAry[a].SetNativeSize();
                // The hand card at the same index is hidden, so the opened image takes its place.
                m_CardDragAry[a].Hide();
            }
        }

        /// <summary>
        /// 设置玩家剩余牌数量
        ///     <param name="a"></param>
        /// </summary>
        /// <param name="a"></param>
        internal void LeftCardCnt(int a)
        {
            if (m_HandCardCntTxt != null)
            {
                // The counter is visible only when watching and the count is nonzero.
                m_HandCardCntTxt.transform.parent.gameObject.SetActive(_enType == eType.Watch && a != 0);
                m_HandCardCntTxt.text = a.ToString();
            }

            if (m_HandCardLastOneGo != null)
            {
                // This object is always hidden here, whatever the count.
                m_HandCardLastOneGo.SetActive(false);
            }
        }

        /// <summary>
        /// 飞行牌（拖动UI）
        ///     <param name="a"></param>
        /// </summary>
        /// <param name="a"></param>
        internal UIGame42Card FlyCardCK(int a)
        {
            // Returns null when there is no fly card or the index is out of range, so callers must
            // check the result.
            if (m_FlyCard == null)
            {
                return null;
            }

            if (a < 0 || m_CardDragAry.Length <= a)
            {
                return null;
            }

            m_FlyCard.Show();
            m_FlyCard.ShowBack();

            // The card is reset to its container's origin and unit scale before the container is
            // moved.
            m_FlyCard.SetAnchoredPosition(Vector2.zero);
            m_FlyCard.transform.localPosition = Vector3.zero;
            m_FlyCard.SetScale(Vector3.one);

            // The container is reparented beside the hand card and copies its world position,
            // rotation and local scale, so the flight starts exactly over that card.
            m_FlyCard.transform.parent.SetParent(m_CardDragAry[a].transform.parent);
            m_FlyCard.transform.parent.position = m_CardDragAry[a].transform.position;
            m_FlyCard.transform.parent.rotation = m_CardDragAry[a].transform.rotation;
            m_FlyCard.transform.parent.localScale = m_CardDragAry[a].transform.localScale;

            m_FlyCard.transform.parent.gameObject.SetActive(true);

            return m_FlyCard;
        }

        /// <summary>
        /// 飞行牌（从剩余牌数量处）
        /// </summary>
        internal UIGame42Card FlyCardFromCntCK()
        {
            if (m_FlyCard == null)
            {
                return null;
            }

            if (m_HandCardCntTxt == null)
            {
                return null;
            }

            m_FlyCard.Show();
            m_FlyCard.ShowBack();

            m_FlyCard.SetAnchoredPosition(Vector2.zero);
            m_FlyCard.transform.localPosition = Vector3.zero;

            // Starts the flight from the counter widget's parent. Unlike FlyCardCK, the card's own
            // scale is not reset here.
            var cntRoot = m_HandCardCntTxt.transform.parent;
            m_FlyCard.transform.parent.SetParent(cntRoot.parent);
            m_FlyCard.transform.parent.position = cntRoot.position;
            m_FlyCard.transform.parent.rotation = cntRoot.rotation;
            m_FlyCard.transform.parent.localScale = cntRoot.localScale;

            m_FlyCard.transform.parent.gameObject.SetActive(true);

            return m_FlyCard;
        }

        /// <summary>
        /// 隐藏飞行牌
        /// </summary>
        internal void HideFlyCard()
        {
            if (m_FlyCard != null)
            {
                m_FlyCard.transform.parent.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 结束 - 卡片不能拖动
        ///     <param name="a"></param>
        /// </summary>
        /// <param name="a"></param>
        internal void CardHalt(int a)
        {
            // Passing a equal to the card count is allowed. The first a cards are shown face up,
            // and later cards are left as they were.
            if (a < 0 || m_CardDragAry.Length < a)
            {
                return;
            }

            for (int i = 0; i < a; i++)
            {
                m_CardDragAry[i].Show();
                m_CardDragAry[i].ShowFront();
            }
        }


        /// <summary>
        /// 卡片显示
        ///     <param name="a"></param>
        /// </summary>
        /// <param name="a"></param>
        internal void CardDisplay(int a)
        {
            // Shows the first a cards and hides the rest without changing which face is shown.
            if (a < 0 || m_CardDragAry.Length < a)
            {
                return;
            }

            for (int i = 0; i < a; i++)
            {
                m_CardDragAry[i].Show();
            }

            for (int i = a; i < m_CardDragAry.Length; i++)
            {
                m_CardDragAry[i].Hide();
            }
        }


        /// <summary>
        /// 显示指定数量的牌背，其余隐藏
        ///     <param name="a"></param>
        /// </summary>
        /// <param name="a"></param>
        internal void CardApproachTableEnd(int a)
        {
            // Like CardDisplay, but the shown cards are turned face down.
            if (a < 0 || m_CardDragAry.Length < a)
            {
                return;
            }

            for (int i = 0; i < a; i++)
            {
                m_CardDragAry[i].Show();
                m_CardDragAry[i].ShowBack();
            }

            for (int i = a; i < m_CardDragAry.Length; i++)
            {
                m_CardDragAry[i].Hide();
            }
        }

        /// <summary>
        /// 停止移动卡片
        /// </summary>
        internal void StopMoveCard()
        {
            // Stops the drag-end coroutine before it can report or sync, then kills the tween and
            // snaps all cards to their slots.
            if (_dragEndCor != null)
            {
                StopCoroutine(_dragEndCor);
                _dragEndCor = null;
            }

            if (_cardMoveSeq != null)
            {
                _cardMoveSeq.Kill();
                _cardMoveSeq = null;
            }

            ResetCardAry();
        }

        /// <summary>
        /// 重新初始化
        /// </summary>
        internal void ReInit()
        {
            try
            {
                // The turn is closed first, so even if the reset below fails, no card can be
                // played.
                _isMyDragTurn = false;
                if (_curCardDragIndex != -1)
                {
                    // Only the card being dragged has its drag component reset.
                    m_CardDragAry[_curCardDragIndex].GetComponent<UIGame42PlayerCardDrag>().ReInit();
                }
            }
            catch (Exception)
            {
                // If that fails, every card is re-initialized and each drag component is reset.
                for (int i = 0; i < m_CardDragAry.Length; i++)
                {
                    m_CardDragAry[i].Init();
                    var drag = m_CardDragAry[i].GetComponent<UIGame42PlayerCardDrag>();
                    if (drag != null)
                    {
                        drag.ReInit();
                    }
                }
            }
        }

        /// <summary>
        /// Opens the player's turn. Play targets are computed on the next drag start, and
        /// RefreshPlayTurnInfo then applies the masks.
        /// </summary>
        internal void StartWhile()
        {
            _isMyDragTurn = true;
        }
    }
}
