/*
 * Writes the machine's text labels: order, room id, bets, line count, win, tips and a row of odds.
 * Only the win label is animated: WinScoreOpen first ends any running roll, then either writes the
 * score at once or starts a DOTween count-up held in _winRoll, which CloseRoll stops.
 */
using DG.Tweening;
using SuperDragonProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    /// <summary>
    /// 超级龙机台上的文字: 局号, 房间号, 押注, 线数, 赢分 (滚动显示), 大奖说明, 赔付表
    /// </summary>
    internal sealed class UIGame19Text : MonoBehaviour
    {
        [SerializeField]
        private Text m_OrderText;
        [SerializeField]
        private Text m_RoomIdText;
        [SerializeField]
        private Text m_TotalBetText;
        [SerializeField]
        private Text m_ChangeCoinText;
        [SerializeField]
        private Text m_LineCountText;
        [SerializeField]
        private Text m_PlayerBetText;
        [SerializeField]
        private Text m_WinScoreText;
        [SerializeField]
        private Text m_BigWinTipsText;
        // 赔付表: 按赢的类型 (蓝, 黑, 红, 任意) 的倍数
        [SerializeField]
        private Text[] m_OddsTexts;

        private Tweener _winRoll;

        internal void SetOrder(string order)
        {
            m_OrderText.text = order;
        }

        internal void SetRoomId(string roomId)
        {
            // The label is the localized prefix, a space, then the id, so it has to be set again
            // after a language change.
            m_RoomIdText.text = LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_TEXT_ROOMID) + " " + roomId;
        }

        internal void SetTotalBet(long totalBet)
        {
            m_TotalBetText.text = MoneyUtil.FormatMoney(totalBet);
        }

        internal void SetChangeCoin(long coin)
        {
            m_ChangeCoinText.text = MoneyUtil.FormatMoney(coin);
        }

        internal void setLineCount(int lines)
        {
            m_LineCountText.text = lines.ToString();
        }

        /// <summary>每线押注 x 线数</summary>
        internal void SetPlayerBet(float bet, int lines)
        {
            // The float is joined as plain text, so a bet of 0.5 with 20 lines gives "0.5 x 20".
            m_PlayerBetText.text = bet + " x " + lines;
        }

        internal void RuleShow(GameOddsUnit[] odds)
        {
            for (int i = 0; i < m_OddsTexts.Length; i++)
            {
                m_OddsTexts[i].text = odds != null && i < odds.Length ? "x" + odds[i].odds : string.Empty;
            }
        }

        internal void setBigWinTips(string tips)
        {
            m_BigWinTipsText.text = tips;
        }

        /// <summary>赢分从 0 滚到 score (roll 为 false 时直接显示), delay 秒后开始</summary>
        internal void WinScoreOpen(long score, float delay, bool roll)
        {
            // Ending the old roll first keeps it from overwriting the new value later.
            CloseRoll();
            if (!roll)
            {
                m_WinScoreText.text = MoneyUtil.FormatMoney(score);
                return;
            }
            // The returned tween is kept so a later CloseRoll or WinScoreOpen can stop it; with
            // delay 1 the count-up waits one second before it starts.
            _winRoll = UITools.TweenNumber(m_WinScoreText, 0L, score, true).SetDelay(delay);
        }

        internal void CloseRoll()
        {
            if (_winRoll != null)
            {
                // Kill(true) completes the tween, so an interrupted roll jumps to its final score
                // before any new value is written.
                _winRoll.Kill(true);
                // Cleared so a second CloseRoll does nothing.
                _winRoll = null;
            }
        }
    }
}
