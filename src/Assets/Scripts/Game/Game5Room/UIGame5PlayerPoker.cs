/*
 * Drives one seat on the Game5 domino table: name, head icon, coins, round bet, fold marker,
 * cards, card type, result and tip texts. Cards live in mCards and are drawn by ShowCards, where
 * -1 is a back and the last card can stay covered until the player drags mDragCard aside and
 * clicks it. Its static helpers build sprites, all-back hands and card type names, and
 * PointGame.UIPointPlayerPoker uses them too. mChair picks this seat's row out of pot results, and
 * mMeldCountDownTime holds the meld countdown from HijackCardsData until EndMeld clears it.
 */
using ClientProto;
using DG.Tweening;
using DominoProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    /// <summary>
    /// 一个座位的头像, 筹码, 手牌, 牌型和输赢
    /// </summary>
    public class UIGame5PlayerPoker : MonoBehaviour
    {
        [SerializeField]
        private Image mHeadImage;
        [SerializeField]
        private Text mNameText;
        [SerializeField]
        private Text mCoinText;
        [SerializeField]
        private Text mBetText;
        [SerializeField]
        private Text mCardTypeText;
        [SerializeField]
        private Text mResultText;
        [SerializeField]
        private Text mTipText;
        [SerializeField]
        private Image[] mCardImages;
        [SerializeField]
        private GameObject[] mSelectTips;
        [SerializeField]
        private GameObject mFoldObj;
        // 盖着的最后一张牌, 拖开偷看
        [SerializeField]
        private UIGame5DragCard mDragCard;
        [SerializeField]
        private Transform mChipPoint;
        [SerializeField]
        private UIGame5SendCardAnimation mSendCardAnimation;

        private int mChair = -1;
        private int[] mCards = new int[0];
        /// <summary>
        /// Milliseconds: HijackCardsData stores time times 1000, so 2.5 s becomes 2500.
        /// </summary>
        private long mMeldCountDownTime;

        private void Start()
        {
            // The click on the drag card is wired once here and reveals the covered last card
            // through OnPeekClick.
            mDragCard.AddClick(OnPeekClick);
        }

        /// <summary>
        /// 牌面图: 数 ab 是 a|b 的骨牌 (a ≤ b), -1 为背面
        /// </summary>
        internal static Sprite GetCardSprite(int card)
        {
            // Tens digit then ones digit: 35 gives "Game5/domino_3_5", and any negative gives the
            // back. If no sprite sits at that path, Resources.Load returns null.
            return Resources.Load<Sprite>(card >= 0 ? "Game5/domino_" + card / 10 + "_" + card % 10 : "Game5/domino_back");
        }

        internal static int[] HiddenCards(int count)
        {
            // Returns count backs; a count of 0 gives an empty array.
            int[] cards = new int[count];
            for (int i = 0; i < count; i++)
            {
                cards[i] = -1;
            }
            return cards;
        }

        internal static string GetCardTypeText(int cardType)
        {
            // Types 1 to 4 map to named patterns, and every other value, including 0 and
            // negatives, falls to the normal type text.
            switch (cardType)
            {
                case 1:
                    return LocManager.GetInstance().GetString(LocKey.KEY_GAME5_WIN_TYPE_SIX_GOD);
                case 2:
                    return LocManager.GetInstance().GetString(LocKey.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
                case 3:
                    return LocManager.GetInstance().GetString(LocKey.KEY_GAME5_WIN_TYPE_BIG_SERIES);
                case 4:
                    return LocManager.GetInstance().GetString(LocKey.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
                default:
                    return LocManager.GetInstance().GetString(LocKey.KEY_GAME5_CARDTYPE_NORMAL);
            }
        }

        private void ShowCards(bool showLast)
        {
            for (int i = 0; i < mCardImages.Length; i++)
            {
                mCardImages[i].gameObject.SetActive(i < mCards.Length);
                if (i < mCards.Length)
                {
                    // With showLast false only the final card is drawn as a back and the rest keep
                    // their faces; {12, 34, 56} shows 1|2, 3|4 and a back.
                    bool hidden = !showLast && i == mCards.Length - 1;
                    mCardImages[i].sprite = GetCardSprite(hidden ? -1 : mCards[i]);
                }
            }
        }

        private void OnPeekClick()
        {
            // Draws the stored last face, then resets and hides the drag card so it cannot be
            // peeked again.
            ShowCards(true);
            mDragCard.BackHide();
            mDragCard.gameObject.SetActive(false);
        }

        public void SetRoomMember(RoomMember member)
        {
            mChair = member.chair;
            mNameText.text = member.name;
            mCoinText.text = MoneyUtil.FormatMoney(member.jetton);
            int icon;
            int.TryParse(member.icon, out icon);
            mHeadImage.sprite = HeadIconUtil.GetHeadIcon(icon);
            // A new member starts with no cards, no texts and no fold marker.
            ClearCards();
        }

        public void SetPlayerInfo(hisMemberInfo userInfo, bool isSelf, bool isShowLeftCard)
        {
            mChair = userInfo.iChairId;
            mNameText.text = userInfo.name;
            mResultText.text = MoneyUtil.FormatMoney(userInfo.winJetton);
            // A null hand becomes empty.
            mCards = userInfo.handCards ?? new int[0];
            // isShowLeftCard false keeps the last card drawn as a back.
            ShowCards(isShowLeftCard);
        }

        public void SetEmpty()
        {
            mChair = -1;
            mNameText.text = string.Empty;
            mCoinText.text = string.Empty;
            ClearCards();
        }

        public void SetPlayerCoin(long coin, bool isPlaying, bool isAnim)
        {
            mCoinText.text = MoneyUtil.FormatMoney(coin);
        }

        public void SetStartChip(long startChip, bool isAnim)
        {
            mCoinText.text = MoneyUtil.FormatMoney(startChip);
        }

        public void DORoundStartTurn(long startChip, long changeChip, long endChip)
        {
            mCoinText.text = MoneyUtil.FormatMoney(endChip);
        }

        public void SetData(TPBetState betType, long turnAllChip, bool isFireHoseType)
        {
            mBetText.text = MoneyUtil.FormatMoney(turnAllChip);
        }

        public void SetData(int turnState, int addChip)
        {
            mBetText.text = MoneyUtil.FormatMoney(addChip);
        }

        public void UpdateJettonNum(UIGame5PlayerChip.JettonState state, bool isEnd)
        {
            if (isEnd)
            {
                mBetText.text = string.Empty;
            }
        }

        public void BetTurnRecovery()
        {
            mBetText.text = string.Empty;
        }

        /// <summary>
        /// 手牌: -1 为背面; 自己的最后一张先盖着, 拖开后点一下亮出
        /// </summary>
        public void SetPokerData(int[] cardDatas, bool isReplace)
        {
            mCards = cardDatas;
            // Covered only when there is a last card and it is a real face: {12, 34} is covered,
            // while {12, -1} and an empty hand are not, because a trailing -1 is already a back.
            bool covered = mCards.Length > 0 && mCards[mCards.Length - 1] >= 0;
            // A covered hand draws its last card as a back while the drag card lets the player
            // peek at it.
            ShowCards(!covered);
            mDragCard.gameObject.SetActive(covered);
            if (covered)
            {
                // Each new covered hand restarts the drag card, so a peek from the last hand does
                // not carry over.
                mDragCard.Restart();
            }
        }

        public void HijackCardsData(int[] cards, bool autoRecomond, float time, bool isIncludeCountDown)
        {
            mCards = cards;
            // The cast to long drops any fraction of a millisecond.
            mMeldCountDownTime = (long)(time * 1000);
            ShowCards(true);
        }

        public void SetPokerAnimationState(int row)
        {
            for (int i = 0; i < mCardImages.Length; i++)
            {
                // Shows only the first row cards without changing sprites, capped by the card
                // count: row 2 with 3 cards shows images 0 and 1.
                mCardImages[i].gameObject.SetActive(i < row && i < mCards.Length);
            }
        }

        public void SetPokerCount(int roomCount, bool isPlaying)
        {
            // Only a seat not in play drops its cards.
            if (!isPlaying)
            {
                ClearCards();
            }
        }

        public void ShowAllCards()
        {
            ShowCards(true);
            // Hiding the drag card as well leaves no covered card on the seat.
            mDragCard.gameObject.SetActive(false);
        }

        public void PlayerSelfMeld()
        {
            ShowAllCards();
        }

        public void ClearCards()
        {
            mCards = new int[0];
            // With mCards empty, ShowCards hides every card image.
            ShowCards(true);
            mDragCard.gameObject.SetActive(false);
            mCardTypeText.text = string.Empty;
            mResultText.text = string.Empty;
            mBetText.text = string.Empty;
            // Clearing also hides the fold marker, so a new hand never starts folded.
            SetFoldState(false);
        }

        public void RecoverReplaceCard()
        {
            mDragCard.gameObject.SetActive(false);
        }

        /// <summary>
        /// 彩池比牌: 本座位在这个彩池的输赢
        /// </summary>
        public void DOMeld(PotCmpRes pot)
        {
            foreach (CmpPlayer cmp in pot.CmpPlayerList)
            {
                // Every entry with this chair writes the text, so the last match wins, and no
                // match leaves the old result.
                if (cmp.CharId == mChair)
                {
                    // Only a positive win gets a plus sign; zero or a loss shows without it.
                    mResultText.text = (cmp.winJetton > 0 ? "+" : string.Empty) + MoneyUtil.FormatMoney(cmp.winJetton);
                }
            }
        }

        public void DOMeldState(bool isPlay)
        {
            // Starting a meld clears the result, and false leaves it as it is.
            if (isPlay)
            {
                mResultText.text = string.Empty;
            }
        }

        public long GetMeldCountDownTime()
        {
            return mMeldCountDownTime;
        }

        public void EndMeld()
        {
            mMeldCountDownTime = 0;
        }

        /// <summary>
        /// 比牌结果: 亮出全部牌和牌型
        /// </summary>
        public void SetCmpResult(CmpPlayer cmpPlayer, int[] cards)
        {
            mCards = cards;
            ShowAllCards();
            mCardTypeText.text = GetCardTypeText(cmpPlayer.cardType);
        }

        public void DOFold()
        {
            SetFoldState(true);
            // Keeps the card count but turns every card to a back, so 3 cards become 3 backs.
            mCards = HiddenCards(mCards.Length);
            ShowCards(true);
        }

        public void SetFoldState(bool isFold)
        {
            mFoldObj.SetActive(isFold);
        }

        public void HiderPokerSelectedCancel()
        {
            foreach (GameObject tip in mSelectTips)
            {
                tip.SetActive(false);
            }
        }

        public void ShowSelectTip(bool isSelf, int index)
        {
            // All tips are cleared first, so a foreign seat or an index out of range ends with
            // none showing.
            HiderPokerSelectedCancel();
            if (isSelf && index >= 0 && index < mSelectTips.Length)
            {
                mSelectTips[index].SetActive(true);
            }
        }

        public void FireHoseTip(string str, float showTime)
        {
            mTipText.text = str;
            mTipText.gameObject.SetActive(true);
        }

        public void FireHoseReal(float bottomDistance, int state, bool isShow, bool isGame)
        {
            // Only visibility changes; the text set by FireHoseTip stays.
            mTipText.gameObject.SetActive(isShow);
        }

        public void StopHoseListener()
        {
            mTipText.gameObject.SetActive(false);
        }

        public UIGame5SendCardAnimation GetSendCardAnimation()
        {
            return mSendCardAnimation;
        }

        public Transform GetChipPoint()
        {
            return mChipPoint;
        }

        public Tween DOChipFly(bool isShow, Transform target, bool isWin)
        {
            if (isShow && target != null)
            {
                // Moves the chip point to the target in 0.5 s; returns null when not shown or with
                // no target.
                return mChipPoint.DOMove(target.position, 0.5f);
            }
            return null;
        }
    }
}
