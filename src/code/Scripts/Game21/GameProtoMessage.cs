/*
 * Turns one incoming sub-command and its JSON text into a GameProtoMessage in which only the body
 * field matching that sub-command is filled. Unknown sub-commands give null instead of an empty
 * message, so a reader has to check for null and then read the one field that iCmdType selects.
 */
using BirdsPartyProto;
using UnityEngine;

namespace Game21
{
    /// <summary>
    /// 鸟派对 (21) 的一条游戏消息: 子命令和按子命令解析出的消息体, 以全局事件 9 发给房间
    /// </summary>
    internal sealed class GameProtoMessage
    {
        internal int iCmdType;
        internal SC_SUBS_GAME_START GameStartData;
        internal SC_SUBS_GAME_SMALLGAME_START SmallGameStartData;
        internal SC_SUBS_LEAVE LeaveData;
        internal SC_SUBS_BROAD_CHANGE_BET BroadChangeBetData;
        internal SC_SUBS_REFRESH_BALANCE RefreshBalanceData;

        /// <summary>
        /// WsNetMgr 的游戏消息解析: 鸟派对的子命令各解析成自己的消息体
        /// </summary>
        internal static object Parse(int subcmd, string privatedata)
        {
            GameProtoMessage message = new GameProtoMessage();
            message.iCmdType = subcmd;
            // The cast is only for matching; iCmdType keeps the raw int, so readers can switch on
            // it directly.
            switch ((enGameCmd)subcmd)
            {
                case enGameCmd.SUBS_GAME_START:
                    // JsonUtility maps JSON keys onto the public fields by name, and keys missing
                    // from the text leave those fields at their defaults.
                    message.GameStartData = JsonUtility.FromJson<SC_SUBS_GAME_START>(privatedata);
                    break;
                case enGameCmd.SUBS_GAME_SMALLGAME_START:
                    message.SmallGameStartData = JsonUtility.FromJson<SC_SUBS_GAME_SMALLGAME_START>(privatedata);
                    break;
                case enGameCmd.SUBS_LEAVE:
                    message.LeaveData = JsonUtility.FromJson<SC_SUBS_LEAVE>(privatedata);
                    break;
                case enGameCmd.SUBS_BROAD_CHANGE_BET:
                    message.BroadChangeBetData = JsonUtility.FromJson<SC_SUBS_BROAD_CHANGE_BET>(privatedata);
                    break;
                case enGameCmd.SUBS_REFRESH_BALANCE:
                    message.RefreshBalanceData = JsonUtility.FromJson<SC_SUBS_REFRESH_BALANCE>(privatedata);
                    break;
                // The message built above is discarded and null is returned, so unknown
                // sub-commands produce no message.
                default:
                    return null;
            }
            return message;
        }
    }
}
