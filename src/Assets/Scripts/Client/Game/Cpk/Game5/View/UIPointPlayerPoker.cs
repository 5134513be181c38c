/*
 * Drives one seat on the point table: name, head icon, chip count, current-round bet, fold marker,
 * cards, card type and result texts. All card display goes through ShowCards, which shows one
 * image per entry of mCards. It borrows sprites, all-back hands and card type names from
 * Game5.UIGame5PlayerPoker, so both tables use the same card numbers with -1 as a back. mChair
 * picks this seat's row out of pot results, and mScore keeps the last score shown.
 */
using ClientProto;
using DG.Tweening;
using DominoProto;
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    /// <summary>
    /// 一个座位的头像, 桌上筹码, 本轮下注, 手牌, 牌型和彩池输赢
    /// </summary>
    public class UIPointPlayerPoker : MonoBehaviour
    {
        [SerializeField]
        private Image mHeadImage;
        [SerializeField]
        private Text mNameText;
        [SerializeField]
        private Text mScoreText;
        [SerializeField]
        private Text mBetText;
        [SerializeField]
        private Text mCardTypeText;
        [SerializeField]
        private Text mResultText;
        [SerializeField]
        private Image[] mCardImages;
        [SerializeField]
        private GameObject mFoldObj;
        [SerializeField]
        private Transform mCardShowPos;
        [SerializeField]
        private UIPointSendCardAnimation mSendAnimation;

        /// <summary>
        /// -1 means no seat is bound; SetPlayerData and SetData set it, and ResetPlayerUI clears
        /// it.
        /// </summary>
        private int mChair = -1;
        private long mScore;
        /// <summary>
        /// Starts empty, so ShowCards hides every image until cards arrive.
        /// </summary>
        private int[] mCards = new int[0];

        private void ShowCards()
        {
            for (int i = 0; i < mCardImages.Length; i++)
            {
                // Images past the card count are hidden, and cards past the image count are not
                // drawn; with 3 images and 2 cards, images 0 and 1 show and image 2 is hidden.
                mCardImages[i].gameObject.SetActive(i < mCards.Length);
                if (i < mCards.Length)
                {
                    mCardImages[i].sprite = Game5.UIGame5PlayerPoker.GetCardSprite(mCards[i]);
                }
            }
        }

        public void SetPlayerData(RoomMember member)
        {
            mChair = member.chair;
            mNameText.text = member.name;
            int icon;
            // A non-numeric icon leaves icon at 0, since TryParse sets its out value to 0 on
            // failure.
            int.TryParse(member.icon, out icon);
            mHeadImage.sprite = HeadIconUtil.GetHeadIcon(icon);
            UpdePlayerScoreNoAni(member.jetton, true);
        }

        public void SetData(hisMemberInfo setInfo, bool isFirsetPlayer, bool turnAnimation)
        {
            mChair = setInfo.iChairId;
            mNameText.text = setInfo.name;
            mResultText.text = MoneyUtil.FormatMoney(setInfo.winJetton);
            // A null hand becomes empty, which hides every card image.
            mCards = setInfo.handCards ?? new int[0];
            ShowCards();
        }

        public void ResetPlayerUI()
        {
            mChair = -1;
            mNameText.text = string.Empty;
            mScoreText.text = string.Empty;
            // Clears the seat and texts, then leaves cards, bet, type, result and fold to
            // HideView.
            HideView();
        }

        public void HideView()
        {
            mCards = new int[0];
            ShowCards();
            mBetText.text = string.Empty;
            mCardTypeText.text = string.Empty;
            mResultText.text = string.Empty;
            HidePlayerState();
        }

        public void HidePlayerState()
        {
            mFoldObj.SetActive(false);
        }

        public void UpdatePlayerScore(long score, bool isPlaying, bool bForceUpdateMyScore)
        {
            UpdePlayerScoreNoAni(score, bForceUpdateMyScore);
        }

        public void UpdePlayerScoreNoAni(long score, bool isForce)
        {
            // Stored so GetTruesScore returns the same value the text shows.
            mScore = score;
            mScoreText.text = MoneyUtil.FormatMoney(score);
        }

        public long GetTruesScore()
        {
            return mScore;
        }

        /// <summary>
        /// 本轮下注: 累计数目, 弃牌标记
        /// </summary>
        public void UpdateTurnChip(TPBetState showType, long turnAllChip, bool isInit)
        {
            mBetText.text = MoneyUtil.FormatMoney(turnAllChip);
            // The fold marker follows the bet state, and any state other than FOLD hides it.
            mFoldObj.SetActive(showType == TPBetState.enTPBetState_FOLD);
        }

        public void UpdateTurnCmpState(bool isFold)
        {
            mFoldObj.SetActive(isFold);
        }

        public void ShowBetWay(bool isShow)
        {
            mBetText.gameObject.SetActive(isShow);
        }

        public void StartBackChipToPoolActioin()
        {
            mBetText.text = string.Empty;
        }

        /// <summary>
        /// 发给自己的牌 ("34,56,-1"), -1 为背面
        /// </summary>
        public void PlaySendCardIfIsSelf(string cards, float speed)
        {
            string[] values = cards.Split(',');
            mCards = new int[values.Length];
            for (int i = 0; i < values.Length; i++)
            {
                // A value that is not a number becomes card 0 through TryParse, not a back (-1).
                int.TryParse(values[i], out mCards[i]);
            }
            ShowCards();
        }

        public void PlaySendCard(int chairID, int maxGameSeat)
        {
            // Fills every card image with a back, one per image, whatever chair or seat count is
            // passed.
            mCards = Game5.UIGame5PlayerPoker.HiddenCards(mCardImages.Length);
            ShowCards();
        }

        public void RefreshCardPos(int roomCount, bool isPlaying)
        {
            // Only a seat not in play drops its cards; a playing seat keeps them.
            if (!isPlaying)
            {
                mCards = new int[0];
                ShowCards();
            }
        }

        /// <summary>
        /// 比牌: 亮出全部牌和牌型
        /// </summary>
        public void UpdatePlayerCmp(CmpPlayer cmpPlayer, int[] cards)
        {
            // The array is used as given, not copied, and must not be null because ShowCards reads
            // its Length.
            mCards = cards;
            ShowCards();
            mCardTypeText.text = Game5.UIGame5PlayerPoker.GetCardTypeText(cmpPlayer.cardType);
        }

        /// <summary>
        /// 彩池比牌: 本座位在这个彩池的输赢
        /// </summary>
        public void UpdatePlayerPotCmpResult(PotCmpRes pot)
        {
            foreach (CmpPlayer cmp in pot.CmpPlayerList)
            {
                // Every entry with this chair writes the text, so the last match wins, and no
                // match leaves the old result.
                if (cmp.CharId == mChair)
                {
                    // Only a positive win gets a plus sign: 500 shows as "+" and the formatted
                    // 500, while 0 or a loss shows without it.
                    mResultText.text = (cmp.winJetton > 0 ? "+" : string.Empty) + MoneyUtil.FormatMoney(cmp.winJetton);
                }
            }
        }

        public void OnRefreshPokerColor(bool isSelf, int pokerId)
        {
            for (int i = 0; i < mCardImages.Length; i++)
            {
                // Only the card at pokerId on the player's own seat turns yellow, and every other
                // card goes back to white.
                mCardImages[i].color = isSelf && i == pokerId ? Color.yellow : Color.white;
            }
        }

        public void OnClickThisPlayer()
        {
            ShowCards();
        }

        public Transform GetPlayerCardShowPostion()
        {
            return mCardShowPos;
        }

        public Tween OpenCards(bool open, Transform target, bool hitToCenter)
        {
            if (open && target != null)
            {
                // Moves the card-show anchor to the target in 0.3 s; it returns null when not
                // opening or with no target, so callers must check before chaining.
                return mCardShowPos.DOMove(target.position, 0.3f);
            }
            return null;
        }

        public UIPointSendCardAnimation GetSendAnimation()
        {
            return mSendAnimation;
        }

        public void StopShuffleAnimation()
        {
            // Stopping the shuffle and ending the send effect both just hide the send animation
            // object.
            mSendAnimation.gameObject.SetActive(false);
        }

        public void OnStopShowSendCardEffect()
        {
            mSendAnimation.gameObject.SetActive(false);
        }
    }
}
