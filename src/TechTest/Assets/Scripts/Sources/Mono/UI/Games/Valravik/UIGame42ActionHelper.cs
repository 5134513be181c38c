/*
 * Keeps one process-wide, bounded move-history list of "prefix/text" strings built from localized
 * templates. Each SetYZ_ or Add* wrapper fills the placeholders in a template and passes the
 * result to AddMoveHistory, which controls the list layout. Slot 0 holds an OperateFlag name,
 * which is reset to UnDone on every add. Slots 1 to 189 hold messages. Once the list is full it
 * becomes a ring, and the next write position is stored as text in slot 190.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valravik
{
    public class UIGame42ActionHelper : MonoBehaviour
    {
        public enum OperateFlag
        {
            UnDone = 0,
            Done = 1
        }
        public const string MOVEHIS_KEY_MONEY = "{MONEY}";
        public const string MOVEHIS_KEY_NAME = "{NAME}";
        public const string MOVEHIS_KEY_CARDTYPE = "{CARDTYPE}";
        public const string MOVEHIS_KEY_CARD = "{CARD}";
        public const string MOVEHIS_KEY_GAMENUM = "{GAMENUM}";
        public const string MOVEHIS_KEY_FEE = "{FEE}";
        public const string CHECK_CARD_KEY_TIME = "{TIME}";

        /// <summary>
        /// This count includes the flag slot, so 189 messages fit before the list starts
        /// overwriting old entries.
        /// </summary>
        public const int MAX_HISTOYR_STR_COUNT = 190;
        private static List<string> _moveHistory = new List<string>();
        /// <summary>
        /// Next slot to overwrite once the list is full; it starts at 1 because slot 0 holds the
        /// flag.
        /// </summary>
        private static int _historyIndex = 1;
        /// <summary>
        /// 添加消息到逐鹿列表
        /// </summary>
        internal static void SetYZ_WMH(string str, string playerName)
        {
            // Replace runs over the whole joined string, so a {NAME} inside the caller's prefix is
            // replaced as well.
            string strpn = str + "/" + Game42LocManager.GetInstance().GetStringByID(DNConstValues.LangKey.KEY_GAME14_MOVEHISTORY_STANDUPNEW);
            strpn = strpn.Replace(MOVEHIS_KEY_NAME, playerName);
            AddMoveHistory(strpn);
        }

        internal static void AddMoveHistory(string str)
        {
            // Full case, worked: with Count 190 and index 1, the message replaces slot 1, the
            // index moves to 2, and "2" is appended as slot 190. Later calls overwrite slot 190
            // instead of appending. After slot 189 is written the index wraps back to 1.
            if (_moveHistory.Count >= MAX_HISTOYR_STR_COUNT)
            {
                _moveHistory[_historyIndex] = str;
                _historyIndex = (++_historyIndex) >= MAX_HISTOYR_STR_COUNT ? 1 : _historyIndex;
                if (_moveHistory.Count == MAX_HISTOYR_STR_COUNT)
                {
                    _moveHistory.Add(_historyIndex.ToString());
                }
                else
                {
                    _moveHistory[MAX_HISTOYR_STR_COUNT] = _historyIndex.ToString();
                }
                _moveHistory[0] = OperateFlag.UnDone.ToString();
            }
            else
            {
                // The first add reserves slot 0 for the flag, so messages start at slot 1.
                if (_moveHistory.Count == 0)
                {
                    _moveHistory.Add(OperateFlag.UnDone.ToString());
                }
                _moveHistory.Add(str);
                _moveHistory[0] = OperateFlag.UnDone.ToString();
            }
        }

        internal static void AddMoveHistoryEntry(string str)
        {
            AddMoveHistory(str);
        }

        /// <summary>
        /// 添加消息到逐鹿列表
        /// </summary>
        internal static void SetYZ_ZJMSG(string str, string playerName)
        {
            string strpn = str + "/" + Game42LocManager.GetInstance().GetStringByID(DNConstValues.LangKey.KEY_GAME14_MOVEHISTORY_SITDOWNNEW);
            strpn = strpn.Replace(MOVEHIS_KEY_NAME, playerName);
            AddMoveHistory(strpn);
        }

        internal static void AddSitDownHistory(string str, string playerName)
        {
            SetYZ_ZJMSG(str, playerName);
        }

        /// <summary>
        /// 添加开局消息到逐鹿列表
        /// </summary>
        internal static void SetYZ_MsgResult(int index)
        {
            // Uses "*" as the prefix instead of a caller-supplied one, and {GAMENUM} becomes the
            // decimal index.
            string strpn = "*" + "/" + Game42LocManager.GetInstance().GetStringByID(DNConstValues.LangKey.KEY_GAME14_MOVEHISTORY_GAME_STARTNEW);
            strpn = strpn.Replace(MOVEHIS_KEY_GAMENUM, index.ToString());
            AddMoveHistory(strpn);
        }

        /// <summary>
        /// 添加开局消息到逐鹿列表
        /// </summary>
        internal static void SetYZ_Msg(int index)
        {
            string strpn = "*" + "/" + Game42LocManager.GetInstance().GetStringByID(DNConstValues.LangKey.KEY_GAME14_MOVEHISTORY_GAME_STARTNEW);
            strpn = strpn.Replace(MOVEHIS_KEY_GAMENUM, index.ToString());
            AddMoveHistory(strpn);
        }

        /// <summary>
        /// 添加消息到逐鹿列表
        /// </summary>
        internal static void SetYZ_ZJXW(string str, string playerName)
        {
            // Builds the same stand-up text as SetYZ_WMH.
            string strpn = str + "/" + Game42LocManager.GetInstance().GetStringByID(DNConstValues.LangKey.KEY_GAME14_MOVEHISTORY_STANDUPNEW);
            strpn = strpn.Replace(MOVEHIS_KEY_NAME, playerName);
            AddMoveHistory(strpn);
        }

        internal static void SetYZ_WMX(string str, string playerName, long win, int huxi)
        {
            string strpn = str + "/" + Game42LocManager.GetInstance().GetStringByID(DNConstValues.LangKey.KEY_GAME14_MOVEHISTORY_WINNEW);
            strpn = strpn.Replace(MOVEHIS_KEY_NAME, playerName);
            // {FEE} gets the win amount as formatted by MoneyUtil.FormatMoney.
            strpn = strpn.Replace(MOVEHIS_KEY_FEE, MoneyUtil.FormatMoney(win));
            // Negative values are shown as 0; for example, huxi -3 fills {CARD} with "0".
            if (huxi <= 0)
                huxi = 0;
            strpn = strpn.Replace(MOVEHIS_KEY_CARD, huxi.ToString());
            AddMoveHistory(strpn);
        }

        internal static void AddWinHistory(string str, string playerName, long win, int huxi)
        {
            SetYZ_WMX(str, playerName, win, huxi);
        }
    }
}
