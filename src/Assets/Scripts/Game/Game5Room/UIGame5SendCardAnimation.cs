/*
 * Both DOSendCardOver and DOTurnOverAllCard hide the flying card, and nothing here shows it again.
 */
using UnityEngine;

namespace Game5
{
    /// <summary>
    /// 发牌时飞向座位的牌
    /// </summary>
    public class UIGame5SendCardAnimation : MonoBehaviour
    {
        [SerializeField]
        private GameObject mFlyCard;

        public void DOSendCardOver()
        {
            mFlyCard.SetActive(false);
        }

        public void DOTurnOverAllCard()
        {
            mFlyCard.SetActive(false);
        }
    }
}
