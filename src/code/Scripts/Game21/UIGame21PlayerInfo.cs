/*
 * Shows one player's head icon, name, balance, bet total and win total. OnUpdatePlayInfo writes
 * the balance text at once, while OnUpdateCoin only stores a value that StopUpdateCoin shows
 * later.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game21
{
    /// <summary>
    /// 鸟派对机台上的玩家: 头像, 名字, 余额 (服务器给的余额在一转演完后才显示), 押注和赢分
    /// </summary>
    class UIGame21PlayerInfo : MonoBehaviour
    {
        [SerializeField]
        private Image m_HeadImage;
        [SerializeField]
        private Text m_NameText;
        [SerializeField]
        private Text m_CoinText;
        [SerializeField]
        private Text m_BetTotalText;
        [SerializeField]
        private Text m_WinTotalText;
        [SerializeField]
        private GameObject m_AudienceRoot;

        private long _coin;

        internal void OnUpdatePlayInfo(string icon, long jetton, string playerName)
        {
            int iconId;
            // A non-numeric icon leaves iconId at 0, so "abc" asks HeadIconUtil for icon 0.
            int.TryParse(icon, out iconId);
            m_HeadImage.sprite = HeadIconUtil.GetHeadIcon(iconId);
            m_NameText.text = playerName;
            _coin = jetton;
            m_CoinText.text = MoneyUtil.FormatMoney(jetton);
        }

        internal void OnHidePlayInfo()
        {
            // The head image and the bet and win texts are left as they are.
            m_NameText.text = string.Empty;
            m_CoinText.text = string.Empty;
        }

        internal void OnChangePlayer(bool isMyself)
        {
            // The audience root is shown only when the player is not the local one.
            m_AudienceRoot.SetActive(!isMyself);
        }

        /// <summary>服务器给的余额, StopUpdateCoin 时显示</summary>
        internal void OnUpdateCoin(long coin)
        {
            _coin = coin;
        }

        internal void StopUpdateCoin(bool withWin)
        {
            m_CoinText.text = MoneyUtil.FormatMoney(_coin);
        }

        internal void OnUpdateBetTotal(long bet)
        {
            m_BetTotalText.text = MoneyUtil.FormatMoney(bet);
        }

        internal void OnUpdateWinTotal(long win)
        {
            m_WinTotalText.text = MoneyUtil.FormatMoney(win);
        }
    }
}
