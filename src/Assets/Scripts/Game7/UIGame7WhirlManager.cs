/*
 * Keeps one of two screen-orientation roots active and puts the wheel sprite for the table type on
 * both. InitWhirl sets the sprite and the orientation together. ChangeWhirl later switches the
 * orientation only when it differs from the current one.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// 轮盘与屏幕方向: 按桌子类型显示 24/36/50 球的轮盘, 横竖屏各一套界面
    /// </summary>
    public class UIGame7WhirlManager : MonoBehaviour
    {
        [SerializeField]
        private GameObject mHorizontalRoot;
        [SerializeField]
        private GameObject mVerticalRoot;
        [SerializeField]
        private Image mWhirlImageH;
        [SerializeField]
        private Image mWhirlImageV;
        [SerializeField]
        private Sprite[] mWhirlSprites; // 24, 36, 50 球的轮盘

        private enSceneStatus CurScenceStatus = enSceneStatus.VerticalScreen;

        public void InitWhirl(enTableType tableType, enSceneStatus status)
        {
            // The sprite index is the enum's number (T24 = 0, T36 = 1, T50 = 2), so mWhirlSprites
            // must follow that order.
            mWhirlImageH.sprite = mWhirlSprites[(int)tableType];
            mWhirlImageV.sprite = mWhirlSprites[(int)tableType];
            CurScenceStatus = status;
            ShowScence();
        }

        public enSceneStatus GetCurScenceStatus()
        {
            return CurScenceStatus;
        }

        /// <summary>
        /// 换屏幕方向; 方向没变时返回 false
        /// </summary>
        public bool ChangeWhirl(enSceneStatus status)
        {
            // For the same orientation the roots are left untouched, and false tells the caller
            // nothing changed.
            if (CurScenceStatus == status)
            {
                return false;
            }
            CurScenceStatus = status;
            ShowScence();
            return true;
        }

        private void ShowScence()
        {
            // Exactly one root is active for either enum value.
            mHorizontalRoot.SetActive(CurScenceStatus == enSceneStatus.HorizontalScreen);
            mVerticalRoot.SetActive(CurScenceStatus == enSceneStatus.VerticalScreen);
        }
    }
}
