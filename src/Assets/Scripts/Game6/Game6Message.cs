/*
 * Turns one Seven Poker game message into a typed object. Parse keeps the subcommand and fills the
 * single field for that subcommand's body from its JSON, leaving the other fields null.
 * Subcommands that share a body type share a field, so readers must check subcmd to tell them
 * apart: 4 and 5 both fill sendBet, 7 and 8 both fill compCards.
 */
using Poker7Proto;
using UnityEngine;

namespace Game6
{
    /// <summary>
    /// 七张扑克的游戏消息: 子命令和它的消息体 (全局事件 9 发给机台)
    /// </summary>
    public class Game6Message
    {
        public int subcmd;
        public SC_SUBS_CALL_IN callIn;
        public SC_SUBS_SET_FULL setFull;
        public SC_SUBS_SEND_BET sendBet;
        public SC_SUBS_SEND_HAND_CARD handCard;
        public SC_SUBS_COMP_CARDS_RES compCards;
        public SC_SUBS_GAME_START gameStart;
        public SC_SUBS_GAME_STATUS gameStatus;
        public SC_SUBS_ROOM_BACKLOBBY backLobby;
        public SC_SUBS_REFRESH_BALANCE refreshBalance;

        /// <summary>
        /// WsNetMgr 的游戏消息解析: 机台不处理的子命令 (机台列表等) 为 null
        /// </summary>
        public static object Parse(int subcmd, string privatedata)
        {
            Game6Message msg = new Game6Message();
            msg.subcmd = subcmd;
            switch (subcmd)
            {
            // Each listed case sets exactly one body field and returns the message.
            case 1:
            case 2:
                msg.callIn = JsonUtility.FromJson<SC_SUBS_CALL_IN>(privatedata);
                break;
            case 3:
                msg.setFull = JsonUtility.FromJson<SC_SUBS_SET_FULL>(privatedata);
                break;
            case 4:
            case 5:
                msg.sendBet = JsonUtility.FromJson<SC_SUBS_SEND_BET>(privatedata);
                break;
            case 6:
                msg.handCard = JsonUtility.FromJson<SC_SUBS_SEND_HAND_CARD>(privatedata);
                break;
            case 7:
            case 8:
                msg.compCards = JsonUtility.FromJson<SC_SUBS_COMP_CARDS_RES>(privatedata);
                break;
            case 9:
                msg.gameStart = JsonUtility.FromJson<SC_SUBS_GAME_START>(privatedata);
                break;
            case 10:
                msg.gameStatus = JsonUtility.FromJson<SC_SUBS_GAME_STATUS>(privatedata);
                break;
            case 13:
                msg.backLobby = JsonUtility.FromJson<SC_SUBS_ROOM_BACKLOBBY>(privatedata);
                break;
            case 15:
                msg.refreshBalance = JsonUtility.FromJson<SC_SUBS_REFRESH_BALANCE>(privatedata);
                break;
            // A subcommand not listed, such as 11, 12 or 14, returns null rather than a message
            // with no body.
            default:
                return null;
            }
            return msg;
        }
    }
}
