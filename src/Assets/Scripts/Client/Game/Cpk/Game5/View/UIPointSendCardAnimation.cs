/*
 * Toggles the flying card: it is hidden once fast dealing finishes and shown again when fast
 * dealing restarts.
 */
using UnityEngine;

namespace PointGame
{
    /// <summary>
    /// 发牌时飞向座位的牌
    /// </summary>
    public class UIPointSendCardAnimation : MonoBehaviour
    {
        [SerializeField]
        private GameObject mFlyCard;

        public void OnFastSendCardAfterInitFinish()
        {
            mFlyCard.SetActive(false);
        }

        public void OnRePlayStartUpFastSendCard()
        {
            mFlyCard.SetActive(true);
        }
    }
}
