/*
 * Turns one super-dragon game message into a typed object. Parse deserializes the JSON payload
 * with JsonUtility into the one field that matches the sub-command and leaves the other body
 * fields null. Unknown sub-commands give null, so callers check for null first and then read
 * subcmd to pick the field.
 */
using SuperDragonProto;
using UnityEngine;

namespace Game19
{
    /// <summary>
    /// 超级龙 (19) 的一条游戏消息: 子命令和按子命令解析出的消息体, 以全局事件 9 发给房间
    /// </summary>
    internal sealed class SuperDragonMsg
    {
        /// <summary>
        /// Read this first: it tells which body field Parse filled.
        /// </summary>
        internal int subcmd;
        internal SC_SUBS_GAME_START gameStart;
        internal SC_SUBS_LEAVE leave;
        internal SC_SUBS_BROAD_CHANGE_BET changeBet;
        internal SC_SUBS_SET_AUTO_TIMES setAutoTimes;
        internal SC_SUBS_REFRESH_BALANCE refreshBalance;
        internal SC_SUBS_HOLD_REEL holdReel;

        /// <summary>
        /// WsNetMgr 的游戏消息解析: 超级龙的子命令各解析成自己的消息体
        /// </summary>
        internal static object Parse(int subcmd, string privatedata)
        {
            SuperDragonMsg message = new SuperDragonMsg();
            message.subcmd = subcmd;
            // Every case in this switch fills a body field; none returns a message with subcmd
            // alone.
            switch ((SuperDragonSubCmd)subcmd)
            {
                case SuperDragonSubCmd.SUBS_GAME_START:
                    message.gameStart = JsonUtility.FromJson<SC_SUBS_GAME_START>(privatedata);
                    break;
                case SuperDragonSubCmd.SUBS_LEAVE:
                    message.leave = JsonUtility.FromJson<SC_SUBS_LEAVE>(privatedata);
                    break;
                case SuperDragonSubCmd.SUBS_BROAD_CHANGE_BET:
                    message.changeBet = JsonUtility.FromJson<SC_SUBS_BROAD_CHANGE_BET>(privatedata);
                    break;
                case SuperDragonSubCmd.SUBS_SET_AUTO_TIMES:
                    message.setAutoTimes = JsonUtility.FromJson<SC_SUBS_SET_AUTO_TIMES>(privatedata);
                    break;
                case SuperDragonSubCmd.SUBS_REFRESH_BALANCE:
                    message.refreshBalance = JsonUtility.FromJson<SC_SUBS_REFRESH_BALANCE>(privatedata);
                    break;
                case SuperDragonSubCmd.SUBS_HOLD_REEL:
                    message.holdReel = JsonUtility.FromJson<SC_SUBS_HOLD_REEL>(privatedata);
                    break;
                // Any sub-command without a case here, whether or not SuperDragonSubCmd names it,
                // returns null.
                default:
                    return null;
            }
            return message;
        }
    }
}
