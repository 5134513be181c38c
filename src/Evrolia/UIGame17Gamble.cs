/*
 * Runs a card-game gamble panel in two parallel layouts, a horizontal set of widgets and a
 * vertical set with the V suffix. Each setter writes to both sets whenever a reference is
 * assigned. Outside calls set the staked amount, the suit and color payouts, the leave-win figure,
 * the result history and the revealed cards, either at once or through DOTween count-up
 * animations; those tweens are collected in one list so KillTweens can stop them together.
 * Revealed cards fill slots from index 4 downward through a shared cursor that OnEnable and
 * SetShownCards reset and each turned card moves down by one. Button clicks are wired in OnEnable,
 * removed in OnDisable, and forwarded to UIGame17Root as a CardSelect value or a leave request. An
 * idle deadline checked in Update collects the win automatically when no card has turned in time.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>
    /// The card arrays are all indexed by the same cursor, so m_CardAni and, when assigned,
    /// m_CardImgV and m_CardAniV need at least as many entries as the slots of m_CardImg that get
    /// filled.
    /// </summary>
    internal sealed class UIGame17Gamble : MonoBehaviour
    {
        /// <summary>
        /// Horizontal-layout widgets. Single references are null-checked before each use, but
        /// m_CardImg and m_CardAni are dereferenced directly by the card methods and must be
        /// assigned.
        /// </summary>
        [Header("Horizontal")]
        [Space(10)]
        [SerializeField]
        private GameObject m_GambleWinRoot;
        [SerializeField]
        private GameObject m_OnlyPlayerHaveRoot;
        [SerializeField]
        private Button m_GambleRedButton;
        [SerializeField]
        private Button m_GambleBlackButton;
        [SerializeField]
        private Button m_GambleHongButton;
        [SerializeField]
        private Button m_GambleFangButton;
        [SerializeField]
        private Button m_GambleMeiButton;
        [SerializeField]
        private Button m_GambleHeiButton;
        [SerializeField]
        private Button m_GambleLeaveButton;
        [SerializeField]
        private Text m_GambleAmountText;
        [SerializeField]
        private Text m_GambleSuitToWinText;
        [SerializeField]
        private Text m_GambleColorToWinText;
        [SerializeField]
        private Text m_GambleLeaveWinText;
        /// <summary>
        /// History badges. After SetHistory reverses the input, slot 0 shows the last entry of the
        /// history array.
        /// </summary>
        [SerializeField]
        private Image[] m_HistoryImg;
        /// <summary>
        /// Card face images. They are filled from index 4 downward, following _curShowIndex.
        /// </summary>
        [SerializeField]
        private Image[] m_CardImg;
        /// <summary>
        /// Animators parallel to m_CardImg. Each one is driven through the "BackDefalut" bool and
        /// the state named in _aniName.
        /// </summary>
        [SerializeField]
        private Animator[] m_CardAni;

        /// <summary>
        /// Vertical-layout mirror of the fields above. Every vertical widget gets the same value as
        /// its horizontal counterpart in the same call.
        /// </summary>
        [Header("Vertical")]
        [Space(10)]
        [SerializeField]
        private GameObject m_GambleWinRootV;
        [SerializeField]
        private GameObject m_OnlyPlayerHaveRootV;
        [SerializeField]
        private Button m_GambleRedButtonV;
        [SerializeField]
        private Button m_GambleBlackButtonV;
        [SerializeField]
        private Button m_GambleHongButtonV;
        [SerializeField]
        private Button m_GambleFangButtonV;
        [SerializeField]
        private Button m_GambleMeiButtonV;
        [SerializeField]
        private Button m_GambleHeiButtonV;
        [SerializeField]
        private Button m_GambleLeaveButtonV;
        [SerializeField]
        private Text m_GambleAmountTextV;
        [SerializeField]
        private Text m_GambleSuitToWinTextV;
        [SerializeField]
        private Text m_GambleColorToWinTextV;
        [SerializeField]
        private Text m_GambleLeaveWinTextV;
        [SerializeField]
        private Image[] m_HistoryImgV;
        /// <summary>
        /// Indexed with the horizontal cursor, with no length check of its own.
        /// </summary>
        [SerializeField]
        private Image[] m_CardImgV;
        [SerializeField]
        private Animator[] m_CardAniV;


        [Header("Resource")]
        [Space(10)]
        [SerializeField]
        private Sprite[] m_HistorySpt;
        /// <summary>
        /// Read at index column * 4 + row of a code's position in _carValue, so a full set holds 52
        /// sprites in that order. GetCardSprite clamps the index to the last sprite.
        /// </summary>
        [SerializeField]
        private Sprite[] m_CardSpt;

        /// <summary>
        /// Slot the next TurnOverCard fills. It starts at 4 and drops by one per card; once it
        /// leaves the range of m_CardImg, further turns are ignored until OnEnable or SetShownCards
        /// resets it.
        /// </summary>
        private int _curShowIndex;
        /// <summary>
        /// Card codes in four rows of 13. Only a code's position here matters: row = position / 13
        /// and column = position % 13, which GetCardSprite turns into a sprite index.
        /// </summary>
        private int[] _carValue = new int[]
        {
            33,34,35,36,37,38,39,40,41,42,43,44,45,
            1,2,3,4,5,6,7,8,9,10,11,12,13,
            17,18,19,20,21,22,23,24,25,26,27,28,29,
            49,50,51,52,53,54,55,56,57,58,59,60,61
        };
        /// <summary>
        /// Animator state played for a flip. TurnOverCard starts it at normalized time 0 to show
        /// the whole turn, and SetShownCards starts it at 1 to land on the final frame.
        /// </summary>
        private string _aniName = "DragonsTurnCard";
        /// <summary>
        /// Deadline in Time.realtimeSinceStartup seconds for the idle auto-collect, with -1 meaning
        /// disarmed. OnEnable arms it, each turned card pushes it back, Update re-arms it 20
        /// seconds after each auto-collect, and OnDisable clears it.
        /// </summary>
        private float _fLastPlayerDoTime = -1f;
        /// <summary>
        /// Number tweens still running, kept so KillTweens can stop them. Each delayed tween's
        /// completion callback removes its own entry.
        /// </summary>
        private List<Tweener> _tweenerLst = new List<Tweener>();

        /// <summary>
        /// Unity creates the component itself, so nothing is set up here; state comes from the
        /// field initializers and OnEnable.
        /// </summary>
        public UIGame17Gamble() : base()
        {
        }


        /// <summary>
        /// Vertical diamond-style button handler. It sends the same CardSelect as OnFangClick, so
        /// both layouts request the same choice.
        /// </summary>
        private void OnFangClickV()
        {
            this.SelectCard(CardSelect.enCardSelect_FANGKUAI);
        }

        /// <summary>
        /// Writes the formatted value at once with no tween. A color tween that is still pending
        /// will overwrite this text when it completes unless KillTweens runs first.
        /// </summary>
        internal void SetColorToWin(long amount)
        {
            if (this.m_GambleColorToWinText != null)
            {
                this.m_GambleColorToWinText.text = MoneyUtil.FormatMoney(amount);
            }
            if (this.m_GambleColorToWinTextV != null)
            {
                this.m_GambleColorToWinTextV.text = MoneyUtil.FormatMoney(amount);
            }
        }

        /// <summary>
        /// Same steps as ivp: counts the staked-amount labels from their shown figure up or down to
        /// amount after Game17Const.NumberTweenDelay.
        /// </summary>
        internal void bhnd(long amount)
        {
            if (this.m_GambleAmountText != null)
            {
                long from = 0;
                // Commas are stripped so a shown "12,500" parses to 12500 and the count starts
                // from what the player sees. If the text doesn't parse, from keeps 0 and the count
                // starts at zero.
                long.TryParse(this.m_GambleAmountText.text.Replace(",", string.Empty), out from);
                // Declared before assignment so the completion lambda can capture it. The tween is
                // stored in it before it can finish, so the callback finds and removes the right
                // entry.
                Tweener tweener = null;
                tweener = TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.OnComplete<Tweener>(UITools.TweenNumber(this.m_GambleAmountText, from, amount, false), () =>
                {
                    if (this._tweenerLst.Contains(tweener))
                    {
                        this._tweenerLst.Remove(tweener);
                    }
                    tweener = null;
                    // Ends on the exact MoneyUtil format of the target, whatever the tween drew on
                    // its last frame.
                    this.m_GambleAmountText.text = MoneyUtil.FormatMoney(amount);
                }), Game17Const.NumberTweenDelay);
                // Tracked so KillTweens can stop it. A tween killed that way skips this
                // OnComplete, so its entry is removed only by the list being cleared.
                this._tweenerLst.Add(tweener);
            }
            if (this.m_GambleAmountTextV != null)
            {
                long fromV = 0;
                long.TryParse(this.m_GambleAmountTextV.text.Replace(",", string.Empty), out fromV);
                Tweener tweenerV = null;
                tweenerV = TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.OnComplete<Tweener>(UITools.TweenNumber(this.m_GambleAmountTextV, fromV, amount, false), () =>
                {
                    if (this._tweenerLst.Contains(tweenerV))
                    {
                        this._tweenerLst.Remove(tweenerV);
                    }
                    tweenerV = null;
                    this.m_GambleAmountTextV.text = MoneyUtil.FormatMoney(amount);
                }), Game17Const.NumberTweenDelay);
                this._tweenerLst.Add(tweenerV);
            }
        }

        /// <summary>
        /// Finds the code's position in _carValue with a linear search. For example, code 1 sits at
        /// position 13, giving row 1, column 0 and sprite 0 * 4 + 1 = 1. Code 45 sits at position
        /// 12, giving row 0, column 12 and sprite 48. A code absent from the table leaves num at 0
        /// and shows the same sprite as code 33.
        /// </summary>
        private Sprite GetCardSprite(int cardValue)
        {
            Sprite sprite;
            int num = 0;
            for (int j = 0; j < this._carValue.Length; j++)
            {
                if (this._carValue[j] == cardValue)
                {
                    num = j;
                    break;
                }
            }
            int num1 = num / 13;
            int num2 = num % 13;
            int num3 = num2 * 4 + num1;
            // When m_CardSpt holds fewer than 52 sprites, larger indexes fall back to the last
            // one. With 40 sprites, code 45 would use sprite 39 instead of 48.
            num3 = Mathf.Clamp(num3, 0, this.m_CardSpt.Length - 1);
            sprite = this.m_CardSpt[num3];
            return sprite;
        }

        /// <summary>
        /// Plays the click sound and hands the choice to UIGame17Root. No local state changes here:
        /// the cursor and idle deadline only move when TurnOverCard is called back with the result.
        /// </summary>
        private void SelectCard(CardSelect select)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            UIGame17Root.GetInstance().SendGambleSelect(select);
        }

        /// <summary>
        /// Turns on the win overlay in both layouts. HideWin is its counterpart and runs at the end
        /// of every OnEnable.
        /// </summary>
        internal void ShowWin()
        {
            if (this.m_GambleWinRoot != null)
            {
                this.m_GambleWinRoot.SetActive(true);
            }
            if (this.m_GambleWinRootV != null)
            {
                this.m_GambleWinRootV.SetActive(true);
            }
        }

        /// <summary>
        /// Same steps as SetGambleAmount: writes the formatted amount to both staked-amount labels
        /// at once.
        /// </summary>
        internal void bhnc(long amount)
        {
            if (this.m_GambleAmountText != null)
            {
                this.m_GambleAmountText.text = MoneyUtil.FormatMoney(amount);
            }
            if (this.m_GambleAmountTextV != null)
            {
                this.m_GambleAmountTextV.text = MoneyUtil.FormatMoney(amount);
            }
        }

        /// <summary>
        /// Disarms the idle deadline so a later OnEnable starts a fresh countdown.
        /// RemoveAllListeners drops the runtime listeners OnEnable added, so each enable leaves
        /// exactly one handler per button. Listeners set up in the inspector are not affected.
        /// </summary>
        private void OnDisable()
        {
            this._fLastPlayerDoTime = -1f;
            if (this.m_GambleRedButton != null)
            {
                this.m_GambleRedButton.onClick.RemoveAllListeners();
            }
            if (this.m_GambleRedButtonV != null)
            {
                this.m_GambleRedButtonV.onClick.RemoveAllListeners();
            }
            if (this.m_GambleBlackButton != null)
            {
                this.m_GambleBlackButton.onClick.RemoveAllListeners();
            }
            if (this.m_GambleBlackButtonV != null)
            {
                this.m_GambleBlackButtonV.onClick.RemoveAllListeners();
            }
            if (this.m_GambleHeiButton != null)
            {
                this.m_GambleHeiButton.onClick.RemoveAllListeners();
            }
            if (this.m_GambleHeiButtonV != null)
            {
                this.m_GambleHeiButtonV.onClick.RemoveAllListeners();
            }
            if (this.m_GambleHongButton != null)
            {
                this.m_GambleHongButton.onClick.RemoveAllListeners();
            }
            if (this.m_GambleHongButtonV != null)
            {
                this.m_GambleHongButtonV.onClick.RemoveAllListeners();
            }
            if (this.m_GambleMeiButton != null)
            {
                this.m_GambleMeiButton.onClick.RemoveAllListeners();
            }
            if (this.m_GambleMeiButtonV != null)
            {
                this.m_GambleMeiButtonV.onClick.RemoveAllListeners();
            }
            if (this.m_GambleFangButton != null)
            {
                this.m_GambleFangButton.onClick.RemoveAllListeners();
            }
            if (this.m_GambleFangButtonV != null)
            {
                this.m_GambleFangButtonV.onClick.RemoveAllListeners();
            }
            if (this.m_GambleLeaveButton != null)
            {
                this.m_GambleLeaveButton.onClick.RemoveAllListeners();
            }
            if (this.m_GambleLeaveButtonV != null)
            {
                this.m_GambleLeaveButtonV.onClick.RemoveAllListeners();
            }
        }

        /// <summary>
        /// Horizontal handler; OnHeiClickV sends the same value.
        /// </summary>
        private void OnHeiClick()
        {
            this.SelectCard(CardSelect.enCardSelect_HEITAO);
        }

        /// <summary>
        /// Same steps as bhnf: tweens both suit-payout labels from their shown figure to bet after
        /// NumberTweenDelay.
        /// </summary>
        internal void ivr(long bet)
        {
            // Unity's bool conversion is false for an unassigned or destroyed object, the same
            // test as != null in the sibling methods.
            if (this.m_GambleSuitToWinText)
            {
                long from = 0;
                long.TryParse(this.m_GambleSuitToWinText.text.Replace(",", string.Empty), out from);
                Tweener tweener = null;
                tweener = TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.OnComplete<Tweener>(UITools.TweenNumber(this.m_GambleSuitToWinText, from, bet, false), () =>
                {
                    if (this._tweenerLst.Contains(tweener))
                    {
                        this._tweenerLst.Remove(tweener);
                    }
                    tweener = null;
                    this.m_GambleSuitToWinText.text = MoneyUtil.FormatMoney(bet);
                }), Game17Const.NumberTweenDelay);
                this._tweenerLst.Add(tweener);
            }
            if (this.m_GambleSuitToWinTextV)
            {
                long fromV = 0;
                long.TryParse(this.m_GambleSuitToWinTextV.text.Replace(",", string.Empty), out fromV);
                Tweener tweenerV = null;
                tweenerV = TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.OnComplete<Tweener>(UITools.TweenNumber(this.m_GambleSuitToWinTextV, fromV, bet, false), () =>
                {
                    if (this._tweenerLst.Contains(tweenerV))
                    {
                        this._tweenerLst.Remove(tweenerV);
                    }
                    tweenerV = null;
                    this.m_GambleSuitToWinTextV.text = MoneyUtil.FormatMoney(bet);
                }), Game17Const.NumberTweenDelay);
                this._tweenerLst.Add(tweenerV);
            }
        }

        /// <summary>
        /// Restores cards that are already revealed without animating them. The cursor is reset to
        /// 4, then carNumbers[0] goes to slot 4, carNumbers[1] to slot 3, and so on, each played at
        /// its final frame. With two cards, slots 4 and 3 are filled and the cursor ends at 2, so
        /// the next TurnOverCard fills slot 2. A null array returns before the cursor is touched,
        /// and slots below the last one filled are left as they are.
        /// </summary>
        internal void SetShownCards(int[] carNumbers)
        {
            if (carNumbers == null)
            {
                return;
            }
            this._curShowIndex = 4;
            // Stops when the cards run out or the cursor leaves the range of m_CardImg, so extra
            // entries beyond the available slots are ignored.
            for (int i = 0; i < carNumbers.Length && this._curShowIndex >= 0 && this._curShowIndex < this.m_CardImg.Length; i++)
            {
                this.m_CardImg[this._curShowIndex].sprite = this.GetCardSprite(carNumbers[i]);
                if (this.m_CardImgV != null)
                {
                    this.m_CardImgV[this._curShowIndex].sprite = this.m_CardImg[this._curShowIndex].sprite;
                }
                // Clears the flag OnEnable sets on every card before starting the flip state.
                this.m_CardAni[this._curShowIndex].SetBool("BackDefalut", false);
                this.m_CardAni[this._curShowIndex].Play(this._aniName, 0, 1f);
                if (this.m_CardAniV != null)
                {
                    this.m_CardAniV[this._curShowIndex].SetBool("BackDefalut", false);
                    this.m_CardAniV[this._curShowIndex].Play(this._aniName, 0, 1f);
                }
                this._curShowIndex--;
            }
        }

        /// <summary>
        /// Same steps as bhnh: tweens both color-payout labels from their shown figure to bet after
        /// NumberTweenDelay.
        /// </summary>
        internal void ivt(long bet)
        {
            if (this.m_GambleColorToWinText)
            {
                long from = 0;
                long.TryParse(this.m_GambleColorToWinText.text.Replace(",", string.Empty), out from);
                Tweener tweener = null;
                tweener = TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.OnComplete<Tweener>(UITools.TweenNumber(this.m_GambleColorToWinText, from, bet, false), () =>
                {
                    if (this._tweenerLst.Contains(tweener))
                    {
                        this._tweenerLst.Remove(tweener);
                    }
                    tweener = null;
                    this.m_GambleColorToWinText.text = MoneyUtil.FormatMoney(bet);
                }), Game17Const.NumberTweenDelay);
                this._tweenerLst.Add(tweener);
            }
            if (this.m_GambleColorToWinTextV)
            {
                long fromV = 0;
                long.TryParse(this.m_GambleColorToWinTextV.text.Replace(",", string.Empty), out fromV);
                Tweener tweenerV = null;
                tweenerV = TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.OnComplete<Tweener>(UITools.TweenNumber(this.m_GambleColorToWinTextV, fromV, bet, false), () =>
                {
                    if (this._tweenerLst.Contains(tweenerV))
                    {
                        this._tweenerLst.Remove(tweenerV);
                    }
                    tweenerV = null;
                    this.m_GambleColorToWinTextV.text = MoneyUtil.FormatMoney(bet);
                }), Game17Const.NumberTweenDelay);
                this._tweenerLst.Add(tweenerV);
            }
        }

        /// <summary>
        /// Same steps as TweenLeaveWin: counts the leave-win labels from zero to the score, then
        /// punches them.
        /// </summary>
        internal void bhnj(double score)
        {
            long winScore = Game17Const.ToLongValue(score);
            if (this.m_GambleLeaveWinText != null)
            {
                Tweener myTweener = null;
                Tweener tweener = null;
                myTweener = TweenSettingsExtensions.OnComplete<Tweener>(Game17Const.TweenNumber(this.m_GambleLeaveWinText, 0L, winScore), () =>
                {
                    this.m_GambleLeaveWinText.text = MoneyUtil.FormatMoney(winScore);
                    tweener = TweenSettingsExtensions.OnComplete<Tweener>(Game17Const.PunchText(this.m_GambleLeaveWinText, 1.5f), () =>
                    {
                        if (this._tweenerLst.Contains(myTweener))
                        {
                            this._tweenerLst.Remove(myTweener);
                        }
                        if (this._tweenerLst.Contains(tweener))
                        {
                            this._tweenerLst.Remove(tweener);
                        }
                        this.m_GambleLeaveWinText.transform.localScale = Vector3.one;
                    });
                });
                this._tweenerLst.Add(myTweener);
                this._tweenerLst.Add(tweener);
            }
            if (this.m_GambleLeaveWinTextV != null)
            {
                Tweener myTweenerV = null;
                Tweener tweenerV = null;
                myTweenerV = TweenSettingsExtensions.OnComplete<Tweener>(Game17Const.TweenNumber(this.m_GambleLeaveWinTextV, 0L, winScore), () =>
                {
                    this.m_GambleLeaveWinTextV.text = MoneyUtil.FormatMoney(winScore);
                    tweenerV = TweenSettingsExtensions.OnComplete<Tweener>(Game17Const.PunchText(this.m_GambleLeaveWinTextV, 1.5f), () =>
                    {
                        if (this._tweenerLst.Contains(myTweenerV))
                        {
                            this._tweenerLst.Remove(myTweenerV);
                        }
                        if (this._tweenerLst.Contains(tweenerV))
                        {
                            this._tweenerLst.Remove(tweenerV);
                        }
                        this.m_GambleLeaveWinTextV.transform.localScale = Vector3.one;
                    });
                });
                this._tweenerLst.Add(myTweenerV);
                this._tweenerLst.Add(tweenerV);
            }
        }

        /// <summary>
        /// Horizontal handler; OnFangClickV sends the same value.
        /// </summary>
        private void OnFangClick()
        {
            this.SelectCard(CardSelect.enCardSelect_FANGKUAI);
        }

        /// <summary>
        /// Shows or hides the player-only section in both layouts together.
        /// </summary>
        internal void ShowPlayerOnlyRoot(bool show)
        {
            if (this.m_OnlyPlayerHaveRoot != null)
            {
                this.m_OnlyPlayerHaveRoot.SetActive(show);
            }
            if (this.m_OnlyPlayerHaveRootV != null)
            {
                this.m_OnlyPlayerHaveRootV.SetActive(show);
            }
        }

        /// <summary>
        /// Prepares a new round. It resets every card animator, moves the cursor back to slot 4,
        /// arms the idle deadline, wires each assigned button, and finally hides the win overlay.
        /// OnDisable undoes the listeners, so a disable then enable cycle never stacks handlers.
        /// </summary>
        private void OnEnable()
        {
            int k;
            int j;
            // Sets "BackDefalut" on every animator in both layouts. The card methods clear it per
            // slot when a card is revealed.
            if (this.m_CardAni != null)
            {
                Animator[] mCardAni = this.m_CardAni;
                for (k = 0; k < mCardAni.Length; k++)
                {
                    mCardAni[k].SetBool("BackDefalut", true);
                }
            }
            if (this.m_CardAniV != null)
            {
                Animator[] mCardAniV = this.m_CardAniV;
                for (j = 0; j < mCardAniV.Length; j++)
                {
                    mCardAniV[j].SetBool("BackDefalut", true);
                }
            }
            this._curShowIndex = 4;
            // The auto-collect in Update fires once Game17Const.GambleIdleTime seconds pass with
            // no card turned.
            this._fLastPlayerDoTime = Time.realtimeSinceStartup + Game17Const.GambleIdleTime;
            if (this.m_GambleRedButton != null)
            {
                this.m_GambleRedButton.onClick.AddListener(new UnityAction(this.OnRedClick));
            }
            if (this.m_GambleRedButtonV != null)
            {
                this.m_GambleRedButtonV.onClick.AddListener(new UnityAction(this.OnRedClickV));
            }
            if (this.m_GambleBlackButton != null)
            {
                this.m_GambleBlackButton.onClick.AddListener(new UnityAction(this.OnBlackClick));
            }
            if (this.m_GambleBlackButtonV != null)
            {
                this.m_GambleBlackButtonV.onClick.AddListener(new UnityAction(this.OnBlackClickV));
            }
            if (this.m_GambleHeiButton != null)
            {
                this.m_GambleHeiButton.onClick.AddListener(new UnityAction(this.OnHeiClick));
            }
            if (this.m_GambleHeiButtonV != null)
            {
                this.m_GambleHeiButtonV.onClick.AddListener(new UnityAction(this.OnHeiClickV));
            }
            if (this.m_GambleHongButton != null)
            {
                this.m_GambleHongButton.onClick.AddListener(new UnityAction(this.OnHongClick));
            }
            if (this.m_GambleHongButtonV != null)
            {
                this.m_GambleHongButtonV.onClick.AddListener(new UnityAction(this.OnHongClickV));
            }
            if (this.m_GambleMeiButton != null)
            {
                this.m_GambleMeiButton.onClick.AddListener(new UnityAction(this.OnMeiClick));
            }
            if (this.m_GambleMeiButtonV != null)
            {
                this.m_GambleMeiButtonV.onClick.AddListener(new UnityAction(this.OnMeiClickV));
            }
            if (this.m_GambleFangButton != null)
            {
                this.m_GambleFangButton.onClick.AddListener(new UnityAction(this.OnFangClick));
            }
            if (this.m_GambleFangButtonV != null)
            {
                this.m_GambleFangButtonV.onClick.AddListener(new UnityAction(this.OnFangClickV));
            }
            if (this.m_GambleLeaveButton != null)
            {
                this.m_GambleLeaveButton.onClick.AddListener(new UnityAction(this.OnLeaveClick));
            }
            if (this.m_GambleLeaveButtonV != null)
            {
                // Both leave buttons share OnLeaveClick, since leaving needs no layout-specific
                // step.
                this.m_GambleLeaveButtonV.onClick.AddListener(new UnityAction(this.OnLeaveClick));
            }
            // Runs last so the panel always opens without the win overlay, even if it was shown
            // before the last disable.
            this.HideWin();
        }

        /// <summary>
        /// Vertical handler; OnBlackClick sends the same value.
        /// </summary>
        private void OnBlackClickV()
        {
            this.SelectCard(CardSelect.enCardSelect_BLACK);
        }

        /// <summary>
        /// Counts both staked-amount labels from their shown figure to amount, after
        /// Game17Const.NumberTweenDelay. Each layout gets its own tween and list entry, so they
        /// finish and clean up independently.
        /// </summary>
        internal void ivp(long amount)
        {
            if (this.m_GambleAmountText != null)
            {
                long from = 0;
                long.TryParse(this.m_GambleAmountText.text.Replace(",", string.Empty), out from);
                Tweener tweener = null;
                tweener = TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.OnComplete<Tweener>(UITools.TweenNumber(this.m_GambleAmountText, from, amount, false), () =>
                {
                    if (this._tweenerLst.Contains(tweener))
                    {
                        this._tweenerLst.Remove(tweener);
                    }
                    tweener = null;
                    this.m_GambleAmountText.text = MoneyUtil.FormatMoney(amount);
                }), Game17Const.NumberTweenDelay);
                this._tweenerLst.Add(tweener);
            }
            if (this.m_GambleAmountTextV != null)
            {
                long fromV = 0;
                long.TryParse(this.m_GambleAmountTextV.text.Replace(",", string.Empty), out fromV);
                Tweener tweenerV = null;
                tweenerV = TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.OnComplete<Tweener>(UITools.TweenNumber(this.m_GambleAmountTextV, fromV, amount, false), () =>
                {
                    if (this._tweenerLst.Contains(tweenerV))
                    {
                        this._tweenerLst.Remove(tweenerV);
                    }
                    tweenerV = null;
                    this.m_GambleAmountTextV.text = MoneyUtil.FormatMoney(amount);
                }), Game17Const.NumberTweenDelay);
                this._tweenerLst.Add(tweenerV);
            }
        }

        /// <summary>
        /// Horizontal handler; OnHongClickV sends the same value.
        /// </summary>
        private void OnHongClick()
        {
            this.SelectCard(CardSelect.enCardSelect_HONGXIN);
        }

        /// <summary>
        /// Same steps as SetHistory: reverses a copy of the history and shows as many entries as
        /// each layout has slots.
        /// </summary>
        internal void bhmw(int[] history)
        {
            int i;
            int j;
            if (this.m_HistoryImg == null)
            {
                return;
            }
            if (history == null)
            {
                for (int k = 0; k < this.m_HistoryImg.Length; k++)
                {
                    this.m_HistoryImg[k].gameObject.SetActive(false);
                }
                if (this.m_HistoryImgV != null)
                {
                    for (int l = 0; l < this.m_HistoryImgV.Length; l++)
                    {
                        this.m_HistoryImgV[l].gameObject.SetActive(false);
                    }
                }
                return;
            }
            int[] numArray = history.Clone() as int[];
            for (int m = 0; m < numArray.Length; m++)
            {
                int length = numArray.Length - 1 - m;
                if (length <= m)
                {
                    break;
                }
                int num = numArray[m];
                numArray[m] = numArray[length];
                numArray[length] = num;
            }
            int num1 = Mathf.Min(numArray.Length, this.m_HistoryImg.Length);
            for (i = 0; i < num1; i++)
            {
                this.m_HistoryImg[i].sprite = this.m_HistorySpt[numArray[i]];
                this.m_HistoryImg[i].gameObject.SetActive(true);
            }
            for (int n = num1; n < this.m_HistoryImg.Length; n++)
            {
                this.m_HistoryImg[n].gameObject.SetActive(false);
            }
            if (this.m_HistoryImgV != null)
            {
                num1 = Mathf.Min(numArray.Length, this.m_HistoryImgV.Length);
                for (j = 0; j < num1; j++)
                {
                    this.m_HistoryImgV[j].sprite = this.m_HistorySpt[numArray[j]];
                    this.m_HistoryImgV[j].gameObject.SetActive(true);
                }
                for (int o = num1; o < this.m_HistoryImgV.Length; o++)
                {
                    this.m_HistoryImgV[o].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Horizontal handler; OnRedClickV sends the same value.
        /// </summary>
        private void OnRedClick()
        {
            this.SelectCard(CardSelect.enCardSelect_RED);
        }

        /// <summary>
        /// Vertical handler; OnMeiClick sends the same value.
        /// </summary>
        private void OnMeiClickV()
        {
            this.SelectCard(CardSelect.enCardSelect_MEIHUA);
        }

        /// <summary>
        /// Horizontal handler; OnMeiClickV sends the same value.
        /// </summary>
        private void OnMeiClick()
        {
            this.SelectCard(CardSelect.enCardSelect_MEIHUA);
        }

        /// <summary>
        /// Stops every tracked tween without completing it, so their OnComplete callbacks don't run
        /// and labels keep whatever figure they had reached. Call a Set method afterwards if an
        /// exact value must show. Null entries are skipped. The list is cleared here because the
        /// callbacks that would remove entries never fire.
        /// </summary>
        internal void KillTweens()
        {
            int i;
            for (i = 0; i < this._tweenerLst.Count; i++)
            {
                if (this._tweenerLst[i] != null)
                {
                    TweenExtensions.Kill(this._tweenerLst[i], false);
                }
            }
            this._tweenerLst.Clear();
        }

        /// <summary>
        /// Same steps as KillTweens.
        /// </summary>
        internal void bhms()
        {
            int i;
            for (i = 0; i < this._tweenerLst.Count; i++)
            {
                if (this._tweenerLst[i] != null)
                {
                    TweenExtensions.Kill(this._tweenerLst[i], false);
                }
            }
            this._tweenerLst.Clear();
        }

        /// <summary>
        /// Same steps as TurnOverCard: reveals num in the cursor's slot with a full flip, then
        /// moves the cursor down.
        /// </summary>
        internal void bhmx(CardSelect beid, int num)
        {
            if (this._curShowIndex < 0 || this._curShowIndex >= this.m_CardImg.Length)
            {
                return;
            }
            this.m_CardImg[this._curShowIndex].sprite = this.GetCardSprite(num);
            if (this.m_CardImgV != null)
            {
                this.m_CardImgV[this._curShowIndex].sprite = this.m_CardImg[this._curShowIndex].sprite;
            }
            this.m_CardAni[this._curShowIndex].SetBool("BackDefalut", false);
            this.m_CardAni[this._curShowIndex].Play(this._aniName, 0, 0f);
            if (this.m_CardAniV != null)
            {
                this.m_CardAniV[this._curShowIndex].SetBool("BackDefalut", false);
                this.m_CardAniV[this._curShowIndex].Play(this._aniName, 0, 0f);
            }
            int num1 = this._curShowIndex - 1;
            this._curShowIndex = num1;
            this._fLastPlayerDoTime = Time.realtimeSinceStartup + Game17Const.GambleIdleTime;
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_GAMBLE_TURN));
        }

        /// <summary>
        /// Vertical handler; OnHeiClick sends the same value.
        /// </summary>
        private void OnHeiClickV()
        {
            this.SelectCard(CardSelect.enCardSelect_HEITAO);
        }

        /// <summary>
        /// Writes the suit payout to both layouts at once. A suit tween still pending will
        /// overwrite this text when it completes.
        /// </summary>
        internal void SetSuitToWin(long amount)
        {
            if (this.m_GambleSuitToWinText != null)
            {
                this.m_GambleSuitToWinText.text = MoneyUtil.FormatMoney(amount);
            }
            if (this.m_GambleSuitToWinTextV != null)
            {
                this.m_GambleSuitToWinTextV.text = MoneyUtil.FormatMoney(amount);
            }
        }

        /// <summary>
        /// Same steps as HideWin.
        /// </summary>
        internal void bhna()
        {
            if (this.m_GambleWinRoot != null)
            {
                this.m_GambleWinRoot.SetActive(false);
            }
            if (this.m_GambleWinRootV != null)
            {
                this.m_GambleWinRootV.SetActive(false);
            }
        }

        /// <summary>
        /// Counts both suit-payout labels from their shown figure to bet after NumberTweenDelay,
        /// tracking each tween in _tweenerLst until it completes.
        /// </summary>
        internal void bhnf(long bet)
        {
            if (this.m_GambleSuitToWinText)
            {
                long from = 0;
                long.TryParse(this.m_GambleSuitToWinText.text.Replace(",", string.Empty), out from);
                Tweener tweener = null;
                tweener = TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.OnComplete<Tweener>(UITools.TweenNumber(this.m_GambleSuitToWinText, from, bet, false), () =>
                {
                    if (this._tweenerLst.Contains(tweener))
                    {
                        this._tweenerLst.Remove(tweener);
                    }
                    tweener = null;
                    this.m_GambleSuitToWinText.text = MoneyUtil.FormatMoney(bet);
                }), Game17Const.NumberTweenDelay);
                this._tweenerLst.Add(tweener);
            }
            if (this.m_GambleSuitToWinTextV)
            {
                long fromV = 0;
                long.TryParse(this.m_GambleSuitToWinTextV.text.Replace(",", string.Empty), out fromV);
                Tweener tweenerV = null;
                tweenerV = TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.OnComplete<Tweener>(UITools.TweenNumber(this.m_GambleSuitToWinTextV, fromV, bet, false), () =>
                {
                    if (this._tweenerLst.Contains(tweenerV))
                    {
                        this._tweenerLst.Remove(tweenerV);
                    }
                    tweenerV = null;
                    this.m_GambleSuitToWinTextV.text = MoneyUtil.FormatMoney(bet);
                }), Game17Const.NumberTweenDelay);
                this._tweenerLst.Add(tweenerV);
            }
        }

        /// <summary>
        /// Plays the click sound, then collects the win when UIGame17Root reports it is this
        /// player's turn, and otherwise asks to leave.
        /// </summary>
        private void OnLeaveClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
            if (UIGame17Root.GetInstance().IsMyPlayNow())
            {
                UIGame17Root.GetInstance().CollectGambleWin();
            }
            else
            {
                UIGame17Root.GetInstance().AskToLeave();
            }
        }

        /// <summary>
        /// Same steps as SetShownCards: restores revealed cards into slots 4 downward at their
        /// final animation frame.
        /// </summary>
        internal void bhmy(int[] carNumbers)
        {
            if (carNumbers == null)
            {
                return;
            }
            this._curShowIndex = 4;
            for (int i = 0; i < carNumbers.Length && this._curShowIndex >= 0 && this._curShowIndex < this.m_CardImg.Length; i++)
            {
                this.m_CardImg[this._curShowIndex].sprite = this.GetCardSprite(carNumbers[i]);
                if (this.m_CardImgV != null)
                {
                    this.m_CardImgV[this._curShowIndex].sprite = this.m_CardImg[this._curShowIndex].sprite;
                }
                this.m_CardAni[this._curShowIndex].SetBool("BackDefalut", false);
                this.m_CardAni[this._curShowIndex].Play(this._aniName, 0, 1f);
                if (this.m_CardAniV != null)
                {
                    this.m_CardAniV[this._curShowIndex].SetBool("BackDefalut", false);
                    this.m_CardAniV[this._curShowIndex].Play(this._aniName, 0, 1f);
                }
                this._curShowIndex--;
            }
        }

        /// <summary>
        /// Vertical handler; OnRedClick sends the same value.
        /// </summary>
        private void OnRedClickV()
        {
            this.SelectCard(CardSelect.enCardSelect_RED);
        }

        /// <summary>
        /// Horizontal handler; OnBlackClickV sends the same value.
        /// </summary>
        private void OnBlackClick()
        {
            this.SelectCard(CardSelect.enCardSelect_BLACK);
        }

        /// <summary>
        /// Same steps as ShowPlayerOnlyRoot.
        /// </summary>
        internal void bhnb(bool bHavePlayer)
        {
            if (this.m_OnlyPlayerHaveRoot != null)
            {
                this.m_OnlyPlayerHaveRoot.SetActive(bHavePlayer);
            }
            if (this.m_OnlyPlayerHaveRootV != null)
            {
                this.m_OnlyPlayerHaveRootV.SetActive(bHavePlayer);
            }
        }

        /// <summary>
        /// Counts both color-payout labels from their shown figure to bet after NumberTweenDelay,
        /// tracking each tween until it completes.
        /// </summary>
        internal void bhnh(long bet)
        {
            if (this.m_GambleColorToWinText)
            {
                long from = 0;
                long.TryParse(this.m_GambleColorToWinText.text.Replace(",", string.Empty), out from);
                Tweener tweener = null;
                tweener = TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.OnComplete<Tweener>(UITools.TweenNumber(this.m_GambleColorToWinText, from, bet, false), () =>
                {
                    if (this._tweenerLst.Contains(tweener))
                    {
                        this._tweenerLst.Remove(tweener);
                    }
                    tweener = null;
                    this.m_GambleColorToWinText.text = MoneyUtil.FormatMoney(bet);
                }), Game17Const.NumberTweenDelay);
                this._tweenerLst.Add(tweener);
            }
            if (this.m_GambleColorToWinTextV)
            {
                long fromV = 0;
                long.TryParse(this.m_GambleColorToWinTextV.text.Replace(",", string.Empty), out fromV);
                Tweener tweenerV = null;
                tweenerV = TweenSettingsExtensions.SetDelay<Tweener>(TweenSettingsExtensions.OnComplete<Tweener>(UITools.TweenNumber(this.m_GambleColorToWinTextV, fromV, bet, false), () =>
                {
                    if (this._tweenerLst.Contains(tweenerV))
                    {
                        this._tweenerLst.Remove(tweenerV);
                    }
                    tweenerV = null;
                    this.m_GambleColorToWinTextV.text = MoneyUtil.FormatMoney(bet);
                }), Game17Const.NumberTweenDelay);
                this._tweenerLst.Add(tweenerV);
            }
        }

        /// <summary>
        /// Vertical handler; OnHongClick sends the same value.
        /// </summary>
        private void OnHongClickV()
        {
            this.SelectCard(CardSelect.enCardSelect_HONGXIN);
        }

        /// <summary>
        /// Same steps as SetLeaveWin.
        /// </summary>
        internal void bhni(long amount)
        {
            if (this.m_GambleLeaveWinText != null)
            {
                this.m_GambleLeaveWinText.text = MoneyUtil.FormatMoney(amount);
            }
            if (this.m_GambleLeaveWinTextV != null)
            {
                this.m_GambleLeaveWinTextV.text = MoneyUtil.FormatMoney(amount);
            }
        }

        /// <summary>
        /// Same steps as SetColorToWin.
        /// </summary>
        internal void bhng(long amount)
        {
            if (this.m_GambleColorToWinText != null)
            {
                this.m_GambleColorToWinText.text = MoneyUtil.FormatMoney(amount);
            }
            if (this.m_GambleColorToWinTextV != null)
            {
                this.m_GambleColorToWinTextV.text = MoneyUtil.FormatMoney(amount);
            }
        }

        /// <summary>
        /// Same steps as ShowWin.
        /// </summary>
        internal void bhmz()
        {
            if (this.m_GambleWinRoot != null)
            {
                this.m_GambleWinRoot.SetActive(true);
            }
            if (this.m_GambleWinRootV != null)
            {
                this.m_GambleWinRootV.SetActive(true);
            }
        }

        /// <summary>
        /// Reveals one card in the cursor's slot with the flip played from its start, then moves
        /// the cursor down one slot. After OnEnable, the first call fills slot 4 and leaves the
        /// cursor at 3. After five calls the cursor is -1, and later calls return at once with no
        /// sprite change, sound or deadline reset.
        /// </summary>
        internal void TurnOverCard(CardSelect beid, int num)
        {
            if (this._curShowIndex < 0 || this._curShowIndex >= this.m_CardImg.Length)
            {
                return;
            }
            // Sets the sprite before starting the flip so the face is ready when the animation
            // shows it. The vertical slot reuses the same sprite rather than looking it up again.
            this.m_CardImg[this._curShowIndex].sprite = this.GetCardSprite(num);
            if (this.m_CardImgV != null)
            {
                this.m_CardImgV[this._curShowIndex].sprite = this.m_CardImg[this._curShowIndex].sprite;
            }
            this.m_CardAni[this._curShowIndex].SetBool("BackDefalut", false);
            this.m_CardAni[this._curShowIndex].Play(this._aniName, 0, 0f);
            if (this.m_CardAniV != null)
            {
                this.m_CardAniV[this._curShowIndex].SetBool("BackDefalut", false);
                this.m_CardAniV[this._curShowIndex].Play(this._aniName, 0, 0f);
            }
            int num1 = this._curShowIndex - 1;
            this._curShowIndex = num1;
            // Each revealed card gives the player a full GambleIdleTime again before Update
            // auto-collects.
            this._fLastPlayerDoTime = Time.realtimeSinceStartup + Game17Const.GambleIdleTime;
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_GAMBLE_TURN));
        }

        /// <summary>
        /// Shows the history newest-last-first across the badge slots. It works on a reversed copy,
        /// fills as many slots as there are entries, and hides the rest. A null history hides every
        /// badge. If m_HistoryImg is unassigned, the method returns before touching the vertical
        /// layout too.
        /// </summary>
        internal void SetHistory(int[] history)
        {
            int i;
            int j;
            if (this.m_HistoryImg == null)
            {
                return;
            }
            if (history == null)
            {
                for (int k = 0; k < this.m_HistoryImg.Length; k++)
                {
                    this.m_HistoryImg[k].gameObject.SetActive(false);
                }
                if (this.m_HistoryImgV != null)
                {
                    for (int l = 0; l < this.m_HistoryImgV.Length; l++)
                    {
                        this.m_HistoryImgV[l].gameObject.SetActive(false);
                    }
                }
                return;
            }
            // Clones the input so the reversal below leaves the caller's array untouched.
            int[] numArray = history.Clone() as int[];
            // Swaps from both ends toward the middle. For [5, 7, 9], positions 0 and 2 swap to
            // give [9, 7, 5]; at m = 1 the mirror index is also 1, so the loop stops.
            for (int m = 0; m < numArray.Length; m++)
            {
                int length = numArray.Length - 1 - m;
                if (length <= m)
                {
                    break;
                }
                int num = numArray[m];
                numArray[m] = numArray[length];
                numArray[length] = num;
            }
            // Fills only the slots there is data for. With 7 entries and 6 slots, the badges show
            // the original last six, newest first, and the oldest is dropped. With 3 entries and 6
            // slots, slots 3 to 5 are hidden.
            int num1 = Mathf.Min(numArray.Length, this.m_HistoryImg.Length);
            for (i = 0; i < num1; i++)
            {
                this.m_HistoryImg[i].sprite = this.m_HistorySpt[numArray[i]];
                this.m_HistoryImg[i].gameObject.SetActive(true);
            }
            for (int n = num1; n < this.m_HistoryImg.Length; n++)
            {
                this.m_HistoryImg[n].gameObject.SetActive(false);
            }
            // Computed separately because the vertical layout may have a different number of badge
            // slots.
            if (this.m_HistoryImgV != null)
            {
                num1 = Mathf.Min(numArray.Length, this.m_HistoryImgV.Length);
                for (j = 0; j < num1; j++)
                {
                    this.m_HistoryImgV[j].sprite = this.m_HistorySpt[numArray[j]];
                    this.m_HistoryImgV[j].gameObject.SetActive(true);
                }
                for (int o = num1; o < this.m_HistoryImgV.Length; o++)
                {
                    this.m_HistoryImgV[o].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Writes the leave-win amount to both layouts at once, with no count-up or punch.
        /// </summary>
        internal void SetLeaveWin(long amount)
        {
            if (this.m_GambleLeaveWinText != null)
            {
                this.m_GambleLeaveWinText.text = MoneyUtil.FormatMoney(amount);
            }
            if (this.m_GambleLeaveWinTextV != null)
            {
                this.m_GambleLeaveWinTextV.text = MoneyUtil.FormatMoney(amount);
            }
        }

        /// <summary>
        /// Converts the score with Game17Const.ToLongValue, then counts each leave-win label up
        /// from zero, not from the shown text, with no start delay. When the count ends, it writes
        /// the exact value and runs a 1.5 punch on the label.
        /// </summary>
        internal void TweenLeaveWin(double score)
        {
            long winScore = Game17Const.ToLongValue(score);
            if (this.m_GambleLeaveWinText != null)
            {
                Tweener myTweener = null;
                Tweener tweener = null;
                myTweener = TweenSettingsExtensions.OnComplete<Tweener>(Game17Const.TweenNumber(this.m_GambleLeaveWinText, 0L, winScore), () =>
                {
                    this.m_GambleLeaveWinText.text = MoneyUtil.FormatMoney(winScore);
                    // The punch tween is created only once the count finishes. Its completion
                    // drops both tweens from the list and restores the label's scale to one, so
                    // the next punch starts from normal size.
                    tweener = TweenSettingsExtensions.OnComplete<Tweener>(Game17Const.PunchText(this.m_GambleLeaveWinText, 1.5f), () =>
                    {
                        if (this._tweenerLst.Contains(myTweener))
                        {
                            this._tweenerLst.Remove(myTweener);
                        }
                        if (this._tweenerLst.Contains(tweener))
                        {
                            this._tweenerLst.Remove(tweener);
                        }
                        this.m_GambleLeaveWinText.transform.localScale = Vector3.one;
                    });
                });
                this._tweenerLst.Add(myTweener);
                this._tweenerLst.Add(tweener);
            }
            if (this.m_GambleLeaveWinTextV != null)
            {
                Tweener myTweenerV = null;
                Tweener tweenerV = null;
                myTweenerV = TweenSettingsExtensions.OnComplete<Tweener>(Game17Const.TweenNumber(this.m_GambleLeaveWinTextV, 0L, winScore), () =>
                {
                    this.m_GambleLeaveWinTextV.text = MoneyUtil.FormatMoney(winScore);
                    tweenerV = TweenSettingsExtensions.OnComplete<Tweener>(Game17Const.PunchText(this.m_GambleLeaveWinTextV, 1.5f), () =>
                    {
                        if (this._tweenerLst.Contains(myTweenerV))
                        {
                            this._tweenerLst.Remove(myTweenerV);
                        }
                        if (this._tweenerLst.Contains(tweenerV))
                        {
                            this._tweenerLst.Remove(tweenerV);
                        }
                        this.m_GambleLeaveWinTextV.transform.localScale = Vector3.one;
                    });
                });
                this._tweenerLst.Add(myTweenerV);
                this._tweenerLst.Add(tweenerV);
            }
        }

        /// <summary>
        /// When the idle deadline passes, collects the win directly, without the IsMyPlayNow check
        /// that OnLeaveClick makes. It then re-arms for 20 seconds, so the collect is requested
        /// again every 20 seconds while the panel stays enabled and no card turns.
        /// </summary>
        private void Update()
        {
            // An exact compare with -1 works because the disarmed state is only ever assigned the
            // literal -1f.
            if (this._fLastPlayerDoTime != -1f && this._fLastPlayerDoTime < Time.realtimeSinceStartup)
            {
                UIGame17Root.GetInstance().CollectGambleWin();
                this._fLastPlayerDoTime = Time.realtimeSinceStartup + 20f;
            }
        }

        /// <summary>
        /// Hides the win overlay in both layouts. OnEnable calls it so each round opens without the
        /// overlay.
        /// </summary>
        internal void HideWin()
        {
            if (this.m_GambleWinRoot != null)
            {
                this.m_GambleWinRoot.SetActive(false);
            }
            if (this.m_GambleWinRootV != null)
            {
                this.m_GambleWinRootV.SetActive(false);
            }
        }

        /// <summary>
        /// Same steps as SetSuitToWin.
        /// </summary>
        internal void bhne(long amount)
        {
            if (this.m_GambleSuitToWinText != null)
            {
                this.m_GambleSuitToWinText.text = MoneyUtil.FormatMoney(amount);
            }
            if (this.m_GambleSuitToWinTextV != null)
            {
                this.m_GambleSuitToWinTextV.text = MoneyUtil.FormatMoney(amount);
            }
        }

        /// <summary>
        /// Writes the staked amount to both layouts at once. A staked-amount tween from ivp or bhnd
        /// that is still pending will overwrite it on completion unless KillTweens runs first.
        /// </summary>
        internal void SetGambleAmount(long amount)
        {
            if (this.m_GambleAmountText != null)
            {
                this.m_GambleAmountText.text = MoneyUtil.FormatMoney(amount);
            }
            if (this.m_GambleAmountTextV != null)
            {
                this.m_GambleAmountTextV.text = MoneyUtil.FormatMoney(amount);
            }
        }
    }
}
