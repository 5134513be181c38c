/*
 * Lays out, highlights and animates the chain of two-half cards on the game table. Each table card
 * is a pooled Item that keeps one copy under the horizontal-screen root and one under the
 * vertical-screen root. SetTableData and RefreshTable rebuild the table from a snapshot of mid,
 * left and right cards. AddItem places each card relative to the previous one: the left chain runs
 * leftward and bends upward, and the right chain runs rightward and bends downward. Hint items
 * from ShowTryPutCards sit in the same lists until ClearTryPutItems removes them. FlyPutCard and
 * ReplaceTableCard share the fly cards and tweener fields that StopFlyAnimations kills, and after
 * layout changes MoveContent shifts both roots and RefreshDeckTracker updates the trackers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using GAPLEProto;

namespace Valravik
{
    /// <summary>
    /// 游戏中的牌桌
    /// </summary>
    internal class UIGame42CardTable : MonoBehaviour
    {
        /// <summary>
        /// Parent of every horizontal-screen card copy. MoveContent slides it along Y, and
        /// GetContentOffset reads the Y of the last left and right cards placed under it.
        /// </summary>
        [SerializeField]
        private RectTransform m_ContentH;     //根部关联根部的RectTransform

        /// <summary>
        /// Parent of every vertical-screen card copy. MoveContent slides it along X by the same
        /// offset it applies to the horizontal root along Y.
        /// </summary>
        [SerializeField]
        private RectTransform m_ContentV;       //出牌关联每个卡牌的RectTransform

        /// <summary>
        /// Template that GetCacheItem clones for vertical-orientation items. Start deactivates it,
        /// so the template itself never shows on the table.
        /// </summary>
        [SerializeField]
        private UIGame42Card m_CardVertical;      //垂直方向列表换位置上的卡牌

        /// <summary>
        /// Template cloned for horizontal-orientation items. Start hides it the same way as the
        /// vertical template.
        /// </summary>
        [SerializeField]
        private UIGame42Card m_CardHorizontal;     //横向列表换位置上的卡牌

        /// <summary>
        /// Card that travels across the horizontal screen in FlyPutCard and ReplaceTableCard.
        /// StopFlyAnimations hides it.
        /// </summary>
        [SerializeField]
        private UIGame42Card m_CardFlyH;       //横向的卡牌飞

        /// <summary>
        /// Vertical-screen counterpart of m_CardFlyH. It is used in ReplaceTableCard, and in
        /// FlyPutCard when the screen type is Vertical.
        /// </summary>
        [SerializeField]
        private UIGame42Card m_CardFlyV;      //垂直方向的卡牌飞

        /// <summary>
        /// The next four "stay" cards cover the short last leg of a fly animation, one for each
        /// screen and target orientation. On the horizontal screen this one is used for horizontal
        /// targets.
        /// </summary>
        [SerializeField]
        private UIGame42Card m_TableFlyHorizntalH;

        [SerializeField]
        private UIGame42Card m_TableFlyVerticalH;

        /// <summary>
        /// On the vertical screen the pick is swapped: a horizontal target uses m_TableFlyVerticalV
        /// and a vertical target uses this card.
        /// </summary>
        [SerializeField]
        private UIGame42Card m_TableFlyHorizntalV;

        [SerializeField]
        private UIGame42Card m_TableFlyVerticalV;

        /// <summary>
        /// 手牌跟踪面板横
        /// </summary>
        [SerializeField]
        private UIGame42DeckTracker m_DeckTrackerH;
        /// <summary>
        /// 手牌跟踪面板竖
        /// </summary>
        [SerializeField]
        private UIGame42DeckTracker m_DeckTrackerV;

        /// <summary>
        /// Snapshot of the table as handed in by callers. IsSameData compares a new snapshot with
        /// the stored _data to decide whether RefreshTable must rebuild, and BuildTable lays out
        /// nothing while IsOpening is set.
        /// </summary>
        internal struct TableData
        {
            /// <summary>
            /// 是否开局
            /// </summary>
            internal bool IsOpening;

            /// <summary>
            /// 第一张牌
            /// </summary>
            internal GAPLEProto.cardPutInTable FirstCard;

            /// <summary>
            /// 左边的牌
            /// </summary>
            internal GAPLEProto.cardPutInTable[] LeftCards;

            /// <summary>
            /// 右边的牌
            /// </summary>
            internal GAPLEProto.cardPutInTable[] RightCards;
        }

        /// <summary>
        /// 设置基本数据
        /// </summary>
        internal void SetTableData(bool isOpening, GAPLEProto.cardPutInTable firstCard, GAPLEProto.cardPutInTable[] leftCards, GAPLEProto.cardPutInTable[] rightCards)
        {
            // Packs the arguments into a snapshot; RefreshTable rebuilds only when it differs from
            // the stored one.
            TableData data = new TableData()
            {
                IsOpening = isOpening,
                FirstCard = firstCard,
                LeftCards = leftCards,
                RightCards = rightCards
            };
            RefreshTable(data);
        }

        /// <summary>
        /// 没用
        /// </summary>
        internal bool TryGetEffectPosition(out Vector3 position, out int card)
        {
            // Always reports no position: both outputs are zeroed and the result is false.
            position = Vector3.zero;
            card = 0;
            return false;
        }

        /// <summary>
        /// 提示卡牌
        /// </summary>
        internal Vector3[][] ShowTryPutCards(GAPLEProto.cardPutInTable midCard, GAPLEProto.cardPutInTable leftCard, GAPLEProto.cardPutInTable rightCard)
        {
            // Slot 0 holds the mid hint, slot 1 the left hint and slot 2 the right hint. A slot
            // stays null when its card argument is null, and each filled slot has two entries: the
            // horizontal copy's world position, then the vertical copy's.
            Vector3[][] ret = new Vector3[3][];
            // Old hints are removed first, so each side has at most one hint and new hints
            // continue the layout from the last real card rather than from an old hint.
            ClearTryPutItems();

            if (midCard != null)       //中间         
            {
                // AddItem puts the hint exactly where a real card would go and records it as
                // _midItem, so the hint temporarily takes the real layout slot; ClearTryPutItems
                // undoes this.
                _tryPutMidItem = AddItem(midCard, PutDirection.Mid);

                _tryPutMidItem.SetHintNormal();
                ret[0] = _tryPutMidItem.GetWorldPositions();
            }
            // A left or right hint is appended to its side list, so the chain rules in
            // CreateLeftItem/CreateRightItem decide whether it steps, bends or turns.
            if (leftCard != null)    //左边
            {
                _tryPutLeftItem = AddItem(leftCard, PutDirection.Left);

                _tryPutLeftItem.SetHintNormal();
                ret[1] = _tryPutLeftItem.GetWorldPositions();
            }
            if (rightCard != null)   //右边
            {
                _tryPutRightItem = AddItem(rightCard, PutDirection.Right);
                _tryPutRightItem.SetHintNormal();
                ret[2] = _tryPutRightItem.GetWorldPositions();
            }

            return ret;
        }

        /// <summary>
        /// 清楚所有临时牌
        /// </summary>
        internal void ClearTryPutItems()
        {
            // AddItem stored the mid hint as _midItem, so both references are dropped together.
            // Any mid item that existed before the hint is not restored here.
            if (_tryPutMidItem != null)
            {
                _tryPutMidItem.Recycle();
                _tryPutMidItem = null;
                _midItem = null;
            }
            if (_tryPutLeftItem != null)
            {
                _tryPutLeftItem.Recycle();
                // Removing the hint from the side list keeps GetTableCards, UpdatePlayableMarks
                // and the next layout step from seeing it. Recycle only hides the copies and
                // returns the Item to the pool.
                _leftItems.Remove(_tryPutLeftItem);
                _tryPutLeftItem = null;
            }
            if (_tryPutRightItem != null)
            {
                _tryPutRightItem.Recycle();
                _rightItems.Remove(_tryPutRightItem);
                _tryPutRightItem = null;
            }
        }

        /// <summary>
        /// 控制可打牌的方向
        /// </summary>
        internal void SelectTryPutSide(PutSide side)
        {
            // None returns every existing hint to the plain hint look.
            if (side == PutSide.None)
            {
                if (_tryPutMidItem != null)
                {
                    _tryPutMidItem.SetHintNormal();
                }
                if (_tryPutLeftItem != null)
                {
                    _tryPutLeftItem.SetHintNormal();
                }
                if (_tryPutRightItem != null)
                {
                    _tryPutRightItem.SetHintNormal();
                }
                return;
            }

            // Choosing Mid highlights the mid hint and leaves side hints as they are.
            if (side == PutSide.Mid)
            {
                if (_tryPutMidItem != null)
                {
                    _tryPutMidItem.SetHintSelected();
                }
            }
            else
            {
                // tryPutL is the hint on the chosen side and tryPutR the opposite one. For
                // example, Right selects _tryPutRightItem and returns _tryPutLeftItem to the plain
                // hint look; any side other than Left takes the right-hand choice.
                Item tryPutL = side == PutSide.Left ? _tryPutLeftItem : _tryPutRightItem;
                Item tryPutR = side == PutSide.Left ? _tryPutRightItem : _tryPutLeftItem;
                if (tryPutL != null)
                {
                    tryPutL.SetHintSelected();
                }
                if (tryPutR != null)
                {
                    tryPutR.SetHintNormal();
                }
            }
        }

        /// <summary>
        /// 标记可接的牌
        /// </summary>
        internal void UpdatePlayableMarks(int card)
        {
            // A value of -1 means there is no card to match. The mid item is lit only when its id
            // equals card, though a side rule below may light it again. _midItem is dereferenced
            // unchecked, so a mid item must exist when this runs.
            if (card != -1 && _midItem.CardId == card)
            {
                _midItem.SetNormal();
            }
            else
            {
                _midItem.SetDark();
            }

            // The open end of the left chain always stays lit. When it equals card, the item
            // behind it (or the mid item if the chain has one card) is lit too, and every item
            // further in is dimmed. Example: with three left items and card equal to the third's
            // id, indices 2 and 1 are lit and index 0 is dimmed.
            if (_leftItems.Count > 0)
            {
                int lastIndex = _leftItems.Count - 1;
                _leftItems[lastIndex].SetNormal();
                if (card != -1 && _leftItems[lastIndex].CardId == card)
                {
                    if (lastIndex == 0)
                    {
                        _midItem.SetNormal();
                    }
                    else
                    {
                        // Decrementing lastIndex also shortens the dimming loop below, so the
                        // re-lit neighbour is not dimmed again.
                        lastIndex--;
                        _leftItems[lastIndex].SetNormal();
                    }
                }
                for (int i = 0; i < lastIndex; i++)
                {
                    _leftItems[i].SetDark();
                }
            }

            // Same rule for the right chain; either side can re-light the mid item.
            if (_rightItems.Count > 0)
            {
                int lastIndex = _rightItems.Count - 1;
                _rightItems[lastIndex].SetNormal();
                if (card != -1 && _rightItems[lastIndex].CardId == card)
                {
                    if (lastIndex == 0)
                    {
                        _midItem.SetNormal();
                    }
                    else
                    {
                        lastIndex--;
                        _rightItems[lastIndex].SetNormal();
                    }
                }
                for (int i = 0; i < lastIndex; i++)
                {
                    _rightItems[i].SetDark();
                }
            }
        }

        /// <summary>
        /// 出牌飞到提示位置的动画
        /// </summary>
        internal IEnumerator FlyPutCard(PutSide side, int card, Vector3 position, UIWhirlScp.Type screen)
        {
            // Yields one frame first, so none of the setup below runs in the frame the coroutine
            // starts.
            yield return null;

            // Picks the fly card for the current screen. If it is missing, the coroutine ends and
            // leaves the hints untouched.
            UIGame42Card flyCard = screen == UIWhirlScp.Type.Horizontal ? m_CardFlyH : m_CardFlyV;
            if (flyCard == null)
            {
                yield break;
            }

            // Start state: scale 1.5, the rotation set to the negation of the parent's local Euler
            // angles to counter the parent's turn, and the card placed at the given world
            // position.
            flyCard.SetScale(Vector3.one * 1.5f);
            flyCard.SetValue(card);
            flyCard.SetRotation(flyCard.transform.parent.localEulerAngles * -1f);
            flyCard.SetPosition(position);
            // Moves the fly card late in its parent's child order, past the pooled item count plus
            // a margin, so it draws above pooled table cards that share its parent.
            flyCard.transform.SetSiblingIndex(_itemCacheLst.Count + 5);

            Item targetItem;
            Item otherItem;
            // The hint on the chosen side is the target. The opposite side hint is recycled at
            // once because only one can receive the card; Mid has no opposite.
            if (side == PutSide.Right)
            {
                targetItem = _tryPutRightItem;
                otherItem = _tryPutLeftItem;
            }
            else if (side == PutSide.Left)
            {
                targetItem = _tryPutLeftItem;
                otherItem = _tryPutRightItem;
            }
            else
            {
                targetItem = _tryPutMidItem;
                otherItem = null;
            }

            if (otherItem != null)
            {
                // Recycle only hides the other hint. It stays in its side list and in its _tryPut
                // field until ClearTryPutItems runs.
                otherItem.Recycle();
            }

            // Without a hint on the chosen side there is nowhere to fly. Show has not been called
            // yet, so the fly card does not appear.
            if (targetItem == null)
            {
                yield break;
            }

            flyCard.Show();
            Vector3 endRotation = Vector3.zero;
            // The end rotation matches how the target lies: horizontal cards end at 90 degrees
            // (-90 when flipped), vertical ones at 0 (-180 when flipped).
            if (targetItem.Orientation == CardOrientation.Horizontal)
            {
                endRotation = targetItem.IsFlipped ? new Vector3(0, 0, -90) : new Vector3(0, 0, 90);
            }
            else
            {
                endRotation = targetItem.IsFlipped ? new Vector3(0, 0, -180) : Vector3.zero;
            }

            Vector2 targetPst = targetItem.GetPosition();
            // The flight covers 90% of the distance. Example: from (0,0) to (200,100) it stops at
            // (180,90). Move, rotation and scale all take 0.2 × 0.8 = 0.16 s.
            Vector2 nearPst = GetNearPoint(flyCard.GetAnchoredPosition(), targetPst);
            float flyTime = 0.2f;

            // The tweens go into shared fields so StopFlyAnimations can kill them. Starting
            // another fly animation overwrites these references.
            _flycardPstH = flyCard.TweenAnchoredPosition(nearPst, flyTime * 0.8f);
            _flycardRotH = flyCard.TweenRotation(endRotation, flyTime * 0.8f);
            _flycardScaleH = flyCard.TweenScale(Vector3.one * 1.3f, flyTime * 0.8f);

            SoundManager.GetInstance().PlaySound(Game42LocManager.GetInstance().GetSoundPath(SoundIndex.GAME_TURN));

            // The three tweens have equal durations, so waiting on them in turn lasts about 0.16 s
            // in total.
            yield return DG.Tweening.TweenExtensions.WaitForCompletion(_flycardPstH);
            yield return DG.Tweening.TweenExtensions.WaitForCompletion(_flycardRotH);
            yield return DG.Tweening.TweenExtensions.WaitForCompletion(_flycardScaleH);

            flyCard.Hide();

            // A stay card with the target's orientation replaces the fly card for the last leg,
            // from the near point to the exact slot.
            UIGame42Card stayCard = null;
            if (screen == UIWhirlScp.Type.Vertical)
            {
                stayCard = targetItem.Orientation == CardOrientation.Horizontal ? m_TableFlyVerticalV : m_TableFlyHorizntalV;
            }
            else
            {
                stayCard = targetItem.Orientation == CardOrientation.Horizontal ? m_TableFlyHorizntalH : m_TableFlyVerticalH;
            }

            stayCard.SetValue(card);
            if (targetItem.IsFlipped)
            {
                // Swaps the halves to match a flipped target, so the stay card shows the same face
                // the slot will show.
                stayCard.SwapHalves();
            }
            stayCard.Show();
            stayCard.ShowFront();
            // The last leg runs from the near point to the target over 0.2 × 0.2 = 0.04 s.
            stayCard.SetAnchoredPosition(nearPst);
            stayCard.transform.SetSiblingIndex(_itemCacheLst.Count + 5);
            _flycardPstH = stayCard.TweenAnchoredPosition(targetPst, flyTime * 0.2f);

            yield return DG.Tweening.TweenExtensions.WaitForCompletion(_flycardPstH);

            stayCard.Hide();
            // The hint is now shown as a normal face-up card; the stay card is already hidden.
            targetItem.SetNormal();
        }

        /// <summary>
        /// 替换场上牌
        /// </summary>
        internal IEnumerator ReplaceTableCard(TableData data, bool isLeft, int card, UIGame42Card[] tableCards)
        {
            // Kills running fly tweens (which also clears hints and re-shows items), snaps the
            // content back, then adopts the new snapshot without rebuilding. The existing items
            // must therefore already match everything except the newest card.
            ResetAnimations();
            ClearTryPutItems();
            _data = data;

            Item replaceGO;

            // At opening the first card becomes the mid item, and isLeft is ignored.
            if (_data.IsOpening)
            {
                replaceGO = AddItem(data.FirstCard, PutDirection.Mid);
            }
            else if (isLeft)
            {
                // The left end is reused when it already shows this card id; otherwise the last
                // entry of data.LeftCards is appended. That entry is read from the snapshot, not
                // from card, so data.LeftCards must be non-empty here.
                if ((_leftItems.Count == 0) || (_leftItems[_leftItems.Count - 1].CardId != card))
                {
                    replaceGO = AddItem(data.LeftCards[data.LeftCards.Length - 1], PutDirection.Left);
                }
                else
                {
                    replaceGO = _leftItems[_leftItems.Count - 1];
                }
            }
            else
            {
                if ((_rightItems.Count == 0) || (_rightItems[_rightItems.Count - 1].CardId != card))
                {
                    replaceGO = AddItem(data.RightCards[data.RightCards.Length - 1], PutDirection.Right);
                }
                else
                {
                    replaceGO = _rightItems[_rightItems.Count - 1];
                }
            }

            // The new slot's face stays hidden until the animation lands; SetNormal below reveals
            // it.
            replaceGO.SetPending();
            Vector3 lastActionPst = Vector3.zero;
            // Same end-rotation rule as in FlyPutCard: horizontal cards at ±90 degrees, vertical
            // ones at 0 or -180 depending on the flip.
            if (replaceGO.Orientation == CardOrientation.Horizontal)
            {
                lastActionPst = replaceGO.IsFlipped ? new Vector3(0, 0, -90) : new Vector3(0, 0, 90);
            }
            else
            {
                lastActionPst = replaceGO.IsFlipped ? new Vector3(0, 0, -180) : Vector3.zero;
            }

            // The landing points are the item's anchored positions in each root. Reading them
            // needs both CardH and CardV to exist.
            Vector2 hFlyEndPost = replaceGO.CardH.GetAnchoredPosition();
            Vector2 vFlyEndPost = replaceGO.CardV.GetAnchoredPosition();

            // These stay at zero when their branch is skipped. flyTime stays 0 when both branches
            // are skipped, which skips the whole animation.
            Vector2 hFlyBogPost = Vector2.zero;
            Vector2 vFlyBogPost = Vector2.zero;
            float flyTime = 0;

            // tableCards[0] is the source card on the horizontal screen and tableCards[1] on the
            // vertical one. The source is moved under the fly card's parent to read its anchored
            // position there; Unity's SetParent keeps the world position by default. It is then
            // put back and hidden while the fly card stands in for it.
            if (tableCards[0] != null && m_ContentH != null && m_CardFlyH != null)
            {
                Transform olp = tableCards[0].transform.parent;
                tableCards[0].transform.SetParent(m_CardFlyH.transform.parent);
                m_CardFlyH.SetValue(card);
                m_CardFlyH.SetAnchoredPosition(tableCards[0].GetAnchoredPosition());
                m_CardFlyH.SetRotation(Vector3.zero);
                m_CardFlyH.SetScale(tableCards[0].GetScale());

                m_CardFlyH.transform.SetSiblingIndex(_itemCacheLst.Count + 5);
                m_CardFlyH.Show();  //显示
                tableCards[0].transform.SetParent(olp);
                tableCards[0].Hide();  //隐藏

                // A time of 0.7 gives a 0.56 s approach and a 0.14 s final leg.
                flyTime = 0.7f;
                hFlyBogPost = GetNearPoint(m_CardFlyH.GetAnchoredPosition(), hFlyEndPost);
                _flycardPstH = m_CardFlyH.TweenAnchoredPosition(hFlyBogPost, flyTime * 0.8f);
                _flycardRotH = m_CardFlyH.TweenRotation(lastActionPst, flyTime * 0.8f);
                _flycardScaleH = m_CardFlyH.TweenScale(Vector3.one * 1.3f, flyTime * 0.8f);
            }
            if (tableCards[1] != null && m_ContentV != null && m_CardFlyV != null)
            {
                Transform olp = tableCards[1].transform.parent;
                tableCards[1].transform.SetParent(m_CardFlyV.transform.parent);
                m_CardFlyV.SetValue(card);
                m_CardFlyV.SetAnchoredPosition(tableCards[1].GetAnchoredPosition());
                m_CardFlyV.SetRotation(Vector3.zero);
                m_CardFlyV.SetScale(tableCards[1].GetScale());

                m_CardFlyV.transform.SetSiblingIndex(_itemCacheLst.Count + 5);
                m_CardFlyV.Show();  //显示

                tableCards[1].transform.SetParent(olp);

                tableCards[1].Hide();  //隐藏            

                flyTime = 0.7f;
                vFlyBogPost = GetNearPoint(m_CardFlyV.GetAnchoredPosition(), vFlyEndPost);
                _flycardPstV = m_CardFlyV.TweenAnchoredPosition(vFlyBogPost, flyTime * 0.8f);
                _flycardRotV = m_CardFlyV.TweenRotation(lastActionPst, flyTime * 0.8f);
                _flycardScaleV = m_CardFlyV.TweenScale(Vector3.one * 1.3f, flyTime * 0.8f);
            }

            // The wait is by time rather than by tween, because either tween set may not exist.
            if (flyTime > 0)
            {
                SoundManager.GetInstance().PlaySound(Game42LocManager.GetInstance().GetSoundPath(SoundIndex.POKER_PLAY));
                yield return new WaitForSeconds(flyTime * 0.8f);

                if (m_CardFlyH != null)
                {
                    m_CardFlyH.Hide();
                }
                if (m_CardFlyV != null)
                {
                    m_CardFlyV.Hide();
                }

                // The horizontal stay card follows the slot's orientation, while the vertical
                // screen uses the swapped pair, as in FlyPutCard.
                UIGame42Card hStayGO = replaceGO.Orientation == CardOrientation.Horizontal ? m_TableFlyHorizntalH : m_TableFlyVerticalH;
                UIGame42Card vStayGO = replaceGO.Orientation == CardOrientation.Horizontal ? m_TableFlyVerticalV : m_TableFlyHorizntalV;

                //横屏
                hStayGO.SetValue(card);
                hStayGO.Show();
                hStayGO.ShowFront();
                hStayGO.SetAnchoredPosition(hFlyBogPost);
                // The halves are swapped before the tween starts, so the stay card matches a
                // flipped slot.
                if (replaceGO.IsFlipped)
                {
                    hStayGO.SwapHalves();
                }
                hStayGO.transform.SetSiblingIndex(_itemCacheLst.Count + 5);

                _flycardPstH = hStayGO.TweenAnchoredPosition(hFlyEndPost, flyTime * 0.2f);


                //竖屏
                vStayGO.SetValue(card);
                vStayGO.Show();  //显示
                vStayGO.ShowFront();
                if (replaceGO.IsFlipped)
                {
                    vStayGO.SwapHalves();
                }
                vStayGO.SetAnchoredPosition(vFlyBogPost);
                vStayGO.transform.SetSiblingIndex(_itemCacheLst.Count + 5);
                _flycardPstV = vStayGO.TweenAnchoredPosition(vFlyEndPost, flyTime * 0.2f);

                // Both final legs take 0.14 s and run together.
                yield return DG.Tweening.TweenExtensions.WaitForCompletion(_flycardPstH);
                yield return DG.Tweening.TweenExtensions.WaitForCompletion(_flycardPstV);

                hStayGO.Hide();
                vStayGO.Hide();
            }

            // Reveals the slot, recounts halves for the trackers, then animates the content shift.
            // The following 1 s wait matches the 1 s content tween.
            replaceGO.SetNormal();

            RefreshDeckTracker();

            MoveContent(true);

            yield return new WaitForSeconds(1);
        }

        /// <summary>
        /// 清除牌桌
        /// </summary>
        internal void ClearTable()
        {
            // Resetting the snapshot makes the next RefreshTable see a difference, because a null
            // first card never counts as the same, so it rebuilds.
            _data.IsOpening = false;
            _data.FirstCard = null;
            _data.LeftCards = null;
            _data.RightCards = null;
            ClearTableCards();

            if (m_DeckTrackerH != null)
            {
                // Both trackers are reset along with the table.
                m_DeckTrackerH.ClearAndSetDisPointToTotal();
            }
            if (m_DeckTrackerV != null)
            {
                m_DeckTrackerV.ClearAndSetDisPointToTotal();
            }
        }

        /// <summary>
        /// 刷新牌桌
        /// </summary>
        internal void RefreshTable(TableData data)
        {
            // Different data clears and rebuilds everything. Because IsSameCards treats null or
            // empty sides as different, a snapshot with an empty side always takes this path.
            if (!IsSameData(data))
            {
                _data = data;
                ClearTableCards();
                BuildTable();
            }
            else
            {
                // Same data leaves the layout alone and only shows every item again, face up.
                if (_midItem != null)
                {
                    _midItem.Show();
                }
                _leftItems.ForEach(item => item.Show());
                _rightItems.ForEach(item => item.Show());
            }
        }

        /// <summary>
        /// 设置开局牌
        /// </summary>
        private void BuildTable()
        {
            // At opening no card is laid, so the table stays empty after ClearTableCards.
            if (_data.IsOpening)
            {
                return;
            }
            // Order matters: start items measure from _midItem, and each later item measures from
            // the one before it in its list.
            AddItem(_data.FirstCard, PutDirection.Mid);

            for (int i = 0; i < _data.LeftCards.Length; i++)
            {
                AddItem(_data.LeftCards[i], PutDirection.Left);
            }

            for (int i = 0; i < _data.RightCards.Length; i++)
            {
                AddItem(_data.RightCards[i], PutDirection.Right);
            }
            // A rebuild snaps the content position without animation.
            RefreshDeckTracker();
            MoveContent(false);
        }

        private bool IsSameCard(cardPutInTable a, cardPutInTable b)
        {
            // A null on either side counts as different, so a missing first card always forces a
            // rebuild.
            if (a == null || b == null)
            {
                return false;
            }
            // Card id, connection type and seat must all match; any single difference counts as a
            // change.
            if (a.card != b.card)
            {
                return false;
            }
            if (a.connectType != b.connectType)
            {
                return false;
            }
            if (a.chairId != b.chairId)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// True only when the first card and both side arrays match the stored snapshot.
        /// </summary>
        private bool IsSameData(TableData data)
        {
            if (!IsSameCard(_data.FirstCard, data.FirstCard))
            {
                return false;
            }
            if (!IsSameCards(_data.LeftCards, data.LeftCards))
            {
                return false;
            }
            if (!IsSameCards(_data.RightCards, data.RightCards))
            {
                return false;
            }
            return true;
        }

        private bool IsSameCards(GAPLEProto.cardPutInTable[] a, GAPLEProto.cardPutInTable[] b)
        {
            if ((a == null) || (b == null))
            {
                return false;
            }
            // Two empty arrays count as different, so a snapshot with an empty side never equals
            // the stored one.
            if ((a.Length == 0) && (b.Length == 0))
            {
                return false;
            }
            if (a.Length != b.Length)
            {
                return false;
            }
            // Compared element by element in order, so the same cards in another order count as
            // different.
            for (int i = 0; i < a.Length; i++)
            {
                if (!IsSameCard(a[i], b[i]))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Called before a replace: kills fly tweens, removes hints and snaps the content without
        /// animation.
        /// </summary>
        internal void ResetAnimations()
        {
            StopFlyAnimations();
            MoveContent(false);
        }

        /// <summary>
        /// Hides the templates, initialises the six animation cards and both trackers, then runs
        /// StopFlyAnimations to hide the animation cards.
        /// </summary>
        private void Start()
        {
            if (m_CardVertical != null)
            {
                m_CardVertical.gameObject.SetActive(false);
            }
            if (m_CardHorizontal != null)
            {
                m_CardHorizontal.gameObject.SetActive(false);
            }

            if (m_CardFlyH != null)
            {
                m_CardFlyH.Init();
            }
            if (m_CardFlyV != null)
            {
                m_CardFlyV.Init();
            }
            if (m_TableFlyHorizntalH != null)
            {
                m_TableFlyHorizntalH.Init();
            }
            if (m_TableFlyVerticalH != null)
            {
                m_TableFlyVerticalH.Init();
            }
            if (m_TableFlyHorizntalV != null)
            {
                m_TableFlyHorizntalV.Init();
            }
            if (m_TableFlyVerticalV != null)
            {
                m_TableFlyVerticalV.Init();
            }

            if (m_DeckTrackerH != null)
            {
                m_DeckTrackerH.Init();
            }
            if (m_DeckTrackerV != null)
            {
                m_DeckTrackerV.Init();
            }

            StopFlyAnimations();
        }

        /// <summary>
        /// 清除飞卡动画
        /// </summary>
        private void StopFlyAnimations()
        {
            // Each tween is killed and its field nulled, so later calls skip it and nothing keeps
            // moving a hidden card.
            if (_flycardPstH != null)
            {
                _flycardPstH.Kill();
                _flycardPstH = null;
            }
            if (_flycardRotH != null)
            {
                _flycardRotH.Kill();
                _flycardRotH = null;
            }
            if (_flycardScaleH != null)
            {
                _flycardScaleH.Kill();
                _flycardScaleH = null;
            }
            if (_flycardPstV != null)
            {
                _flycardPstV.Kill();
                _flycardPstV = null;
            }
            if (_flycardRotV != null)
            {
                _flycardRotV.Kill();
                _flycardRotV = null;
            }
            if (_flycardScaleV != null)
            {
                _flycardScaleV.Kill();
                _flycardScaleV = null;
            }
            // Hides all six fly and stay cards whether or not an animation was running.
            if (m_CardFlyH != null)
            {
                m_CardFlyH.Hide();
            }
            if (m_CardFlyV != null)
            {
                m_CardFlyV.Hide();
            }
            if (m_TableFlyHorizntalH != null)
            {
                m_TableFlyHorizntalH.Hide();
            }
            if (m_TableFlyVerticalH != null)
            {
                m_TableFlyVerticalH.Hide();
            }
            if (m_TableFlyHorizntalV != null)
            {
                m_TableFlyHorizntalV.Hide();
            }
            if (m_TableFlyVerticalV != null)
            {
                m_TableFlyVerticalV.Hide();
            }

            // Removes hints and shows every table item face up again. This undoes SetPending on a
            // slot whose replace animation was cut short.
            ClearTryPutItems();

            if (_midItem != null)
            {
                _midItem.Show();
            }
            _leftItems.ForEach(item => item.Show());
            _rightItems.ForEach(item => item.Show());
        }

        /// <summary>
        /// 清除牌桌上的所有牌
        /// </summary>
        private void ClearTableCards()
        {
            // Hints go first; then every pooled item, whether in use or not, is recycled. The
            // objects stay instantiated for reuse, and only the references are cleared.
            ClearTryPutItems();

            _itemCacheLst.ForEach(item => item.Recycle());

            _midItem = null;
            _leftItems.Clear();
            _rightItems.Clear();
        }

        /// <summary>
        /// Returns a point 90% of the way from "from" to "to". Example: from (0,0) to (100,0) gives
        /// (90,0). When the points are equal, the normalized offset is zero and "to" is returned.
        /// </summary>
        private Vector2 GetNearPoint(Vector2 from, Vector2 to)
        {
            Vector2 offset = to - from;
            Vector2 ret = to - offset.normalized * (offset.magnitude * 0.1f);
            return ret;
        }

        private void RefreshDeckTracker()
        {
            // The trackers are only fed while the local player is playing; otherwise their counts
            // are left as they are.
            if (!_isMePlaying)
            {
                return;
            }

            // Seven counters indexed by half value, so SplitValue must return halves from 0 to 6.
            int[] delCards = new int[7];
            int[] cards = UIGame42Root.GetInstance().GetMyHoleCards();
            List<int> cardLst = new List<int>();

            // Hand cards are added as they are. Table cards are added only when their id is not
            // already in the list, so a card seen in both places counts once.
            cardLst.AddRange(cards);

            if (_midItem != null && !cardLst.Contains(_midItem.CardId))
            {
                cardLst.Add(_midItem.CardId);
            }

            _leftItems.ForEach(item =>
            {
                if (!cardLst.Contains(item.CardId))
                {
                    cardLst.Add(item.CardId);
                }
            });
            _rightItems.ForEach(item =>
            {
                if (!cardLst.Contains(item.CardId))
                {
                    cardLst.Add(item.CardId);
                }
            });

            // Each card adds one to each of its halves. Example: halves 2 and 5 raise slots 2 and
            // 5 by one; halves 4 and 4 raise slot 4 by two.
            cardLst.ForEach(cardId =>
            {
                int[] values = UIGame42Card.SplitValue(cardId);
                delCards[values[0]]++;
                delCards[values[1]]++;
            });

            // Both trackers receive the same counts.
            if (m_DeckTrackerH != null)
            {
                m_DeckTrackerH.SetDisPoint(delCards);
            }
            if (m_DeckTrackerV != null)
            {
                m_DeckTrackerV.SetDisPoint(delCards);
            }
        }

        internal void SetMePlaying(bool isPlaying)
        {
            // Repeating the current state does nothing, so the trackers are not re-animated.
            if (_isMePlaying == isPlaying)
            {
                return;
            }
            _isMePlaying = isPlaying;

            if (m_DeckTrackerH != null)
            {
                if (isPlaying)
                {
                    m_DeckTrackerH.ShowToRoundBegin();
                }
                else
                {
                    m_DeckTrackerH.HideToBattle();
                }
            }
            if (m_DeckTrackerV != null)
            {
                if (isPlaying)
                {
                    m_DeckTrackerV.ShowToRoundBegin();
                }
                else
                {
                    m_DeckTrackerV.HideToBattle();
                }
            }

            // Counts are pushed only when play starts. Hiding the trackers leaves their last
            // counts in place.
            if (isPlaying)
            {
                RefreshDeckTracker();
            }
        }

        /// <summary>
        /// 获取牌桌上的所有牌
        /// </summary>
        internal int[] GetTableCards()
        {
            // Order is the mid card, then the left chain from the mid outward, then the right
            // chain. Hint items are included while they are shown, since they sit in the same
            // lists.
            List<int> cardLst = new List<int>();

            if (_midItem != null)
            {
                cardLst.Add(_midItem.CardId);
            }

            _leftItems.ForEach(item => cardLst.Add(item.CardId));
            _rightItems.ForEach(item => cardLst.Add(item.CardId));

            return cardLst.ToArray();
        }

        #region 子节点管理

        //增加一个节点
        private Item AddItem(GAPLEProto.cardPutInTable card, PutDirection direction)
        {
            // Left and right items are appended to their lists. A mid item replaces the _midItem
            // reference without recycling the previous one.
            Item cardItem;
            if (direction == PutDirection.Left)
            {
                cardItem = CreateLeftItem(card);
                _leftItems.Add(cardItem);
            }
            else if (direction == PutDirection.Right)
            {
                cardItem = CreateRightItem(card);
                _rightItems.Add(cardItem);
            }
            else
            {
                cardItem = CreateMidItem(card);
                _midItem = cardItem;
            }

            // Shows both copies face up before returning.
            cardItem.Show();
            return cardItem;
        }

        //获取一个卡牌对象
        private Item GetCacheItem(CardOrientation orientation)
        {
            // Reuses the first free pooled item with the same orientation. Orientations are not
            // interchangeable because they clone different templates.
            int cacheIndex = _itemCacheLst.FindIndex(item => !item.InUse && item.Orientation == orientation);
            if (cacheIndex == -1)
            {
                // A new item gets one clone per root that exists. A missing root leaves that copy
                // null, and every Item method skips null copies.
                UIGame42Card prefab = orientation == CardOrientation.Vertical ? m_CardVertical : m_CardHorizontal;
                Item cacheMode = new Item
                {
                    InUse = false,
                    Orientation = orientation
                };
                if (m_ContentH != null)
                {
                    UIGame42Card go = GameObject.Instantiate(prefab.gameObject, m_ContentH).GetComponent<UIGame42Card>();
                    go.Init();
                    cacheMode.CardH = go;
                }
                if (m_ContentV != null)
                {
                    UIGame42Card go = GameObject.Instantiate(prefab.gameObject, m_ContentV).GetComponent<UIGame42Card>();
                    go.Init();
                    cacheMode.CardV = go;
                }
                // The pool only grows; nothing in this class removes entries.
                _itemCacheLst.Add(cacheMode);
                cacheIndex = _itemCacheLst.Count - 1;
            }
            // Marked in use before returning; Recycle clears the flag.
            _itemCacheLst[cacheIndex].InUse = true;
            return _itemCacheLst[cacheIndex];
        }

        /// <summary>
        /// A BOTH card is laid vertically, shown flipped, and uses one link. Any other card is laid
        /// horizontally, flipped when its connection type is RIGHT, and uses two links.
        /// </summary>
        private Item CreateLeftStart(GAPLEProto.cardPutInTable card)
        {
            Item cacheMode;
            //特殊牌则只显示一个手牌
            if (card.connectType == CardConnectType.BOTH)
            {
                cacheMode = GetCacheItem(CardOrientation.Vertical);
                cacheMode.SetCard(card.card, true);
                cacheMode.LinkCount = 1;      //连接数量为1
            }
            else
            {
                cacheMode = GetCacheItem(CardOrientation.Horizontal);
                cacheMode.SetCard(card.card, card.connectType == CardConnectType.RIGHT);
                cacheMode.LinkCount = 2;      //连接数量为2
            }

            cacheMode.Direction = LayoutDirection.Left;


            // GetSize returns half sizes, so subtracting both half widths puts the two cards edge
            // to edge. Example: mid half width 40 and new half width 20 give x = -60.
            var midPst = _midItem.GetPosition();       //第一张牌的位置

            //单张的宽度+ 2张的宽度
            midPst.x = midPst.x - _midItem.GetSize().x - cacheMode.GetSize().x;

            cacheMode.SetPosition(midPst);

            // The first row's budget is 10 minus the links used, for example 8 for a card that is
            // not BOTH.
            cacheMode.RemainCount = _line_max_score_ - cacheMode.LinkCount;

            return cacheMode;
        }

        /// <summary>
        /// After an upward bend, the next row runs left. It moves up by both half heights and,
        /// unless the new card is a double, left by the bend card's half width. A double uses one
        /// link, any other card two, and the row budget is 20 minus that.
        /// </summary>
        private Item CreateLeftTurnLeft(GAPLEProto.cardPutInTable card, Item last)
        {
            Item cacheMode = GetCacheItem(CardOrientation.Horizontal);
            cacheMode.Direction = LayoutDirection.Left;
            cacheMode.SetCard(card.card, card.connectType == CardConnectType.RIGHT);
            var midPst = last.GetPosition();       //第一张牌的位置
            //单张的宽度+ 2张的宽度
            midPst.y = midPst.y + last.GetSize().y + cacheMode.GetSize().y;
            if (!cacheMode.IsDouble())
            {
                midPst.x = midPst.x - last.GetSize().x;
            }
            cacheMode.SetPosition(midPst);
            cacheMode.LinkCount = cacheMode.IsDouble() ? 1 : 2;
            cacheMode.RemainCount = _line_max_score_ * 2 - cacheMode.LinkCount;
            return cacheMode;
        }

        /// <summary>
        /// Mirror of CreateLeftTurnLeft for a row that runs right: the card is flipped when its
        /// connection type is LEFT and shifted right when it is not a double.
        /// </summary>
        private Item CreateLeftTurnRight(GAPLEProto.cardPutInTable card, Item last)
        {
            Item cacheMode = GetCacheItem(CardOrientation.Horizontal);
            cacheMode.Direction = LayoutDirection.Right;
            cacheMode.SetCard(card.card, card.connectType == CardConnectType.LEFT);
            var midPst = last.GetPosition();       //第一张牌的位置
            //单张的宽度+ 2张的宽度
            midPst.y = midPst.y + last.GetSize().y + cacheMode.GetSize().y;
            if (!cacheMode.IsDouble())
            {
                midPst.x = midPst.x + last.GetSize().x;
            }
            cacheMode.SetPosition(midPst);
            cacheMode.LinkCount = cacheMode.IsDouble() ? 1 : 2;
            cacheMode.RemainCount = _line_max_score_ * 2 - cacheMode.LinkCount;
            return cacheMode;
        }

        /// <summary>
        /// Bend card at the end of a leftward row. It is placed vertically above the last card and
        /// shifted left by its own half width unless the last card is a double. Its budget of 0 is
        /// never read, because CreateLeftItem checks for Top first.
        /// </summary>
        private Item CreateLeftBendFromLeft(GAPLEProto.cardPutInTable card, Item last)
        {
            Item cacheMode = GetCacheItem(CardOrientation.Vertical);
            cacheMode.Direction = LayoutDirection.Top;
            cacheMode.SetCard(card.card, card.connectType == CardConnectType.RIGHT);
            var midPst = last.GetPosition();       //第一张牌的位置
            //单张的宽度+ 2张的宽度
            midPst.y = midPst.y + last.GetSize().y + cacheMode.GetSize().y;
            if (!last.IsDouble())
            {
                midPst.x = midPst.x - cacheMode.GetSize().x;
            }
            cacheMode.SetPosition(midPst);
            cacheMode.LinkCount = 1;      //连接数量为1
            cacheMode.RemainCount = 0;
            return cacheMode;
        }

        /// <summary>
        /// Same as CreateLeftBendFromLeft but for a rightward row, so the shift goes right.
        /// </summary>
        private Item CreateLeftBendFromRight(GAPLEProto.cardPutInTable card, Item last)
        {
            Item cacheMode = GetCacheItem(CardOrientation.Vertical);
            cacheMode.Direction = LayoutDirection.Top;
            cacheMode.SetCard(card.card, card.connectType == CardConnectType.RIGHT);
            var midPst = last.GetPosition();       //第一张牌的位置
            //单张的宽度+ 2张的宽度
            midPst.y = midPst.y + last.GetSize().y + cacheMode.GetSize().y;
            if (!last.IsDouble())
            {
                midPst.x = midPst.x + cacheMode.GetSize().x;
            }
            cacheMode.SetPosition(midPst);
            cacheMode.LinkCount = 1;      //连接数量为1
            cacheMode.RemainCount = 0;
            return cacheMode;
        }

        /// <summary>
        /// Decides the next left slot. An empty chain starts beside the mid item; after a Top bend
        /// the new row runs opposite to the row before the bend. Index Count-2 always exists there,
        /// because the first item is a Left start and never a bend.
        /// </summary>
        private Item CreateLeftItem(GAPLEProto.cardPutInTable card)
        {
            if (_leftItems.Count == 0)
            {
                return CreateLeftStart(card);
            }
            Item leftNod = _leftItems[_leftItems.Count - 1];
            //最后一个节点在顶部弯曲
            if (leftNod.Direction == LayoutDirection.Top)
            {
                // The first row runs left, so the first bend leads to a row running right, the
                // next to one running left, and so on.
                if (_leftItems[_leftItems.Count - 2].Direction == LayoutDirection.Left)
                {
                    return CreateLeftTurnRight(card, leftNod);
                }
                return CreateLeftTurnLeft(card, leftNod);
            }
            //第一个卡牌变化节点
            if (leftNod.RemainCount <= 1)
            {
                if (leftNod.Direction == LayoutDirection.Left)
                {
                    return CreateLeftBendFromLeft(card, leftNod);
                }
                return CreateLeftBendFromRight(card, leftNod);
            }
            //后边的节点
            if (leftNod.Direction == LayoutDirection.Left)
            {
                return CreateLeftStepLeft(card, leftNod);
            }
            return CreateLeftStepRight(card, leftNod);
        }

        /// <summary>
        /// Steps one card further left, edge to edge with the last card. A BOTH card is vertical,
        /// unflipped and uses one link; others are horizontal, flipped when RIGHT, and use two. The
        /// budget drops by the links used.
        /// </summary>
        private Item CreateLeftStepLeft(GAPLEProto.cardPutInTable card, Item last)
        {
            Item cacheMode;
            //特殊牌则只显示一个手牌
            if (card.connectType == CardConnectType.BOTH)
            {
                cacheMode = GetCacheItem(CardOrientation.Vertical);
                cacheMode.SetCard(card.card, false);
                cacheMode.LinkCount = 1;      //连接数量为1
            }
            else
            {
                cacheMode = GetCacheItem(CardOrientation.Horizontal);
                cacheMode.SetCard(card.card, card.connectType == CardConnectType.RIGHT);
                cacheMode.LinkCount = 2;      //连接数量为2
            }

            cacheMode.Direction = LayoutDirection.Left;

            var midPst = last.GetPosition();       //第一张牌的位置
            //单张的宽度+ 2张的宽度
            midPst.x = midPst.x - last.GetSize().x - cacheMode.GetSize().x;

            cacheMode.SetPosition(midPst);
            cacheMode.RemainCount = last.RemainCount - cacheMode.LinkCount;

            return cacheMode;
        }

        /// <summary>
        /// Steps right along a turned row. A BOTH card is shown flipped; others are flipped when
        /// their connection type is LEFT.
        /// </summary>
        private Item CreateLeftStepRight(GAPLEProto.cardPutInTable card, Item last)
        {
            Item cacheMode;

            if (card.connectType == CardConnectType.BOTH)
            {
                cacheMode = GetCacheItem(CardOrientation.Vertical);
                cacheMode.SetCard(card.card, true);
                cacheMode.LinkCount = 1;      //连接数量为1
            }
            else
            {
                cacheMode = GetCacheItem(CardOrientation.Horizontal);
                cacheMode.SetCard(card.card, card.connectType == CardConnectType.LEFT);
                cacheMode.LinkCount = 2;      //连接数量为2
            }

            cacheMode.Direction = LayoutDirection.Right;


            var midPst = last.GetPosition();       //第一张牌的位置
            //单张的宽度+ 2张的宽度
            midPst.x = midPst.x + last.GetSize().x + cacheMode.GetSize().x;

            cacheMode.SetPosition(midPst);

            cacheMode.RemainCount = last.RemainCount - cacheMode.LinkCount;

            return cacheMode;
        }

        /// <summary>
        /// Mirror of CreateLeftItem with downward bends. The first row runs right, so the first
        /// bend leads to CreateRightTurnLeft. As on the left, a Bot item always has an item before
        /// it.
        /// </summary>
        private Item CreateRightItem(GAPLEProto.cardPutInTable card)
        {
            if (_rightItems.Count == 0)
            {
                return CreateRightStart(card);
            }
            Item rightNod = _rightItems[_rightItems.Count - 1];
            //最后一个节点在底部弯曲
            if (rightNod.Direction == LayoutDirection.Bot)
            {
                if (_rightItems[_rightItems.Count - 2].Direction == LayoutDirection.Left)
                {
                    return CreateRightTurnRight(card, rightNod);
                }
                return CreateRightTurnLeft(card, rightNod);
            }
            //第一个卡牌变化节点
            if (rightNod.RemainCount <= 1)
            {
                if (rightNod.Direction == LayoutDirection.Left)
                {
                    return CreateRightBendFromLeft(card, rightNod);
                }
                return CreateRightBendFromRight(card, rightNod);
            }
            //后边的节点
            if (rightNod.Direction == LayoutDirection.Left)
            {
                return CreateRightStepLeft(card, rightNod);
            }
            return CreateRightStepRight(card, rightNod);
        }

        /// <summary>
        /// After a downward bend, the next row runs right. It moves down by both half heights and
        /// shifts right unless the card is a double; it is flipped when RIGHT, and the budget is 20
        /// minus the links used.
        /// </summary>
        private Item CreateRightTurnRight(GAPLEProto.cardPutInTable card, Item last)
        {
            Item cacheMode = GetCacheItem(CardOrientation.Horizontal);
            cacheMode.Direction = LayoutDirection.Right;
            cacheMode.SetCard(card.card, card.connectType == CardConnectType.RIGHT);
            var midPst = last.GetPosition();       //第一张牌的位置
            //单张的宽度+ 2张的宽度
            midPst.y = midPst.y - last.GetSize().y - cacheMode.GetSize().y;
            if (!cacheMode.IsDouble())
            {
                midPst.x = midPst.x + last.GetSize().x;
            }
            cacheMode.SetPosition(midPst);
            cacheMode.LinkCount = cacheMode.IsDouble() ? 1 : 2;
            cacheMode.RemainCount = _line_max_score_ * 2 - cacheMode.LinkCount;
            return cacheMode;
        }

        /// <summary>
        /// Like CreateRightTurnRight but the row runs left: the card is flipped when LEFT and
        /// shifted left unless it is a double.
        /// </summary>
        private Item CreateRightTurnLeft(GAPLEProto.cardPutInTable card, Item last)
        {
            Item cacheMode = GetCacheItem(CardOrientation.Horizontal);
            cacheMode.Direction = LayoutDirection.Left;
            cacheMode.SetCard(card.card, card.connectType == CardConnectType.LEFT);
            var midPst = last.GetPosition();       //第一张牌的位置
            //单张的宽度+ 2张的宽度
            midPst.y = midPst.y - last.GetSize().y - cacheMode.GetSize().y;
            if (!cacheMode.IsDouble())
            {
                midPst.x = midPst.x - last.GetSize().x;
            }
            cacheMode.SetPosition(midPst);
            cacheMode.LinkCount = cacheMode.IsDouble() ? 1 : 2;
            cacheMode.RemainCount = _line_max_score_ * 2 - cacheMode.LinkCount;
            return cacheMode;
        }


        /// <summary>
        /// Bend below the end of a rightward row. The card is vertical, moves down by both half
        /// heights, and is shifted right by its own half width unless the last card is a double.
        /// </summary>
        private Item CreateRightBendFromRight(GAPLEProto.cardPutInTable card, Item last)
        {
            Item cacheMode = GetCacheItem(CardOrientation.Vertical);
            cacheMode.Direction = LayoutDirection.Bot;
            cacheMode.SetCard(card.card, card.connectType == CardConnectType.RIGHT);
            var midPst = last.GetPosition();       //第一张牌的位置
            //单张的宽度+ 2张的宽度
            midPst.y = midPst.y - last.GetSize().y - cacheMode.GetSize().y;
            if (!last.IsDouble())
            {
                midPst.x = midPst.x + cacheMode.GetSize().x;
            }
            cacheMode.SetPosition(midPst);
            cacheMode.LinkCount = 1;      //连接数量为1
            cacheMode.RemainCount = 0;
            return cacheMode;
        }

        /// <summary>
        /// Bend below the end of a leftward row; the horizontal shift goes left.
        /// </summary>
        private Item CreateRightBendFromLeft(GAPLEProto.cardPutInTable card, Item last)
        {
            Item cacheMode = GetCacheItem(CardOrientation.Vertical);
            cacheMode.Direction = LayoutDirection.Bot;
            cacheMode.SetCard(card.card, card.connectType == CardConnectType.LEFT);
            var midPst = last.GetPosition();       //第一张牌的位置
            //单张的宽度+ 2张的宽度
            midPst.y = midPst.y - last.GetSize().y - cacheMode.GetSize().y;
            if (!last.IsDouble())
            {
                midPst.x = midPst.x - cacheMode.GetSize().x;
            }
            cacheMode.SetPosition(midPst);
            cacheMode.LinkCount = 1;      //连接数量为1
            cacheMode.RemainCount = 0;
            return cacheMode;
        }

        /// <summary>
        /// Mirror of CreateLeftStart: the card is placed right of the mid item edge to edge, with a
        /// budget of 10 minus the links used.
        /// </summary>
        private Item CreateRightStart(GAPLEProto.cardPutInTable card)
        {
            Item cacheMode;
            //特殊牌则只显示一个手牌
            if (card.connectType == CardConnectType.BOTH)
            {
                cacheMode = GetCacheItem(CardOrientation.Vertical);
                cacheMode.SetCard(card.card, true);
                cacheMode.LinkCount = 1;      //连接数量为1
            }
            else
            {
                cacheMode = GetCacheItem(CardOrientation.Horizontal);
                cacheMode.SetCard(card.card, card.connectType == CardConnectType.RIGHT);
                cacheMode.LinkCount = 2;      //连接数量为2
            }

            cacheMode.Direction = LayoutDirection.Right;


            var midPst = _midItem.GetPosition();       //第一张牌的位置

            //单张的宽度+ 2张的宽度
            midPst.x = midPst.x + _midItem.GetSize().x + cacheMode.GetSize().x;

            cacheMode.SetPosition(midPst);

            cacheMode.RemainCount = _line_max_score_ - cacheMode.LinkCount;

            return cacheMode;
        }

        /// <summary>
        /// Steps left along a turned right-chain row. A BOTH card is shown flipped; others are
        /// flipped when LEFT.
        /// </summary>
        private Item CreateRightStepLeft(GAPLEProto.cardPutInTable card, Item last)
        {
            Item cacheMode;

            if (card.connectType == CardConnectType.BOTH)
            {
                cacheMode = GetCacheItem(CardOrientation.Vertical);
                cacheMode.SetCard(card.card, true);
                cacheMode.LinkCount = 1;      //连接数量为1
            }
            else
            {
                cacheMode = GetCacheItem(CardOrientation.Horizontal);
                cacheMode.SetCard(card.card, card.connectType == CardConnectType.LEFT);
                cacheMode.LinkCount = 2;      //连接数量为2
            }

            cacheMode.Direction = LayoutDirection.Left;


            var midPst = last.GetPosition();       //第一张牌的位置
            //单张的宽度+ 2张的宽度
            midPst.x = midPst.x - last.GetSize().x - cacheMode.GetSize().x;

            cacheMode.SetPosition(midPst);

            cacheMode.RemainCount = last.RemainCount - cacheMode.LinkCount;

            return cacheMode;
        }

        /// <summary>
        /// Steps right along a right-chain row. A BOTH card is unflipped; others are flipped when
        /// RIGHT.
        /// </summary>
        private Item CreateRightStepRight(GAPLEProto.cardPutInTable card, Item last)
        {
            Item cacheMode;
            //特殊牌则只显示一个手牌
            if (card.connectType == CardConnectType.BOTH)
            {
                cacheMode = GetCacheItem(CardOrientation.Vertical);
                cacheMode.SetCard(card.card, false);
                cacheMode.LinkCount = 1;      //连接数量为1
            }
            else
            {
                cacheMode = GetCacheItem(CardOrientation.Horizontal);
                cacheMode.SetCard(card.card, card.connectType == CardConnectType.RIGHT);
                cacheMode.LinkCount = 2;      //连接数量为2
            }

            cacheMode.Direction = LayoutDirection.Right;


            var midPst = last.GetPosition();       //第一张牌的位置
            //单张的宽度+ 2张的宽度
            midPst.x = midPst.x + last.GetSize().x + cacheMode.GetSize().x;

            cacheMode.SetPosition(midPst);

            cacheMode.RemainCount = last.RemainCount - cacheMode.LinkCount;

            return cacheMode;
        }

        /// <summary>
        /// The mid card sits at the origin of both roots. Its RemainCount is never read, because
        /// the side chains start from CreateLeftStart/CreateRightStart.
        /// </summary>
        private Item CreateMidItem(GAPLEProto.cardPutInTable card)
        {
            Item cacheMode;

            //特殊牌则只显示一个手牌
            if (card.connectType == CardConnectType.BOTH)
            {
                cacheMode = GetCacheItem(CardOrientation.Vertical);
                cacheMode.Direction = LayoutDirection.Mid;
                cacheMode.SetPosition(Vector2.zero);
                cacheMode.SetCard(card.card, false);
                cacheMode.LinkCount = 1;
                cacheMode.RemainCount = 0;
            }
            else
            {
                cacheMode = GetCacheItem(CardOrientation.Horizontal);
                cacheMode.Direction = LayoutDirection.Mid;
                cacheMode.SetPosition(Vector2.zero);
                cacheMode.SetCard(card.card, card.connectType == CardConnectType.RIGHT);
                cacheMode.LinkCount = 2;
                cacheMode.RemainCount = 0;
            }
            return cacheMode;
        }
        #endregion

        #region 移动牌桌的位置

        /// <summary>
        /// One offset drives both screens: the horizontal root moves along Y and the vertical root
        /// along X. The value is stored in _curContentX.
        /// </summary>
        private void MoveContent(bool animate)
        {
            _curContentX = GetContentOffset();

            if (animate)
            {
                // A running move is killed before the new one starts, so two tweens never drive
                // the same root.
                if (_contentMoveH != null)
                {
                    _contentMoveH.Kill();
                }
                if (m_ContentH != null)
                {
                    // Moves over 1 s with cubic in-out easing.
                    _contentMoveH = m_ContentH.DOAnchorPosY(_curContentX, 1f).SetEase(Ease.InOutCubic);
                }
                if (_contentMoveV != null)
                {
                    _contentMoveV.Kill();
                }
                if (m_ContentV != null)
                {
                    _contentMoveV = m_ContentV.DOAnchorPosX(_curContentX, 1f).SetEase(Ease.InOutCubic);
                }
            }
            else
            {
                // Without animation the positions are set directly.
                if (m_ContentH != null)
                {
                    m_ContentH.anchoredPosition = new Vector2(0, _curContentX);
                }
                if (m_ContentV != null)
                {
                    m_ContentV.anchoredPosition = new Vector2(_curContentX, 0);
                }
            }
        }

        /// <summary>
        /// Starts at the middle entry. A left end above 314 shifts it by +1 (above 405, +2), and a
        /// right end below -314 shifts it by -1 (below -405, -2). Example: left y 350 and right y
        /// -420 give 2+1-2 = 1, which selects 105.
        /// </summary>
        private float GetContentOffset()
        {
            int type = 2;       //值越大中间间隔越大
            if (_leftItems.Count > 0)
            {
                Item lastLeftGO = _leftItems[_leftItems.Count - 1];
                if (lastLeftGO.CardH != null)
                {
                    if (lastLeftGO.CardH.GetAnchoredPosition().y > _content_card_top_nomove_max_)
                    {
                        type += 2;
                    }
                    else if (lastLeftGO.CardH.GetAnchoredPosition().y > _content_card_top_nomove__)
                    {
                        type += 1;
                    }
                }
            }

            if (_rightItems.Count > 0)
            {
                var lastRightGO = _rightItems[_rightItems.Count - 1];
                if (lastRightGO.CardH != null)
                {
                    if (lastRightGO.CardH.GetAnchoredPosition().y < _content_card_bot_nomove_max_)
                    {
                        type -= 2;
                    }
                    else if (lastRightGO.CardH.GetAnchoredPosition().y < _content_card_bot_nomove__)
                    {
                        type -= 1;
                    }
                }
            }

            // The index always stays between 0 and 4, so it is within the five-entry table.
            return _content_mid_x_[type];
        }
        #endregion

        /// <summary>
        /// Chooses both the template to clone and the pool bucket an item is drawn from.
        /// </summary>
        private enum CardOrientation
        {
            /// <summary>
            /// 横向
            /// </summary>
            Horizontal = 0,
            /// <summary>
            /// 竖向
            /// </summary>
            Vertical = 1,
        }

        /// <summary>
        /// Side chosen by callers for hints and fly animations; None resets every hint to its plain
        /// look.
        /// </summary>
        internal enum PutSide
        {
            None = 0,
            Left = 1,
            Mid = 2,
            Right = 3
        }

        /// <summary>
        /// Tells AddItem which list, or the mid slot, receives the new item.
        /// </summary>
        private enum PutDirection
        {
            /// <summary>
            /// 中间的方向
            /// </summary>
            Mid = 0,
            /// <summary>
            /// 左边的方向
            /// </summary>
            Left = 1,
            /// <summary>
            /// 右边的方向
            /// </summary>
            Right = 2,
        }

        /// <summary>
        /// Direction of the row an item lies in. Top appears only on left-chain bends and Bot only
        /// on right-chain bends, and the Create methods branch on these values.
        /// </summary>
        private enum LayoutDirection
        {
            /// <summary>
            /// 中间的方向
            /// </summary>
            Mid = 0,
            /// <summary>
            /// 左边的方向
            /// </summary>
            Left = 1,
            /// <summary>
            /// 上边的方向
            /// </summary>
            Top = 2,
            /// <summary>
            /// 右边的方向
            /// </summary>
            Right = 3,
            /// <summary>
            /// 下边的方向
            /// </summary>
            Bot = 4,
        }

        static readonly float _content_top_offset_max_x_ = -75;
        static readonly float _content_top_offset_x_ = -39;
        /// <summary>
        /// Content offsets indexed by GetContentOffset; the middle entry, 33, is also the starting
        /// value of _curContentX.
        /// </summary>
        static readonly float[] _content_mid_x_ = { 141, 105, 33, -39, -75 };
        static readonly float _content_bot_offset_x_ = 105;
        static readonly float _content_bot_offset_max_x_ = 141;

        /// <summary>
        /// Link budget of the first row on each side; rows after a turn get twice this value.
        /// </summary>
        private readonly int _line_max_score_ = 10;
        private readonly int _row_max_score_ = 2;
        /// <summary>
        /// Y thresholds, read from each chain end's horizontal copy, that shift the content offset
        /// index by one or two steps.
        /// </summary>
        private readonly float _content_card_top_nomove_max_ = 405;
        private readonly float _content_card_top_nomove__ = 314;
        private readonly float _content_card_bot_nomove__ = -314;
        private readonly float _content_card_bot_nomove_max_ = -405;

        /// <summary>
        /// Last adopted snapshot; RefreshTable compares new snapshots against it.
        /// </summary>
        private TableData _data;
        /// <summary>
        /// Can point to the mid hint while one is shown.
        /// </summary>
        private Item _midItem;
        //临时放置牌的节点        
        private Item _tryPutMidItem;
        /// <summary>
        /// Hint items also sit in the side lists while shown; these fields let ClearTryPutItems
        /// find and remove them.
        /// </summary>
        private Item _tryPutLeftItem;
        private Item _tryPutRightItem;

        //存储对象所有器械放置的地方
        private List<Item> _itemCacheLst = new List<Item>();
        //左边的卡牌
        private List<Item> _leftItems = new List<Item>();
        //右边的卡牌
        private List<Item> _rightItems = new List<Item>();

        /// <summary>
        /// Content-move tweens, killed before each animated move.
        /// </summary>
        private Tweener _contentMoveH;
        private Tweener _contentMoveV;

        /// <summary>
        /// Shared between FlyPutCard and ReplaceTableCard. _flycardPstH is reused for the stay
        /// card's final leg.
        /// </summary>
        private Tweener _flycardPstH;
        private Tweener _flycardRotH;
        private Tweener _flycardScaleH;

        private Tweener _flycardPstV;
        private Tweener _flycardRotV;
        private Tweener _flycardScaleV;

        /// <summary>
        /// Starts at the middle offset, 33.
        /// </summary>
        private float _curContentX = _content_mid_x_[2];
        /// <summary>
        /// Gates RefreshDeckTracker and is toggled only through SetMePlaying.
        /// </summary>
        private bool _isMePlaying = false;

        /// <summary>
        /// A pooled table slot that pairs a horizontal-root copy with a vertical-root copy and
        /// carries its layout state; every method acts on whichever copies exist.
        /// </summary>
        private class Item
        {
            /// <summary>
            /// True while the slot is on the table or shown as a hint; GetCacheItem reuses only
            /// items where it is false.
            /// </summary>
            internal bool InUse;
            /// <summary>
            /// Whether the halves were swapped. Animations read it to swap the stay card's halves
            /// the same way.
            /// </summary>
            internal bool IsFlipped;
            /// <summary>
            /// 牌连接的数量
            /// </summary>
            internal int LinkCount;
            internal int CardId;            
            /// <summary>
            /// Links left in the current row. The next card bends when it is at most 1.
            /// </summary>
            internal int RemainCount;
            internal CardOrientation Orientation;
            internal UIGame42Card CardH;
            internal UIGame42Card CardV;

            /// <summary>
            /// Overwritten by every Create method; CreateLeftItem and CreateRightItem branch on it.
            /// </summary>
            internal LayoutDirection Direction = LayoutDirection.Left;
            internal Vector3 Offset = Vector3.zero;

            /// <summary>
            /// Returns half the card size, from the horizontal copy first, then the vertical one,
            /// or zero when neither exists.
            /// </summary>
            internal Vector2 GetSize()
            {
                if (CardH != null)
                {
                    return CardH.GetHalfSize();
                }
                if (CardV != null)
                {
                    return CardV.GetHalfSize();
                }

                return Vector2.zero;
            }

            /// <summary>
            /// 是否是竖放显示
            /// </summary>
            internal bool IsDouble()
            {
                // A double is a card whose two pip values are equal. The values come from SetCard,
                // so the Turn methods call this only after SetCard.
                if (CardH != null)
                {
                    return CardH.FirstPips == CardH.SecondPips;
                }
                if (CardV != null)
                {
                    return CardV.FirstPips == CardV.SecondPips;
                }

                return false;
            }

            internal Vector3[] GetWorldPositions()
            {
                // Entry 0 is the horizontal copy and entry 1 the vertical copy. An entry keeps the
                // value 7777 on every axis when that copy does not exist.
                Vector3[] ret = new Vector3[] { Vector3.one * 7777, Vector3.one * 7777 };

                if (CardH != null)
                {
                    ret[0] = CardH.GetPosition();
                }
                if (CardV != null)
                {
                    ret[1] = CardV.GetPosition();
                }

                return ret;
            }

            internal Vector2 GetPosition()
            {
                // Anchored position, taken from the horizontal copy when it exists. The Create
                // methods rely on this for placement.
                if (CardH != null)
                {
                    return CardH.GetAnchoredPosition();
                }
                if (CardV != null)
                {
                    return CardV.GetAnchoredPosition();
                }

                return Vector2.zero;
            }

            internal void Show()
            {
                if (CardH != null)
                {
                    CardH.Show();
                    CardH.ShowFront();
                }
                if (CardV != null)
                {
                    CardV.Show();
                    CardV.ShowFront();
                }
            }

            /// <summary>
            /// 获取牌的label数值
            /// </summary>
            internal int GetSecondValue()
            {
                if (CardH != null)
                {
                    return CardH.SecondPips;
                }
                if (CardV != null)
                {
                    return CardV.SecondPips;
                }

                return 0;
            }

            /// <summary>
            /// 获取牌的label数值
            /// </summary>
            internal int GetFirstValue()
            {
                if (CardH != null)
                {
                    return CardH.FirstPips;
                }
                if (CardV != null)
                {
                    return CardV.FirstPips;
                }

                return 0;
            }

            /// <summary>
            /// 回收
            /// </summary>
            internal void Recycle()
            {
                // Frees the slot and hides both copies; card value and layout fields are left as
                // they are until reuse.
                InUse = false;
                if (CardH != null)
                {
                    CardH.Hide();
                }
                if (CardV != null)
                {
                    CardV.Hide();
                }
            }

            internal void SetPending()
            {
                // Shows the card's hidden face; SetNormal shows the front again.
                if (CardH != null)
                {
                    CardH.ShowHidden();
                }
                if (CardV != null)
                {
                    CardV.ShowHidden();
                }
            }

            internal void SetNormal()
            {
                // Unlike Show, this only switches the face to front and does not call Show on the
                // copies.
                if (CardH != null)
                {
                    CardH.ShowFront();
                }
                if (CardV != null)
                {
                    CardV.ShowFront();
                }
            }

            internal void SetHintNormal()
            {
                // Plain hint look used for unselected hints.
                if (CardH != null)
                {
                    CardH.ShowLightMask();
                }
                if (CardV != null)
                {
                    CardV.ShowLightMask();
                }
            }

            internal void SetDark()
            {
                // Masked front used for cards that cannot be played.
                if (CardH != null)
                {
                    CardH.ShowFrontMasked();
                }
                if (CardV != null)
                {
                    CardV.ShowFrontMasked();
                }
            }

            internal void SetHintSelected()
            {
                // Highlighted hint look used by SelectTryPutSide for the chosen side.
                if (CardH != null)
                {
                    CardH.ShowFrontLightMasked();
                }
                if (CardV != null)
                {
                    CardV.ShowFrontLightMasked();
                }
            }

            /// <summary>
            /// 设置卡牌
            /// </summary>
            internal void SetCard(int card, bool flip)
            {
                // Sets the value on both copies and swaps halves when flip is set, then records
                // the flip and id that layout, matching and animations read.
                if (CardH != null)
                {
                    CardH.SetValue(card);
                    if (flip)
                    {
                        CardH.SwapHalves();
                    }
                }
                if (CardV != null)
                {
                    CardV.SetValue(card);
                    if (flip)
                    {
                        CardV.SwapHalves();
                    }
                }
                IsFlipped = flip;
                CardId = card;
            }

            internal void SetPosition(Vector2 position)
            {
                // Both copies take the same anchored position, each within its own root.
                if (CardH != null)
                {
                    CardH.SetAnchoredPosition(position);
                }
                if (CardV != null)
                {
                    CardV.SetAnchoredPosition(position);
                }
            }
        }
    }
}
