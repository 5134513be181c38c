/*
 * Runs the jackpot dragon-pick board. Each button sends a turn-over request through
 * onTurnOverDragon with the current turn count and its own index, and the board changes only when
 * TurnOverDragon is called with the result. MyStart must run once to hook the buttons and hide the
 * board, and Show(true) then resets the count, the award text and every button to a clickable "?".
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>
    /// 彩金翻龙: 一排扣着的龙牌, 点一张请服务器翻开; 翻出的龙和中的彩金照服务器的显示
    /// </summary>
    internal sealed class UIGame17Jackpot : MonoBehaviour
    {
        [SerializeField]
        private Button[] m_DragonButtons;
        [SerializeField]
        private Text m_AwardText;

        /// <summary>点了第几张 (翻第几次, 位置) 的请求</summary>
        internal Func<int, int, bool> onTurnOverDragon;

        /// <summary>
        /// Next turn index to send: Show(true) resets it to 0, and TurnOverDragon sets it one past
        /// the revealed dragonSeqIndex, so after index 1 the next click sends 2.
        /// </summary>
        private int _turnCount;

        internal void MyStart()
        {
            for (int i = 0; i < m_DragonButtons.Length; i++)
            {
                // Copied each iteration so every listener captures its own index.
                int posX = i;
                m_DragonButtons[i].onClick.AddListener(() => OnDragonClick(posX));
            }
            Show(false);
        }

        internal void Show(bool show)
        {
            gameObject.SetActive(show);
            if (show)
            {
                _turnCount = 0;
                m_AwardText.text = string.Empty;
                for (int i = 0; i < m_DragonButtons.Length; i++)
                {
                    m_DragonButtons[i].interactable = true;
                    m_DragonButtons[i].GetComponentInChildren<Text>().text = "?";
                }
            }
        }

        /// <summary>翻开的牌: 位置, 第几次, 哪条龙</summary>
        internal void TurnOverDragon(int posX, int dragonSeqIndex, int dragon)
        {
            // Positions outside the button row are ignored, turn count included.
            if (posX < 0 || posX >= m_DragonButtons.Length)
            {
                return;
            }
            _turnCount = dragonSeqIndex + 1;
            m_DragonButtons[posX].interactable = false;
            m_DragonButtons[posX].GetComponentInChildren<Text>().text = DragonName(dragon);
        }

        /// <summary>中了哪条龙的彩金</summary>
        internal void ShowAward(int jackPotDragon)
        {
            m_AwardText.text = DragonName(jackPotDragon);
        }

        private void OnDragonClick(int posX)
        {
            if (onTurnOverDragon != null)
            {
                // A click only sends the request; nothing changes on screen until TurnOverDragon
                // arrives for this position.
                onTurnOverDragon(_turnCount, posX);
            }
        }

        private static string DragonName(int dragon)
        {
            return dragon >= 0 && dragon < Game17Const.DragonType.Length ? Game17Const.DragonType[dragon] : dragon.ToString();
        }
    }
}
