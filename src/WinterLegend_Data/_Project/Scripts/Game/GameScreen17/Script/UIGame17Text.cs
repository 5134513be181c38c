/*
 * Keeps two parallel copies of one game screen's texts: a set of fields and a matching set with a
 * V suffix. Each setter writes the same value into both copies and skips any copy that is not
 * assigned. Plain setters format a number with MoneyUtil.FormatMoney or ToString and write it at
 * once. The count-up paths animate the shown value with DOTween and write the exact formatted
 * value only when the count completes. Every tween those paths start is added to the shared
 * _tweenerLst and removed again by its own completion callback, while either kill method stops
 * every listed tween and empties the list. Several count-ups start from the number currently
 * displayed, parsed back from the text, so the order of calls decides where the next animation
 * begins.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>
    /// Unity component whose serialized fields are wired in the inspector. The bare `if (field)`
    /// checks use UnityEngine.Object's conversion to bool, so a reference that is null or points to
    /// a destroyed object is skipped rather than throwing.
    /// </summary>
    internal sealed class UIGame17Text : MonoBehaviour
    {
        /// <summary>
        /// Text for a special message. Each time the string changes, its preferred width sets the
        /// width of the mask rectangle below.
        /// </summary>
        [SerializeField] Text m_SpecialTextForShowWin;
        [SerializeField] RectTransform m_SpecialTextMask;

        /// <summary>
        /// Twin of the pair above; the special-message setters write the same string to it and size
        /// its mask the same way.
        /// </summary>
        [SerializeField] Text m_SpecialTextForShowWinV;
        [SerializeField] RectTransform m_SpecialTextMaskV;

        /// <summary>
        /// Jackpot tier counters for the main game. The V block after the Space attribute holds
        /// their twins, and each tier setter assigns a tier's value to both the plain field and its
        /// V twin.
        /// </summary>
        [Header("Universal")]
        [SerializeField] private UIGame17ImageNumberText m_GameGrandImageText;
        [SerializeField] private UIGame17ImageNumberText m_GameMajorImageText;
        [SerializeField] private UIGame17ImageNumberText m_GameMinorImageText;
        [SerializeField] private UIGame17ImageNumberText m_GameMiniImageText;

        /// <summary>
        /// Displayed as "P:" followed by the id.
        /// </summary>
        [SerializeField] private Text m_GameUniqueIdText;

        /// <summary>
        /// Displayed as the localized room-id label, a space and the id; the V twin copies the
        /// finished string from this field.
        /// </summary>
        [SerializeField] private Text m_GameRoomIDText;

        /// <summary>
        /// Holds the money-formatted total bet; the V twin copies this field's text after it is
        /// written.
        /// </summary>
        [SerializeField] private Text m_GameTotalBetText;

        /// <summary>
        /// Holds the money-formatted total win. The count-up setters parse this text back, with
        /// commas removed, to decide where the next count-up begins, and the V twin's count-up also
        /// starts from that parsed value.
        /// </summary>
        [SerializeField] private Text m_GameTotalWinText;

        /// <summary>
        /// Shown with float.ToString(), not money formatting, so the decimal separator follows the
        /// current culture.
        /// </summary>
        [SerializeField] private Text m_GameOneBetText;

        [Space(5)]
        [SerializeField] private UIGame17ImageNumberText m_GameGrandImageTextV;
        [SerializeField] private UIGame17ImageNumberText m_GameMajorImageTextV;
        [SerializeField] private UIGame17ImageNumberText m_GameMinorImageTextV;
        [SerializeField] private UIGame17ImageNumberText m_GameMiniImageTextV;

        [SerializeField] private Text m_GameUniqueIdTextV;

        [SerializeField] private Text m_GameRoomIDTextV;

        [SerializeField] private Text m_GameTotalBetTextV;

        [SerializeField] private Text m_GameTotalWinTextV;

        [SerializeField] private Text m_GameOneBetTextV;

        [Header("Main Game")]
        [Space(10)]
        [SerializeField] private Text m_LineCountText;

        [Space(5)]
        [SerializeField] private Text m_LineCountTextV;


        [Header("Free Game")]
        [Space(10)]
        [SerializeField] private UIGame17ImageNumberText m_FreeGameCurTimesText;
        [SerializeField] private UIGame17ImageNumberText m_FreeGameTotalTimesText;
        [SerializeField] private UIGame17ImageNumberText m_FreeGameAllowTimeText;
        [SerializeField] private UIGame17ImageNumberText m_FreeGameFreeGameEnvelopeTimes;

        /// <summary>
        /// Counts up from zero on every free-game total or multiplier call and then gets a
        /// punch-scale effect.
        /// </summary>
        [SerializeField] private Text m_FreeGameTotalWinText;
        
        [Space(5)]
        [SerializeField] private UIGame17ImageNumberText m_FreeGameCurTimesTextV;
        [SerializeField] private UIGame17ImageNumberText m_FreeGameTotalTimesTextV;
        [SerializeField] private UIGame17ImageNumberText m_FreeGameAllowTimeTextV;
        [SerializeField] private UIGame17ImageNumberText m_FreeGameFreeGameEnvelopeTimesV;

        [SerializeField] private Text m_FreeGameTotalWinTextV;


        [Header("Jackpot")]
        [Space(10)]
        [SerializeField] UIGame17ImageNumberText m_JackpotGrandImageText;
        [SerializeField] UIGame17ImageNumberText m_JackpotMajorImageText;
        [SerializeField] UIGame17ImageNumberText m_JackpotMinorImageText;
        [SerializeField] UIGame17ImageNumberText m_JackpotMiniImageText;

        [SerializeField] private Text m_JackpotUniqueIdText;

        [SerializeField] private Text m_JackpotTotalBetText;

        [SerializeField] private Text m_JackpotTotalWinText;

        /// <summary>
        /// Jackpot win value. The double overloads count it up from zero with a punch; the long
        /// overloads write it at once and resize a sibling background to fit.
        /// </summary>
        [SerializeField] private Text m_JackpotWinValueText;

        [Space(5)]
        [SerializeField] UIGame17ImageNumberText m_JackpotGrandImageTextV;
        [SerializeField] UIGame17ImageNumberText m_JackpotMajorImageTextV;
        [SerializeField] UIGame17ImageNumberText m_JackpotMinorImageTextV;
        [SerializeField] UIGame17ImageNumberText m_JackpotMiniImageTextV;

        [SerializeField] private Text m_JackpotUniqueIdTextV;

        [SerializeField] private Text m_JackpotTotalBetTextV;

        [SerializeField] private Text m_JackpotTotalWinTextV;

        [SerializeField] private Text m_JackpotWinValueTextV;

        /// <summary>
        /// Every tween started by this component is recorded here so the kill methods can stop them
        /// together. Entries can be null, both from unassigned image counters and from scale tweens
        /// recorded before they exist, so every reader must skip nulls.
        /// </summary>
        private List<Tweener> _tweenerLst = new List<Tweener>();

        /// <summary>
        /// Counts both free-game total-win texts from 0 up to the multiplier, then shows the exact
        /// formatted amount and punches the text.
        /// </summary>
        internal void SetFreeGameMultiplierText(long multiplier)
        {
            if (m_FreeGameTotalWinText)
            {
                // Both variables are declared as null first so the callbacks below can refer to
                // the tweens they belong to; C# does not allow a lambda to read a variable inside
                // that variable's own initializer.
                Tweener tweener = null;
                Tweener scaleTweener = null;
                // When the count reaches the target, its callback writes the exact formatted
                // amount and starts a 1.5 punch. The punch's callback removes both list entries
                // and restores scale to one, so the text ends at normal size.
                tweener = m_FreeGameTotalWinText.DoNumber(0, multiplier, true).OnComplete(() =>
                {
                    m_FreeGameTotalWinText.text = MoneyUtil.FormatMoney(multiplier);
                    scaleTweener = Game17Const.PunchText(m_FreeGameTotalWinText, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(tweener))
                        {
                            _tweenerLst.Remove(tweener);
                        }
                        if (_tweenerLst.Contains(scaleTweener))
                        {
                            _tweenerLst.Remove(scaleTweener);
                        }
                        m_FreeGameTotalWinText.transform.localScale = Vector3.one;
                    });
                });
                // The count tween is recorded at once, so a kill before completion stops it and
                // its punch never starts.
                _tweenerLst.Add(tweener);
                // scaleTweener is only assigned inside the completion callback, so what is added
                // here is still null.
                _tweenerLst.Add(scaleTweener);
            }

            // The V copy runs its own independent count and punch, and its callbacks only remove
            // its own entries.
            if (m_FreeGameTotalWinTextV)
            {
                Tweener tweener = null;
                Tweener scaleTweener = null;
                tweener = m_FreeGameTotalWinTextV.DoNumber(0, multiplier, true).OnComplete(() =>
                {
                    m_FreeGameTotalWinTextV.text = MoneyUtil.FormatMoney(multiplier);
                    scaleTweener = Game17Const.PunchText(m_FreeGameTotalWinTextV, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(tweener))
                        {
                            _tweenerLst.Remove(tweener);
                        }
                        if (_tweenerLst.Contains(scaleTweener))
                        {
                            _tweenerLst.Remove(scaleTweener);
                        }
                        m_FreeGameTotalWinTextV.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(tweener);
                _tweenerLst.Add(scaleTweener);
            }
        }

        /// <summary>
        /// Kills every non-null listed tween, then empties the list. DOTween's Kill without
        /// arguments does not run OnComplete, so a killed count-up leaves its intermediate number
        /// on screen and never writes the final formatted text. Because no completion callback
        /// runs, nothing removes entries while this loop walks the list by index.
        /// </summary>
        internal void KillAllTweenerFreeGameMultiplierText()
        {
            for (int j = 0; j < _tweenerLst.Count; j++)
            {
                if (_tweenerLst[j] != null)
                    _tweenerLst[j].Kill();
            }
            // Clearing also drops null entries and references to tweens that already finished.
            _tweenerLst.Clear();
        }

        /// <summary>
        /// Sets all eight jackpot tier counters. With huge set, each counter counts from its
        /// currently shown value to the new one; otherwise each counter gets its new value at once.
        /// </summary>
        internal void SetJackpotImageText(long grand, long major, long minor, long mini, bool huge = false)
        {
            if (huge)
            {
                // ImageNumberTextTweener returns null for an unassigned counter, and that null is
                // still added to the list.
                _tweenerLst.Add(ImageNumberTextTweener(m_JackpotGrandImageText, grand));
                _tweenerLst.Add(ImageNumberTextTweener(m_JackpotMajorImageText, major));
                _tweenerLst.Add(ImageNumberTextTweener(m_JackpotMinorImageText, minor));
                _tweenerLst.Add(ImageNumberTextTweener(m_JackpotMiniImageText, mini));

                _tweenerLst.Add(ImageNumberTextTweener(m_JackpotGrandImageTextV, grand));
                _tweenerLst.Add(ImageNumberTextTweener(m_JackpotMajorImageTextV, major));
                _tweenerLst.Add(ImageNumberTextTweener(m_JackpotMinorImageTextV, minor));
                _tweenerLst.Add(ImageNumberTextTweener(m_JackpotMiniImageTextV, mini));
            }
            else
            {
                // Immediate path: each tier is written with long.ToString(), with no separators
                // and no tween.
                if (m_JackpotGrandImageText)
                {
                    m_JackpotGrandImageText.text = grand.ToString();
                }

                if (m_JackpotMajorImageText)
                {
                    m_JackpotMajorImageText.text = major.ToString();
                }

                if (m_JackpotMinorImageText)
                {
                    m_JackpotMinorImageText.text = minor.ToString();
                }

                if (m_JackpotMiniImageText)
                {
                    m_JackpotMiniImageText.text = mini.ToString();
                }

                if (m_JackpotGrandImageTextV)
                {
                    m_JackpotGrandImageTextV.text = grand.ToString();
                }

                if (m_JackpotMajorImageTextV)
                {
                    m_JackpotMajorImageTextV.text = major.ToString();
                }

                if (m_JackpotMinorImageTextV)
                {
                    m_JackpotMinorImageTextV.text = minor.ToString();
                }

                if (m_JackpotMiniImageTextV)
                {
                    m_JackpotMiniImageTextV.text = mini.ToString();
                }
            }
        }

        /// <summary>
        /// Counts both total-win texts to the new value after an optional delay. Where the count
        /// starts depends on the current play state and the hasFreeGame flag.
        /// </summary>
        internal void SetGameTotalWinText(double value, float delay = 0f, bool hasFreeGame = false)
        {
            // The double is converted once here, and that single target is shared by both copies.
            var target = Game17Const.ToLongValue(value);
            if (m_GameTotalWinText)
            {
                long curr = 0;
                // Removes commas before parsing, so "1,250" becomes 1250. If the text still does
                // not parse, curr stays 0 and the count starts from zero.
                long.TryParse(m_GameTotalWinText.text.Replace(",", string.Empty), out curr);
                // During the common game without a free game, the count restarts at 0. Otherwise
                // it continues from the shown amount: with 1,250 shown and a target of 3000, it
                // runs 1250 → 3000.
                if (UIGame17Root.GetInstance().GetPlayState() == GameStates.enGameState_In_CommonGame && !hasFreeGame)
                {
                    curr = 0;
                }

                Tweener tweener = null;
                // OnComplete and SetDelay are both set in this same call, before the tween plays,
                // so their order in the chain does not matter.
                tweener = m_GameTotalWinText.DoNumber(curr, target, false)
                    .OnComplete(() =>
                    {
                        m_GameTotalWinText.text = MoneyUtil.FormatMoney(target);
                        // Removal needs no Contains check here, because List.Remove only returns
                        // false when the entry is missing.
                        _tweenerLst.Remove(tweener);
                    }).SetDelay(delay);
                _tweenerLst.Add(tweener);
                // The V copy counts from the same curr that was read from the plain text, not from
                // its own text, so both copies show the same sequence.
                Tweener tweenerV = null;
                tweenerV = m_GameTotalWinTextV.DoNumber(curr, target, false)
                    .OnComplete(() =>
                    {
                        m_GameTotalWinTextV.text = MoneyUtil.FormatMoney(target);
                        _tweenerLst.Remove(tweenerV);
                    }).SetDelay(delay);
                _tweenerLst.Add(tweenerV);
            }
        }

        /// <summary>
        /// Builds a count-up for one image counter, from the number it currently shows to target2,
        /// and returns it without recording it; callers add it to the list. An unassigned counter
        /// returns null.
        /// </summary>
        private Tweener ImageNumberTextTweener(UIGame17ImageNumberText target, long target2)
        {
            if (target == null)
            {
                return null;
            }
            long curr_temp = 0;
            // The text is parsed as-is; if it is empty or not a plain integer, curr_temp stays 0
            // and the count starts from zero.
            long.TryParse(target.text, out curr_temp);

            Tweener tweener = null;
            // DOTween.To drives a float from curr_temp to target2 over
            // Game17Const.lenTimeForLineCountUpdater. Each step floors the float before writing
            // it, so 41.6 shows as "41" and the display never runs ahead of the tween.
            tweener = DOTween.To((float value) =>
            {
                var final = (long)Mathf.Floor(value);
                target.text = final.ToString();
            }, curr_temp, target2, Game17Const.lenTimeForLineCountUpdater).OnComplete(() =>
            {
                // On completion the tween only removes itself; the last step has already written
                // the final number, so no extra text write follows.
                if (_tweenerLst.Contains(tweener))
                {
                    _tweenerLst.Remove(tweener);
                }
            });

            return tweener;
        }

        /// <summary>
        /// Writes "P:" plus the id to both copies. Concatenating a null id gives just "P:".
        /// </summary>
        internal void SetGameUniqueIdText(string id)
        {
            if (m_GameUniqueIdText)
            {
                m_GameUniqueIdText.text = "P:" + id;
            }

            if (m_GameUniqueIdTextV)
            {
                m_GameUniqueIdTextV.text = "P:" + id;
            }
        }

        /// <summary>
        /// Builds the room-id label once from the localization lookup. The V twin then copies the
        /// plain field's text instead of repeating the lookup.
        /// </summary>
        internal void SetGameRoomIdText(string id)
        {
            if (m_GameRoomIDText != null)
            {
                m_GameRoomIDText.text = LocManager.GetInstance().GetString(LocKey.KEY_EVROLIA_TEXT_ROOMID) + " " + id;
            }

            if (m_GameRoomIDTextV != null)
            {
                m_GameRoomIDTextV.text = m_GameRoomIDText.text;
            }
        }

        /// <summary>
        /// Writes the current and total free-game counts to both copies at once.
        /// </summary>
        internal void SetFreeGameCurrAndTotalTimesText(int curr, int total)
        {
            if (m_FreeGameCurTimesText)
            {
                m_FreeGameCurTimesText.text = curr.ToString();
            }
            if (m_FreeGameCurTimesTextV)
            {
                m_FreeGameCurTimesTextV.text = curr.ToString();
            }

            if (m_FreeGameTotalTimesText)
            {
                m_FreeGameTotalTimesText.text = total.ToString();
            }
            if (m_FreeGameTotalTimesTextV)
            {
                m_FreeGameTotalTimesTextV.text = total.ToString();
            }
        }

        /// <summary>
        /// Writes the line count to both copies at once, with no animation.
        /// </summary>
        internal void SetLineCountText(int count)
        {
            if (m_LineCountText)
            {
                m_LineCountText.text = count.ToString();
            }
            if (m_LineCountTextV)
            {
                m_LineCountTextV.text = count.ToString();
            }
        }

        /// <summary>
        /// Formats the jackpot total bet once; the V twin copies the formatted string from the
        /// plain field.
        /// </summary>
        internal void SetJackpotTotalBetText(long state)
        {
            if (m_JackpotTotalBetText)
            {
                m_JackpotTotalBetText.text = MoneyUtil.FormatMoney(state);
            }
            if (m_JackpotTotalBetTextV)
            {
                m_JackpotTotalBetTextV.text = m_JackpotTotalBetText.text;
            }
        }

        internal void SetJackpotTotalWinText(long state)
        {
            if (m_JackpotTotalWinText)
            {
                m_JackpotTotalWinText.text = MoneyUtil.FormatMoney(state);
            }
            if (m_JackpotTotalWinTextV)
            {
                m_JackpotTotalWinTextV.text = m_JackpotTotalWinText.text;
            }
        }

        /// <summary>
        /// Loops the same way as KillAllTweenerFreeGameMultiplierText over the single shared list.
        /// Calling it also stops main-game and free-game tweens, and skips their final writes.
        /// </summary>
        internal void KillAllTweenerJackpotText()
        {
            for (int j = 0; j < _tweenerLst.Count; j++)
            {
                if (_tweenerLst[j] != null)
                    _tweenerLst[j].Kill();
            }
            _tweenerLst.Clear();
        }

        /// <summary>
        /// Going by the code, this writes the formatted value into the jackpot total-bet fields,
        /// with the V twin copying the plain text.
        /// </summary>
        internal void SetJackpotTotalWinTextForUpdating(long state)
        {
            if (m_JackpotTotalBetText)
            {
                m_JackpotTotalBetText.text = MoneyUtil.FormatMoney(state);
            }
            if (m_JackpotTotalBetTextV)
            {
                m_JackpotTotalBetTextV.text = m_JackpotTotalBetText.text;
            }
        }

        /// <summary>
        /// Counts the jackpot total-win fields from their shown values to the new target. Each copy
        /// parses its own text, so the two copies can start from different numbers: with "2,000"
        /// and "1,500" shown and a target of 3000, they run 2000 → 3000 and 1500 → 3000.
        /// </summary>
        internal void SetJackpotTotalBetTextForUpdating(double state)
        {
            if (m_JackpotTotalWinText)
            {
                long curr = 0;
                long.TryParse(m_JackpotTotalWinText.text.Replace(",", string.Empty), out curr);

                var target = Game17Const.ToLongValue(state);

                Tweener tweener = null;
                tweener = m_JackpotTotalWinText.DoNumber(curr, target, true)
                    .OnComplete(() =>
                    {
                        // On completion, the exact formatted target replaces whatever the count-up
                        // last displayed.
                        m_JackpotTotalWinText.text = MoneyUtil.FormatMoney(target);
                        if (_tweenerLst.Contains(tweener))
                        {
                            _tweenerLst.Remove(tweener);
                        }
                    });
                _tweenerLst.Add(tweener);
            }
            // The V copy's tween is independent, with its own start value, its own completion
            // write and its own list entry.
            if (m_JackpotTotalWinTextV)
            {
                long currV = 0;
                long.TryParse(m_JackpotTotalWinTextV.text.Replace(",", string.Empty), out currV);

                var target = Game17Const.ToLongValue(state);

                Tweener tweenerV = null;
                tweenerV = m_JackpotTotalWinTextV.DoNumber(currV, target, true)
                    .OnComplete(() =>
                    {
                        m_JackpotTotalWinTextV.text = MoneyUtil.FormatMoney(target);
                        if (_tweenerLst.Contains(tweenerV))
                        {
                            _tweenerLst.Remove(tweenerV);
                        }
                    });
                _tweenerLst.Add(tweenerV);
            }
        }

        /// <summary>
        /// Writes "P:" plus the id to both jackpot id fields.
        /// </summary>
        internal void SetJackpotUniqueIdText(string id)
        {
            if (m_JackpotUniqueIdText)
            {
                m_JackpotUniqueIdText.text = "P:" + id;
            }
            if (m_JackpotUniqueIdTextV)
            {
                m_JackpotUniqueIdTextV.text = "P:" + id;
            }
        }

        /// <summary>
        /// A value of zero or less deactivates the counter's GameObject. The text is still written,
        /// so a later positive value only needs to reactivate it.
        /// </summary>
        internal void SetFreeGameAllowTimeText(int state)
        {
            if (m_FreeGameAllowTimeText)
            {
                m_FreeGameAllowTimeText.gameObject.SetActive(state > 0);
                m_FreeGameAllowTimeText.text = state.ToString();
            }
            if (m_FreeGameAllowTimeTextV)
            {
                m_FreeGameAllowTimeTextV.gameObject.SetActive(state > 0);
                m_FreeGameAllowTimeTextV.text = state.ToString();
            }
        }

        /// <summary>
        /// Hides the envelope counter by scaling it to zero rather than deactivating it, so the
        /// object stays active. For example, 1 writes "1" but shows nothing, while 3 shows "3" at
        /// normal scale.
        /// </summary>
        internal void SetCommonGameFreeGameEnvelopeTimes(int state)
        {
            if (m_FreeGameFreeGameEnvelopeTimes)
            {
                m_FreeGameFreeGameEnvelopeTimes.text = state.ToString();
                if (state <= 1)
                {
                    m_FreeGameFreeGameEnvelopeTimes.gameObject.transform.localScale = Vector3.zero;
                }
                else
                {
                    m_FreeGameFreeGameEnvelopeTimes.gameObject.transform.localScale = Vector3.one;
                }
            }

            if (m_FreeGameFreeGameEnvelopeTimesV)
            {
                m_FreeGameFreeGameEnvelopeTimesV.text = state.ToString();
                if (state <= 1)
                {
                    m_FreeGameFreeGameEnvelopeTimesV.gameObject.transform.localScale = Vector3.zero;
                }
                else
                {
                    m_FreeGameFreeGameEnvelopeTimesV.gameObject.transform.localScale = Vector3.one;
                }
            }
        }

        /// <summary>
        /// Follows the same sequence as SetFreeGameMultiplierText: count from 0 to state, write the
        /// formatted amount, punch by 1.5, then restore scale.
        /// </summary>
        internal void SetFreeGameTotalWinText(long state)
        {
            if (m_FreeGameTotalWinText)
            {
                Tweener tweener = null;
                Tweener scaleTweener = null;
                tweener = m_FreeGameTotalWinText.DoNumber(0, state, true).OnComplete(() =>
                {
                    m_FreeGameTotalWinText.text = MoneyUtil.FormatMoney(state);
                    scaleTweener = Game17Const.PunchText(m_FreeGameTotalWinText, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(tweener))
                        {
                            _tweenerLst.Remove(tweener);
                        }
                        if (_tweenerLst.Contains(scaleTweener))
                        {
                            _tweenerLst.Remove(scaleTweener);
                        }
                        m_FreeGameTotalWinText.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(tweener);
                _tweenerLst.Add(scaleTweener);
            }

            if (m_FreeGameTotalWinTextV)
            {
                Tweener tweener = null;
                Tweener scaleTweener = null;
                tweener = m_FreeGameTotalWinTextV.DoNumber(0, state, true).OnComplete(() =>
                {
                    m_FreeGameTotalWinTextV.text = MoneyUtil.FormatMoney(state);
                    scaleTweener = Game17Const.PunchText(m_FreeGameTotalWinTextV, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(tweener))
                        {
                            _tweenerLst.Remove(tweener);
                        }
                        if (_tweenerLst.Contains(scaleTweener))
                        {
                            _tweenerLst.Remove(scaleTweener);
                        }
                        m_FreeGameTotalWinTextV.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(tweener);
                _tweenerLst.Add(scaleTweener);
            }
        }

        /// <summary>
        /// Writes the line count at once to both copies; no tween is started.
        /// </summary>
        internal void SetLineCountText_Animated(int state)
        {
            if (m_LineCountText)
            {
                m_LineCountText.text = state.ToString();
            }
            if (m_LineCountTextV)
            {
                m_LineCountTextV.text = state.ToString();
            }
        }

        /// <summary>
        /// Formats the main-game total bet once; the V twin copies the plain field's text.
        /// </summary>
        internal void SetGameTotalBetText(long state)
        {
            if (m_GameTotalBetText)
            {
                m_GameTotalBetText.text = MoneyUtil.FormatMoney(state);
            }
            if (m_GameTotalBetTextV)
            {
                m_GameTotalBetTextV.text = m_GameTotalBetText.text;
            }
        }

        /// <summary>
        /// Writes "P:" plus the id to both main-game id fields at once.
        /// </summary>
        internal void SetGameUniqueIdText_Animated(string id)
        {
            if (m_GameUniqueIdText)
            {
                m_GameUniqueIdText.text = "P:" + id;
            }
            if (m_GameUniqueIdTextV)
            {
                m_GameUniqueIdTextV.text = "P:" + id;
            }
        }

        /// <summary>
        /// Values a, b, c and d go to the grand, major, minor and mini counters, in that order.
        /// Without animated, all eight counters are written at once. With animated, each counter
        /// counts from its shown value and gets a list entry, null for unassigned counters.
        /// </summary>
        internal void SetGameGrandImageText(long a, long b, long c, long d, bool animated = false)
        {
            if (!animated)
            {
                if (m_GameGrandImageText)
                {
                    m_GameGrandImageText.text = a.ToString();
                }

                if (m_GameMajorImageText)
                {
                    m_GameMajorImageText.text = b.ToString();
                }

                if (m_GameMinorImageText)
                {
                    m_GameMinorImageText.text = c.ToString();
                }

                if (m_GameMiniImageText)
                {
                    m_GameMiniImageText.text = d.ToString();
                }

                if (m_GameGrandImageTextV)
                {
                    m_GameGrandImageTextV.text = a.ToString();
                }

                if (m_GameMajorImageTextV)
                {
                    m_GameMajorImageTextV.text = b.ToString();
                }

                if (m_GameMinorImageTextV)
                {
                    m_GameMinorImageTextV.text = c.ToString();
                }

                if (m_GameMiniImageTextV)
                {
                    m_GameMiniImageTextV.text = d.ToString();
                }
            }
            else
            {
                _tweenerLst.Add(ImageNumberTextTweener(m_GameGrandImageText, a));
                _tweenerLst.Add(ImageNumberTextTweener(m_GameMajorImageText, b));
                _tweenerLst.Add(ImageNumberTextTweener(m_GameMinorImageText, c));
                _tweenerLst.Add(ImageNumberTextTweener(m_GameMiniImageText, d));

                _tweenerLst.Add(ImageNumberTextTweener(m_GameGrandImageTextV, a));
                _tweenerLst.Add(ImageNumberTextTweener(m_GameMajorImageTextV, b));
                _tweenerLst.Add(ImageNumberTextTweener(m_GameMinorImageTextV, c));
                _tweenerLst.Add(ImageNumberTextTweener(m_GameMiniImageTextV, d));
            }
        }

        /// <summary>
        /// Writes the formatted total win at once, with no tween; the V twin copies the plain
        /// field's text.
        /// </summary>
        internal void SetGameTotalWinText_Animated(long count)
        {
            if (m_GameTotalWinText)
            {
                m_GameTotalWinText.text = MoneyUtil.FormatMoney(count);
            }

            if (m_GameTotalWinTextV)
            {
                m_GameTotalWinTextV.text = m_GameTotalWinText.text;
            }
        }

        /// <summary>
        /// Formats the total bet once and copies it to the V twin, with no tween.
        /// </summary>
        internal void SetGameTotalBetText_Animated(long state)
        {
            if (m_GameTotalBetText)
            {
                m_GameTotalBetText.text = MoneyUtil.FormatMoney(state);
            }
            if (m_GameTotalBetTextV)
            {
                m_GameTotalBetTextV.text = m_GameTotalBetText.text;
            }
        }

        /// <summary>
        /// Builds the localized room-id label, then copies it to the V twin.
        /// </summary>
        internal void SetGameRoomIdText_Animated(string id)
        {
            if (m_GameRoomIDText != null)
            {
                m_GameRoomIDText.text = LocManager.GetInstance().GetString(LocKey.KEY_EVROLIA_TEXT_ROOMID) + " " + id;
            }

            if (m_GameRoomIDTextV != null)
            {
                m_GameRoomIDTextV.text = m_GameRoomIDText.text;
            }
        }

        /// <summary>
        /// Writes state with float.ToString() to both copies; the text is not money-formatted.
        /// </summary>
        internal void SetGameOneBetText(float state, long totalBet)
        {
            if (m_GameOneBetText)
            {
                m_GameOneBetText.text = state.ToString();
            }

            if (m_GameOneBetTextV)
            {
                m_GameOneBetTextV.text = state.ToString();
            }
        }

        /// <summary>
        /// Writes the jackpot total win at once; the V twin copies the plain field's formatted
        /// text.
        /// </summary>
        internal void SetJackpotTotalWinText_Animated(long state)
        {
            if (m_JackpotTotalWinText)
            {
                m_JackpotTotalWinText.text = MoneyUtil.FormatMoney(state);
            }
            if (m_JackpotTotalWinTextV)
            {
                m_JackpotTotalWinTextV.text = m_JackpotTotalWinText.text;
            }
        }

        /// <summary>
        /// Counts each jackpot total-win copy from its own parsed text to the converted target,
        /// with no delay. On completion each copy writes its exact formatted value and removes its
        /// own entry.
        /// </summary>
        internal void SetJackpotTotalBetTextForUpdating_Animated(double state)
        {
            if (m_JackpotTotalWinText)
            {
                long curr = 0;
                long.TryParse(m_JackpotTotalWinText.text.Replace(",", string.Empty), out curr);

                var target = Game17Const.ToLongValue(state);

                Tweener tweener = null;
                tweener = m_JackpotTotalWinText.DoNumber(curr, target, true)
                    .OnComplete(() =>
                    {
                        m_JackpotTotalWinText.text = MoneyUtil.FormatMoney(target);
                        if (_tweenerLst.Contains(tweener))
                        {
                            _tweenerLst.Remove(tweener);
                        }
                    });
                _tweenerLst.Add(tweener);
            }
            if (m_JackpotTotalWinTextV)
            {
                long currV = 0;
                long.TryParse(m_JackpotTotalWinTextV.text.Replace(",", string.Empty), out currV);

                var target = Game17Const.ToLongValue(state);

                Tweener tweenerV = null;
                tweenerV = m_JackpotTotalWinTextV.DoNumber(currV, target, true)
                    .OnComplete(() =>
                    {
                        m_JackpotTotalWinTextV.text = MoneyUtil.FormatMoney(target);
                        if (_tweenerLst.Contains(tweenerV))
                        {
                            _tweenerLst.Remove(tweenerV);
                        }
                    });
                _tweenerLst.Add(tweenerV);
            }
        }

        /// <summary>
        /// Writes "P:" plus the id to both jackpot id fields.
        /// </summary>
        internal void SetJackpotUniqueIdText_Animated(string id)
        {
            if (m_JackpotUniqueIdText)
            {
                m_JackpotUniqueIdText.text = "P:" + id;
            }
            if (m_JackpotUniqueIdTextV)
            {
                m_JackpotUniqueIdTextV.text = "P:" + id;
            }
        }

        /// <summary>
        /// Deactivates both allow-time counters for values of zero or less, and still writes the
        /// number into their text.
        /// </summary>
        internal void SetFreeGameAllowTimeText_Animated(int state)
        {
            if (m_FreeGameAllowTimeText)
            {
                m_FreeGameAllowTimeText.gameObject.SetActive(state > 0);
                m_FreeGameAllowTimeText.text = state.ToString();
            }
            if (m_FreeGameAllowTimeTextV)
            {
                m_FreeGameAllowTimeTextV.gameObject.SetActive(state > 0);
                m_FreeGameAllowTimeTextV.text = state.ToString();
            }
        }

        /// <summary>
        /// With huge set, all eight jackpot tiers count up from their shown values; otherwise they
        /// are written at once.
        /// </summary>
        internal void SetJackpotImageText_Animated(long grand, long major, long minor, long mini, bool huge = false)
        {
            if (huge)
            {
                _tweenerLst.Add(ImageNumberTextTweener(m_JackpotGrandImageText, grand));
                _tweenerLst.Add(ImageNumberTextTweener(m_JackpotMajorImageText, major));
                _tweenerLst.Add(ImageNumberTextTweener(m_JackpotMinorImageText, minor));
                _tweenerLst.Add(ImageNumberTextTweener(m_JackpotMiniImageText, mini));

                _tweenerLst.Add(ImageNumberTextTweener(m_JackpotGrandImageTextV, grand));
                _tweenerLst.Add(ImageNumberTextTweener(m_JackpotMajorImageTextV, major));
                _tweenerLst.Add(ImageNumberTextTweener(m_JackpotMinorImageTextV, minor));
                _tweenerLst.Add(ImageNumberTextTweener(m_JackpotMiniImageTextV, mini));
            }
            else
            {
                if (m_JackpotGrandImageText)
                {
                    m_JackpotGrandImageText.text = grand.ToString();
                }

                if (m_JackpotMajorImageText)
                {
                    m_JackpotMajorImageText.text = major.ToString();
                }

                if (m_JackpotMinorImageText)
                {
                    m_JackpotMinorImageText.text = minor.ToString();
                }

                if (m_JackpotMiniImageText)
                {
                    m_JackpotMiniImageText.text = mini.ToString();
                }

                if (m_JackpotGrandImageTextV)
                {
                    m_JackpotGrandImageTextV.text = grand.ToString();
                }

                if (m_JackpotMajorImageTextV)
                {
                    m_JackpotMajorImageTextV.text = major.ToString();
                }

                if (m_JackpotMinorImageTextV)
                {
                    m_JackpotMinorImageTextV.text = minor.ToString();
                }

                if (m_JackpotMiniImageTextV)
                {
                    m_JackpotMiniImageTextV.text = mini.ToString();
                }
            }
        }

        /// <summary>
        /// Shares its start-value rule with SetGameTotalWinText(double, ...): the count starts at 0
        /// in the common game without a free game, and otherwise from the parsed displayed amount.
        /// Both copies wait for the same delay.
        /// </summary>
        internal void SetGameTotalWinText_Animated(double value, float delay = 0f, bool hasFreeGame = false)
        {
            var target = Game17Const.ToLongValue(value);
            if (m_GameTotalWinText)
            {
                long curr = 0;
                long.TryParse(m_GameTotalWinText.text.Replace(",", string.Empty), out curr);
                if (UIGame17Root.GetInstance().GetPlayState() == GameStates.enGameState_In_CommonGame && !hasFreeGame)
                {
                    curr = 0;
                }

                Tweener tweener = null;
                tweener = m_GameTotalWinText.DoNumber(curr, target, false)
                    .OnComplete(() =>
                    {
                        m_GameTotalWinText.text = MoneyUtil.FormatMoney(target);
                        _tweenerLst.Remove(tweener);
                    }).SetDelay(delay);
                _tweenerLst.Add(tweener);
                Tweener tweenerV = null;
                tweenerV = m_GameTotalWinTextV.DoNumber(curr, target, false)
                    .OnComplete(() =>
                    {
                        m_GameTotalWinTextV.text = MoneyUtil.FormatMoney(target);
                        _tweenerLst.Remove(tweenerV);
                    }).SetDelay(delay);
                _tweenerLst.Add(tweenerV);
            }
        }

        /// <summary>
        /// Writes the formatted jackpot win at once, then resizes each copy's background to fit the
        /// new text.
        /// </summary>
        internal void SetJackpotWinValueText_Animated(long state)
        {
            if (m_JackpotWinValueText)
            {
                m_JackpotWinValueText.text = MoneyUtil.FormatMoney(state);
                //change box scale by text content
                try
                {
                    // The sibling "image_text_bkg" becomes 100 units wider than the text's
                    // preferred width and as tall as its preferred height; a preferred size of 240
                    // by 60 gives 340 by 60. preferredWidth is read after the text is set, so it
                    // measures the new string.
                    m_JackpotWinValueText.transform.parent.Find("image_text_bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(m_JackpotWinValueText.preferredWidth + 100f, m_JackpotWinValueText.preferredHeight);
                }
                catch (Exception err)
                {
                    Debug.LogError("Can't find free game total win text parent. " + err.Message);
                }
            }
            if (m_JackpotWinValueTextV)
            {
                m_JackpotWinValueTextV.text = MoneyUtil.FormatMoney(state);
                //change box scale by text content
                try
                {
                    m_JackpotWinValueTextV.transform.parent.Find("image_text_bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(m_JackpotWinValueTextV.preferredWidth + 100f, m_JackpotWinValueTextV.preferredHeight);
                }
                catch (Exception err)
                {
                    Debug.LogError("Can't find free game total win text parent. " + err.Message);
                }
            }
        }

        /// <summary>
        /// Counts each jackpot win copy up from 0 to the converted target, then punches it. This
        /// overload does not resize the background.
        /// </summary>
        internal void SetJackpotWinValueText_Animated(double state)
        {
            if (m_JackpotWinValueText)
            {
                Tweener tweener = null;
                Tweener scaleTweener = null;
                var target = Game17Const.ToLongValue(state);
                tweener = m_JackpotWinValueText.DoNumber(0, target, true).OnComplete(() =>
                {
                    m_JackpotWinValueText.text = MoneyUtil.FormatMoney(target);
                    scaleTweener = Game17Const.PunchText(m_JackpotWinValueText, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(tweener))
                        {
                            _tweenerLst.Remove(tweener);
                        }
                        if (_tweenerLst.Contains(scaleTweener))
                        {
                            _tweenerLst.Remove(scaleTweener);
                        }
                        m_JackpotWinValueText.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(tweener);
                _tweenerLst.Add(scaleTweener);
            }
            if (m_JackpotWinValueTextV)
            {
                Tweener tweenerV = null;
                Tweener scaleTweenerV = null;
                // Conversion is repeated per copy; both calls convert the same state.
                var target = Game17Const.ToLongValue(state);
                tweenerV = m_JackpotWinValueTextV.DoNumber(0, target, true).OnComplete(() =>
                {
                    m_JackpotWinValueTextV.text = MoneyUtil.FormatMoney(target);
                    scaleTweenerV = Game17Const.PunchText(m_JackpotWinValueTextV, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(tweenerV))
                        {
                            _tweenerLst.Remove(tweenerV);
                        }
                        if (_tweenerLst.Contains(scaleTweenerV))
                        {
                            _tweenerLst.Remove(scaleTweenerV);
                        }
                        m_JackpotWinValueTextV.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(tweenerV);
                _tweenerLst.Add(scaleTweenerV);
            }
        }

        /// <summary>
        /// Writes the message to both copies, then widens each mask to 10 units more than the
        /// text's preferred width, so 300 gives 310. The Y of sizeDelta is set to 0, so the mask's
        /// height comes from its anchors alone. The text must be set first so that preferredWidth
        /// measures the new string.
        /// </summary>
        internal void SetSpecialTextForShow(string str)
        {
            if (m_SpecialTextForShowWin != null)
            {
                m_SpecialTextForShowWin.text = str;
                if (m_SpecialTextMask != null)
                {
                    m_SpecialTextMask.sizeDelta = new Vector2(10f + m_SpecialTextForShowWin.preferredWidth, 0f);
                }
            }

            if (m_SpecialTextForShowWinV != null)
            {
                m_SpecialTextForShowWinV.text = str;
                if (m_SpecialTextMaskV != null)
                {
                    m_SpecialTextMaskV.sizeDelta = new Vector2(10f + m_SpecialTextForShowWinV.preferredWidth, 0f);
                }
            }
        }

        /// <summary>
        /// Counts each jackpot win copy up from 0 with a punch at the end. The background is not
        /// resized here; the long overload handles that.
        /// </summary>
        internal void SetJackpotWinValueText(double state)
        {
            if (m_JackpotWinValueText)
            {
                Tweener tweener = null;
                Tweener scaleTweener = null;
                var target = Game17Const.ToLongValue(state);
                tweener = m_JackpotWinValueText.DoNumber(0, target, true).OnComplete(() =>
                {
                    m_JackpotWinValueText.text = MoneyUtil.FormatMoney(target);
                    scaleTweener = Game17Const.PunchText(m_JackpotWinValueText, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(tweener))
                        {
                            _tweenerLst.Remove(tweener);
                        }
                        if (_tweenerLst.Contains(scaleTweener))
                        {
                            _tweenerLst.Remove(scaleTweener);
                        }
                        m_JackpotWinValueText.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(tweener);
                _tweenerLst.Add(scaleTweener);
            }
            if (m_JackpotWinValueTextV)
            {
                Tweener tweenerV = null;
                Tweener scaleTweenerV = null;
                var target = Game17Const.ToLongValue(state);
                tweenerV = m_JackpotWinValueTextV.DoNumber(0, target, true).OnComplete(() =>
                {
                    m_JackpotWinValueTextV.text = MoneyUtil.FormatMoney(target);
                    scaleTweenerV = Game17Const.PunchText(m_JackpotWinValueTextV, 1.5f).OnComplete(() =>
                    {
                        if (_tweenerLst.Contains(tweenerV))
                        {
                            _tweenerLst.Remove(tweenerV);
                        }
                        if (_tweenerLst.Contains(scaleTweenerV))
                        {
                            _tweenerLst.Remove(scaleTweenerV);
                        }
                        m_JackpotWinValueTextV.transform.localScale = Vector3.one;
                    });
                });
                _tweenerLst.Add(tweenerV);
                _tweenerLst.Add(scaleTweenerV);
            }
        }

        /// <summary>
        /// Writes the formatted total win at once; the double overloads are the ones that count up.
        /// </summary>
        internal void SetGameTotalWinText(long count)
        {
            if (m_GameTotalWinText)
            {
                m_GameTotalWinText.text = MoneyUtil.FormatMoney(count);
            }

            if (m_GameTotalWinTextV)
            {
                m_GameTotalWinTextV.text = m_GameTotalWinText.text;
            }
        }

        /// <summary>
        /// Writes state with float.ToString() to both copies, with no tween.
        /// </summary>
        internal void SetGameOneBetText_Animated(float state, long totalBet)
        {
            if (m_GameOneBetText)
            {
                m_GameOneBetText.text = state.ToString();
            }

            if (m_GameOneBetTextV)
            {
                m_GameOneBetTextV.text = state.ToString();
            }
        }

        /// <summary>
        /// Writes the current and total free-game counts at once to both copies.
        /// </summary>
        internal void SetFreeGameCurrAndTotalTimesText_Animated(int curr, int total)
        {
            if (m_FreeGameCurTimesText)
            {
                m_FreeGameCurTimesText.text = curr.ToString();
            }
            if (m_FreeGameCurTimesTextV)
            {
                m_FreeGameCurTimesTextV.text = curr.ToString();
            }

            if (m_FreeGameTotalTimesText)
            {
                m_FreeGameTotalTimesText.text = total.ToString();
            }
            if (m_FreeGameTotalTimesTextV)
            {
                m_FreeGameTotalTimesTextV.text = total.ToString();
            }
        }

        /// <summary>
        /// Writes the envelope count to both copies, scaling each to zero for values of one or less
        /// and to one otherwise.
        /// </summary>
        internal void SetCommonGameFreeGameEnvelopeTimes_Animated(int state)
        {
            if (m_FreeGameFreeGameEnvelopeTimes)
            {
                m_FreeGameFreeGameEnvelopeTimes.text = state.ToString();
                if (state <= 1)
                {
                    m_FreeGameFreeGameEnvelopeTimes.gameObject.transform.localScale = Vector3.zero;
                }
                else
                {
                    m_FreeGameFreeGameEnvelopeTimes.gameObject.transform.localScale = Vector3.one;
                }
            }

            if (m_FreeGameFreeGameEnvelopeTimesV)
            {
                m_FreeGameFreeGameEnvelopeTimesV.text = state.ToString();
                if (state <= 1)
                {
                    m_FreeGameFreeGameEnvelopeTimesV.gameObject.transform.localScale = Vector3.zero;
                }
                else
                {
                    m_FreeGameFreeGameEnvelopeTimesV.gameObject.transform.localScale = Vector3.one;
                }
            }
        }

        /// <summary>
        /// Uses the same a, b, c, d tier order as SetGameGrandImageText. The animated flag chooses
        /// between an immediate write and a count-up from each counter's shown value.
        /// </summary>
        internal void SetGameGrandImageText_Animated(long a, long b, long c, long d, bool animated = false)
        {
            if (!animated)
            {
                if (m_GameGrandImageText)
                {
                    m_GameGrandImageText.text = a.ToString();
                }

                if (m_GameMajorImageText)
                {
                    m_GameMajorImageText.text = b.ToString();
                }

                if (m_GameMinorImageText)
                {
                    m_GameMinorImageText.text = c.ToString();
                }

                if (m_GameMiniImageText)
                {
                    m_GameMiniImageText.text = d.ToString();
                }

                if (m_GameGrandImageTextV)
                {
                    m_GameGrandImageTextV.text = a.ToString();
                }

                if (m_GameMajorImageTextV)
                {
                    m_GameMajorImageTextV.text = b.ToString();
                }

                if (m_GameMinorImageTextV)
                {
                    m_GameMinorImageTextV.text = c.ToString();
                }

                if (m_GameMiniImageTextV)
                {
                    m_GameMiniImageTextV.text = d.ToString();
                }
            }
            else
            {
                _tweenerLst.Add(ImageNumberTextTweener(m_GameGrandImageText, a));
                _tweenerLst.Add(ImageNumberTextTweener(m_GameMajorImageText, b));
                _tweenerLst.Add(ImageNumberTextTweener(m_GameMinorImageText, c));
                _tweenerLst.Add(ImageNumberTextTweener(m_GameMiniImageText, d));

                _tweenerLst.Add(ImageNumberTextTweener(m_GameGrandImageTextV, a));
                _tweenerLst.Add(ImageNumberTextTweener(m_GameMajorImageTextV, b));
                _tweenerLst.Add(ImageNumberTextTweener(m_GameMinorImageTextV, c));
                _tweenerLst.Add(ImageNumberTextTweener(m_GameMiniImageTextV, d));
            }
        }

        /// <summary>
        /// Writes the formatted jackpot win to both copies, then resizes each sibling background to
        /// the preferred width plus 100 and the preferred height. A failed lookup is logged without
        /// stopping the V copy.
        /// </summary>
        internal void SetJackpotWinValueText(long state)
        {
            if (m_JackpotWinValueText)
            {
                m_JackpotWinValueText.text = MoneyUtil.FormatMoney(state);
                //change box scale by text content
                try
                {
                    m_JackpotWinValueText.transform.parent.Find("image_text_bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(m_JackpotWinValueText.preferredWidth + 100f, m_JackpotWinValueText.preferredHeight);
                }
                catch (Exception err)
                {
                    Debug.LogError("Can't find free game total win text parent. " + err.Message);
                }
            }
            if (m_JackpotWinValueTextV)
            {
                m_JackpotWinValueTextV.text = MoneyUtil.FormatMoney(state);
                //change box scale by text content
                try
                {
                    m_JackpotWinValueTextV.transform.parent.Find("image_text_bkg").GetComponent<RectTransform>().sizeDelta = new Vector2(m_JackpotWinValueTextV.preferredWidth + 100f, m_JackpotWinValueTextV.preferredHeight);
                }
                catch (Exception err)
                {
                    Debug.LogError("Can't find free game total win text parent. " + err.Message);
                }
            }
        }

        /// <summary>
        /// Writes the message to both copies and sizes each mask to 10 units more than that copy's
        /// preferred width.
        /// </summary>
        internal void SetSpecialTextForShow_Animated(string str)
        {
            if (m_SpecialTextForShowWin != null)
            {
                m_SpecialTextForShowWin.text = str;
                if (m_SpecialTextMask != null)
                {
                    m_SpecialTextMask.sizeDelta = new Vector2(10f + m_SpecialTextForShowWin.preferredWidth, 0f);
                }
            }

            if (m_SpecialTextForShowWinV != null)
            {
                m_SpecialTextForShowWinV.text = str;
                if (m_SpecialTextMaskV != null)
                {
                    m_SpecialTextMaskV.sizeDelta = new Vector2(10f + m_SpecialTextForShowWinV.preferredWidth, 0f);
                }
            }
        }
    }
}
