/*
 * Shows one seat's 3D hand across a fixed set of card slots. The state is the card ids in _cards
 * and the count of visible slots in _dealtCount. Each public method adjusts these and then redraws
 * through ShowCards. ShowCards makes the first _dealtCount slots visible, asks the controller for
 * a mesh per card id (-1 when there is no id for that slot), and writes card text only when the
 * hand is open. Init must run first because redraws and point updates use _controller.
 * Double-clicking is enabled only after the seat's own cards are dealt, and is disabled again on
 * reset.
 */
using UnityEngine;

namespace PointGame
{
    /// <summary>
    /// 一个座位的 3D 手牌: 在牌堆里, 发到座位, 翻开; 点数写在牌上, 双击自己的牌请求亮出最后一张
    /// </summary>
    internal sealed class Point3DCard : MonoBehaviour
    {
        [SerializeField]
        MeshFilter[] m_Cards;
        [SerializeField]
        TextMesh[] m_CardTexts;
        [SerializeField]
        TextMesh m_PointText;
        [SerializeField]
        Point3DCardClick m_CardClick;

        Point3DController _controller;
        int _index;
        int _chairIndex;
        /// <summary>
        /// Starts empty, so drawing before any cards arrive gives every slot card -1.
        /// </summary>
        int[] _cards = new int[0];
        /// <summary>
        /// May exceed _cards.Length; the extra visible slots get card -1 and no text.
        /// </summary>
        int _dealtCount;

        internal void Init(int index, Point3DController controller)
        {
            _index = index;
            _controller = controller;
            // A double-click on the cards is forwarded to the controller's FeschBasicInfo.
            m_CardClick.onDoubleClick = _controller.FeschBasicInfo;
        }

        internal void SetChairIndex(int chairIndex)
        {
            _chairIndex = chairIndex;
        }

        internal void NeedShowOrNot()
        {
            gameObject.SetActive(false);
        }

        internal void UpdateCardForm()
        {
            ShowCards(false);
        }

        /// <summary>
        /// 牌回到中间牌堆
        /// </summary>
        internal void UpdateHandCard(int midCardId, Vector3 midPos, bool needInterval)
        {
            _dealtCount = 0;
            _cards = new int[0];
            ShowCards(false);
        }

        internal void UpdateCard(int start, int count, bool show)
        {
            // Example: start 2 and count 1 make three slots visible.
            _dealtCount = start + count;
            ShowCards(show);
        }

        internal void UpdateCards(int[] cards, bool show)
        {
            _cards = cards;
            _dealtCount = cards.Length;
            ShowCards(show);
        }

        internal void UpdateCards(int[] cards, int num)
        {
            _cards = cards;
            // num can be smaller than the array. Example: five ids with num 3 shows only the first
            // three slots, face up.
            _dealtCount = num;
            ShowCards(true);
        }

        /// <summary>
        /// 点数 (9 点红色), 翻开
        /// </summary>
        internal void UpdateCard(int pointValue, bool needOpen, bool needDOpen, bool needDontWin)
        {
            m_PointText.text = pointValue.ToString();
            // The controller picks the material from the point value.
            m_PointText.GetComponent<MeshRenderer>().sharedMaterial = _controller.GetCardPointMaterial(pointValue);
            ShowCards(needOpen);
        }

        internal bool TryRecycleToMid(int midCardId, Vector3 midPos)
        {
            // Reports whether any card was showing before the seat is cleared.
            bool had = _dealtCount > 0;
            UpdateHandCard(midCardId, midPos, false);
            return had;
        }

        internal void DealCard(bool needAnim, int start, int count, bool interval, float delay, float totalInterval, bool isSelf, bool hasSelf)
        {
            // Max keeps the count from shrinking. Example: with 3 shown, a deal with start 0 and
            // count 2 leaves 3.
            _dealtCount = Mathf.Max(_dealtCount, start + count);
            // Only the player's own seat is drawn face up when dealt.
            ShowCards(isSelf);
            if (isSelf)
            {
                m_CardClick.Activate();
            }
        }

        internal void ShowSelfCards(int[] cards)
        {
            _cards = cards;
            ShowCards(true);
        }

        internal void ResetCard()
        {
            // Disabled so a reset seat ignores double-clicks until the player's next own deal
            // reactivates it.
            m_CardClick.Deactivate();
            m_PointText.text = string.Empty;
            UpdateHandCard(0, Vector3.zero, false);
        }

        void ShowCards(bool open)
        {
            for (int i = 0; i < m_Cards.Length; i++)
            {
                bool dealt = i < _dealtCount;
                int card = i < _cards.Length ? _cards[i] : -1;
                m_Cards[i].gameObject.SetActive(dealt);
                m_Cards[i].sharedMesh = _controller.GetCardMesh(card);
                // Text is written only for a dealt, open slot with a known card, converting that
                // single id to its display string.
                m_CardTexts[i].text = dealt && open && card >= 0 ? Point3DTestGame.GetScpHandCardStrByLogic_Code(new int[] { card }) : string.Empty;
            }
        }
    }
}
