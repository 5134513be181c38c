/*
 * Seat widget for a round's winning cards: showing sets visibility and the card text together (the
 * text is set even when hiding); hiding only deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PointGame
{
    /// <summary>
    /// 座位上一局赢的牌
    /// </summary>
    public class UIPointPlayerResult : MonoBehaviour
    {
        [SerializeField]
        private Text mCardsText;

        public void ShowUIPointPlayerResult(bool isShow, string cards)
        {
            gameObject.SetActive(isShow);
            mCardsText.text = cards;
        }

        public void HidePointPlayerResult()
        {
            gameObject.SetActive(false);
        }
    }
}
