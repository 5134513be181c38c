/*
 * Shows one player's name, balance, bet and win on the five-dragon table, holding win amounts back
 * from the shown balance. AddPendingWin adds to the held amount, ShowCoin(true) adds it to the
 * balance and redisplays, and ShowCoin(false) drops it. SetCoin replaces the balance with the
 * server value and drops the held amount as well.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>
    /// 五龙桌上的玩家: 名字, 余额, 这局押注和赢分; 赢分转完才加到余额上
    /// </summary>
    internal sealed class UIGame17PlayerInfo : MonoBehaviour
    {
        [SerializeField]
        private Text m_NameText;
        [SerializeField]
        private Text m_CoinText;
        [SerializeField]
        private Text m_TotalBetText;
        [SerializeField]
        private Text m_TotalWinText;

        private long _coin;
        /// <summary>
        /// Win not yet in _coin: balance 1000, AddPendingWin(200) twice, then ShowCoin(true) shows
        /// 1400.
        /// </summary>
        private long _pendingWin;

        internal void SetPlayer(string playerName, long coin)
        {
            m_NameText.text = playerName;
            SetCoin(coin);
        }

        internal void ShowPlayer(bool offline)
        {
            gameObject.SetActive(true);
        }

        internal void ClearPlayer()
        {
            // Leaves _coin and the bet and win texts as they were.
            _pendingWin = 0L;
            m_NameText.text = string.Empty;
            m_CoinText.text = string.Empty;
        }

        /// <summary>服务器给的余额 (之前还没加上的赢分已在其中)</summary>
        internal void SetCoin(long coin)
        {
            _coin = coin;
            _pendingWin = 0L;
            m_CoinText.text = MoneyUtil.FormatMoney(coin);
        }

        internal void AddPendingWin(long win)
        {
            _pendingWin += win;
        }

        /// <summary>显示余额; withWin 时先把还没加上的赢分加上</summary>
        internal void ShowCoin(bool withWin)
        {
            if (withWin)
            {
                _coin += _pendingWin;
            }
            _pendingWin = 0L;
            m_CoinText.text = MoneyUtil.FormatMoney(_coin);
        }

        internal void SetTotalBet(long totalBet)
        {
            m_TotalBetText.text = MoneyUtil.FormatMoney(totalBet);
        }

        internal void SetTotalWin(long totalWin)
        {
            m_TotalWinText.text = MoneyUtil.FormatMoney(totalWin);
        }
    }
}
