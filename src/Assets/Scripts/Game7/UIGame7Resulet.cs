/*
 * Fills and shows the round-result panel. SetResult writes the ball number, and the win/lose text
 * and signed amount only when the player had a bet. Show and Hide toggle the panel, and the win
 * effect is lit only for a winning bet.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    /// <summary>
    /// 一局的结果: 开出的球, 有下注时的输赢和金额
    /// </summary>
    public class UIGame7Resulet : MonoBehaviour
    {
        [SerializeField]
        private Text mBallText;
        [SerializeField]
        private Text mResultText;
        [SerializeField]
        private Text mWinLoseText;
        [SerializeField]
        private GameObject mWinEffectGo;

        public void SetResult(bool isWin, int ball, long winLose, bool hasBet)
        {
            // 50 球桌的 0 号以 50 开出
            mBallText.text = (UIGame7Root.Instance.CurTableType == enTableType.T50 && ball == 50 ? 0 : ball).ToString();
            if (hasBet)
            {
                mResultText.text = LMMonoSingleton<LocManager>.Instance.GetString(isWin ? LocKey.KEY_GAME7_RESULT_WIN : LocKey.KEY_GAME7_RESULT_LOSE);
                // Only a positive amount gets a "+" prefix, e.g. 1500 becomes "+" followed by
                // FormatMoney(1500). Zero and losses get no added sign.
                mWinLoseText.text = (winLose > 0 ? "+" : string.Empty) + MoneyUtil.FormatMoney(winLose);
            }
            else
            {
                // With no bet both texts are blanked, so a previous round's result does not stay
                // on screen.
                mResultText.text = string.Empty;
                mWinLoseText.text = string.Empty;
            }
        }

        public void Show(bool isWinBet)
        {
            gameObject.SetActive(true);
            mWinEffectGo.SetActive(isWinBet);
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
