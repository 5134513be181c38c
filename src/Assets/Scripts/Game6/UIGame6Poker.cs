/*
 * Draws a row of card images on the table view and the overlays around them. Every draw goes
 * through SetHandCard, which stores the array in mCards and turns on one image per card.
 * ShowCardAni2 reads that stored array to learn how many cards are already face up, then reveals
 * the rest one per TWEEN_SHOWCARD_TIME. SelectWinCard compares mCards with the key cards to light
 * the winners and gray the others. StopCardAnimator and ShowLogo reset the overlays, and Init runs
 * them together with SetHandCard to start from a clean state. Both coroutines need to be started
 * through a MonoBehaviour's StartCoroutine.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>
    /// 机台上的七张牌: 等待时的轮播, 逐张发牌, 亮出赢的牌, 标志与赢分图
    /// </summary>
    public class UIGame6Poker : MonoBehaviour
    {
        /// <summary>
        /// One image slot per card position; the array's length caps how many cards can be shown.
        /// </summary>
        [SerializeField]
        private Image[] mCardImages;
        // 每张牌上的亮框: 赢的牌亮起
        [SerializeField]
        private GameObject[] mSelectObjs;
        [SerializeField]
        private GameObject mLastThreeObj;
        [SerializeField]
        private GameObject mLogoObj;
        [SerializeField]
        private GameObject mWinImgObj;
        /// <summary>
        /// Turned on by ShowFulWin and turned off by StopCardAnimator.
        /// </summary>
        [SerializeField]
        private GameObject mFulWinObj;

        /// <summary>
        /// The last array passed to SetHandCard, stored by reference. ShowCardAni2 treats its
        /// length as the count of cards already shown, and SelectWinCard matches against it.
        /// </summary>
        private int[] mCards;

        /// <summary>
        /// Overlays are cleared before the cards are drawn so that a new hand never inherits
        /// highlights or win images.
        /// </summary>
        public void Init(int[] cards, bool isShowLogo)
        {
            StopCardAnimator();
            SetHandCard(cards);
            ShowLogo(isShowLogo);
        }

        /// <summary>
        /// 没人玩时的轮播: 亮出前几张
        /// </summary>
        public void ShowPokerAni(int[] cards)
        {
            SetHandCard(cards);
        }

        /// <summary>
        /// 逐张翻开还没亮出的牌, 完成后回调 (delay: 发牌速度, 替身里每张按 TWEEN_SHOWCARD_TIME)
        /// </summary>
        public IEnumerator ShowCardAni2(int[] cards, float delay, Action onComplete)
        {
            ShowLogo(false);
            // Cards already shown are counted from the stored array. For example, with 3 stored
            // and 7 incoming, shown = 3: the first three appear at once and four more follow. A
            // null mCards starts from zero, and Min keeps the count within cards.
            int shown = mCards == null ? 0 : Mathf.Min(mCards.Length, cards.Length);
            // SubCards copies a prefix, so after this mCards points at a new array at each step,
            // not at the cards argument.
            SetHandCard(SubCards(cards, shown));
            for (int i = shown; i < cards.Length; i++)
            {
                // The wait comes before each reveal, so the last card appears one interval after
                // the one before it, and onComplete fires right after that.
                yield return new WaitForSeconds(UIGame6Config.TWEEN_SHOWCARD_TIME);
                // Showing i + 1 cards is what reveals card i.
                SetHandCard(SubCards(cards, i + 1));
            }
            if (onComplete != null)
            {
                onComplete();
            }
        }

        public void SetHandCard(int[] cards)
        {
            mCards = cards;
            // Images past cards.Length are hidden, and so are all of them when cards is null.
            // Cards beyond the number of images are ignored.
            for (int i = 0; i < mCardImages.Length; i++)
            {
                bool has = cards != null && i < cards.Length;
                mCardImages[i].gameObject.SetActive(has);
                if (has)
                {
                    mCardImages[i].sprite = UIGame6Root.GetCardSprite(cards[i]);
                    // The tint is reset to white because SelectWinCard may have grayed this image.
                    mCardImages[i].color = Color.white;
                }
            }
        }

        /// <summary>
        /// Draws the server's cards at once through SetHandCard.
        /// </summary>
        public void GetPokerFromServer(int[] cards, bool isAni)
        {
            SetHandCard(cards);
        }

        public void ShowLastThreeCard(bool isShow)
        {
            mLastThreeObj.SetActive(isShow);
        }

        /// <summary>
        /// 亮出赢的牌, 其余变灰
        /// </summary>
        public IEnumerator SelectWinCard(int[] keyCards)
        {
            yield return new WaitForSeconds(UIGame6Config.TWEEN_SELECT_WITE_TIME);
            // The loop stops at the shorter of the image array and mCards, and mSelectObjs needs
            // at least that many entries. A null keyCards grays every card.
            for (int i = 0; i < mCardImages.Length && mCards != null && i < mCards.Length; i++)
            {
                // Matching is by card value, so if the same code appears twice in mCards, both
                // copies light up.
                bool win = keyCards != null && Array.IndexOf(keyCards, mCards[i]) >= 0;
                mSelectObjs[i].SetActive(win);
                mCardImages[i].color = win ? Color.white : Color.gray;
            }
        }

        public void ShowLogo(bool isShow)
        {
            mLogoObj.SetActive(isShow);
        }

        /// <summary>
        /// 停掉赢分的表现 (亮框, 赢分图)
        /// </summary>
        public void StopCardAnimator()
        {
            // Every highlight frame is switched off, whatever the current card count, and then
            // both win overlays are hidden.
            for (int i = 0; i < mSelectObjs.Length; i++)
            {
                mSelectObjs[i].SetActive(false);
            }
            mWinImgObj.SetActive(false);
            mFulWinObj.SetActive(false);
        }

        public void ShowFulWin()
        {
            mFulWinObj.SetActive(true);
        }

        public void ShowWinImg()
        {
            mWinImgObj.SetActive(true);
        }

        /// <summary>
        /// Returns a new array holding the first count cards. Array.Copy throws if count is larger
        /// than cards.Length.
        /// </summary>
        private static int[] SubCards(int[] cards, int count)
        {
            int[] sub = new int[count];
            Array.Copy(cards, sub, count);
            return sub;
        }
    }
}
