/*
 * Shows one seat's avatar, name, balance, bet and win, and keeps two balances: _coin is the figure
 * on screen and _newCoin is the latest server figure not yet shown. NewCoinView only stores a
 * server value, ChangeCoin copies it into _coin and redraws, and TakeMoney lowers _coin alone, so
 * a local deduction lasts until the next ChangeCoin replaces it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    /// <summary>
    /// 超级龙机台上的玩家: 头像, 名字, 余额, 这一转的押注和赢分;
    /// 押注先从显示的余额里扣掉, 服务器给的余额在赢分转完后才显示
    /// </summary>
    internal sealed class UIGame19PlayerInfo : MonoBehaviour
    {
        [SerializeField]
        private Image m_HeadImage;
        [SerializeField]
        private Text m_NameText;
        [SerializeField]
        private Text m_CoinText;
        [SerializeField]
        private Text m_BetText;
        [SerializeField]
        private Text m_ScoreText;
        // 自己在玩时的标记, 别人在玩 (观看) 时的标记, 掉线标记
        [SerializeField]
        private GameObject m_MyBetRoot;
        [SerializeField]
        private GameObject m_AudienceRoot;
        [SerializeField]
        private GameObject m_OfflineRoot;

        private long _coin;
        private long _newCoin;

        internal void PlayerInit(string icon, long jetton, string playerName)
        {
            gameObject.SetActive(true);
            int iconId;
            // A null or non-numeric icon makes TryParse fail and set iconId to 0, so head icon 0
            // is requested.
            int.TryParse(icon, out iconId);
            m_HeadImage.sprite = HeadIconUtil.GetHeadIcon(iconId);
            m_NameText.text = playerName;
            // Both balances start equal, so a ChangeCoin before any NewCoinView keeps the same
            // figure.
            _coin = jetton;
            _newCoin = jetton;
            m_CoinText.text = MoneyUtil.FormatMoney(_coin);
        }

        internal void ChangeBetStatus(bool isMyPlay)
        {
            m_MyBetRoot.SetActive(isMyPlay);
            m_AudienceRoot.SetActive(!isMyPlay);
        }

        internal void ClearViewAsNoPlayer()
        {
            // Clears only the texts and the offline mark; the avatar, the bet and audience marks
            // and the stored balances are left as they were.
            m_NameText.text = string.Empty;
            m_CoinText.text = string.Empty;
            m_BetText.text = string.Empty;
            m_ScoreText.text = string.Empty;
            m_OfflineRoot.SetActive(false);
        }

        internal void ChgInTableStatus(bool offline)
        {
            m_OfflineRoot.SetActive(offline);
        }

        /// <summary>这一转的押注</summary>
        internal void DealBet(long bet)
        {
            m_BetText.text = MoneyUtil.FormatMoney(bet);
        }

        /// <summary>这一转开始时变动的分数</summary>
        internal void ScoreStartChage(long score)
        {
            m_ScoreText.text = MoneyUtil.FormatMoney(score);
        }

        /// <summary>服务器给的余额, ChangeCoin 时显示</summary>
        internal void NewCoinView(long coin)
        {
            _newCoin = coin;
        }

        /// <summary>显示服务器给的余额 (赢分转完, 或刷新余额)</summary>
        internal void ChangeCoin(bool withWin)
        {
            // The server figure replaces any local deduction: _coin at 900 after a 100 bet, with a
            // stored server value of 1150, shows 1150.
            _coin = _newCoin;
            m_CoinText.text = MoneyUtil.FormatMoney(_coin);
        }

        /// <summary>押注: 余额够就先从显示的余额里扣掉</summary>
        internal bool TakeMoney(long cost)
        {
            // Refuses a cost above the shown balance and leaves it untouched; an equal cost is
            // allowed, so 500 against 500 leaves 0. Only _coin is checked, so a stored but unshown
            // server value is not counted.
            if (cost > _coin)
            {
                return false;
            }
            _coin -= cost;
            m_CoinText.text = MoneyUtil.FormatMoney(_coin);
            return true;
        }
    }
}
