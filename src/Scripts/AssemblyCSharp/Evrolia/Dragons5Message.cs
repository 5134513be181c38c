/*
 * Turns one five-dragon game message into a typed object. Parse reads the sub-command number and
 * deserializes the JSON payload with JsonUtility into the one field that matches it, leaving all
 * other body fields null. Readers must check subcmd to know which body field holds data, and must
 * handle a null result.
 */
using UnityEngine;

namespace Evrolia
{
    /// <summary>
    /// 五龙 (17, 1017) 的一条游戏消息: 子命令和按子命令解析出的消息体, 以全局事件 9 发给房间
    /// </summary>
    internal sealed class Dragons5Message
    {
        /// <summary>
        /// Tells which body field Parse filled; a returned message always has a subcmd that the
        /// switch handles.
        /// </summary>
        internal int subcmd;
        internal Dragons5Proto.SC_SUBS_GAME_START gameStart;
        internal Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START smallGameStart;
        internal Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL jackpotPool;
        internal Dragons5Proto.SC_SUBS_GAME_START_JACKPOT startJackpot;
        internal Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON turnOverDragon;
        internal Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON selectDragon;
        internal Dragons5Proto.SC_SUBS_LEAVE leave;
        internal Dragons5Proto.SC_SUBS_BROAD_CHANGE_BET changeBet;
        internal Dragons5Proto.Gamble_Scene gambleStart;
        internal Dragons5Proto.SC_SUBS_GAMBLE_SELECT gambleSelect;
        internal Dragons5Proto.SC_SUBS_SET_AUTO_TIMES autoTimes;
        internal Dragons5Proto.SC_SUBS_REFRESH_BALANCE refreshBalance;

        /// <summary>
        /// WsNetMgr 的游戏消息解析: 五龙的子命令各解析成自己的消息体
        /// </summary>
        internal static object Parse(int subcmd, string privatedata)
        {
            Dragons5Message message = new Dragons5Message();
            message.subcmd = subcmd;
            // Any int may be cast to the enum; values with no case fall to default.
            switch ((Dragons5SubCmd)subcmd)
            {
                case Dragons5SubCmd.SUBS_GAME_START:
                    // JsonUtility fills only fields whose names match JSON keys; keys missing from
                    // privatedata leave their fields at default values.
                    message.gameStart = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_START>(privatedata);
                    break;
                case Dragons5SubCmd.SUBS_GAME_SMALLGAME_START:
                    message.smallGameStart = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START>(privatedata);
                    break;
                case Dragons5SubCmd.SUBS_UPDATE_JACKPOT_POOL:
                    message.jackpotPool = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL>(privatedata);
                    break;
                case Dragons5SubCmd.SUBS_GAME_START_JACKPOT:
                    message.startJackpot = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_START_JACKPOT>(privatedata);
                    break;
                case Dragons5SubCmd.SUBS_GAME_JACKPOT_TURNOVER_DRAGON:
                    message.turnOverDragon = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(privatedata);
                    break;
                case Dragons5SubCmd.SUBS_GAME_SMALLGAME_SELECT_DRAGON:
                    message.selectDragon = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON>(privatedata);
                    break;
                case Dragons5SubCmd.SUBS_LEAVE:
                    message.leave = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_LEAVE>(privatedata);
                    break;
                case Dragons5SubCmd.SUBS_BROAD_CHANGE_BET:
                    message.changeBet = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_BROAD_CHANGE_BET>(privatedata);
                    break;
                // Gamble start has no SC_ type of its own; its payload is read as Gamble_Scene.
                case Dragons5SubCmd.SUBS_GAMBLE_SELECT_START:
                    message.gambleStart = JsonUtility.FromJson<Dragons5Proto.Gamble_Scene>(privatedata);
                    break;
                case Dragons5SubCmd.SUBS_GAMBLE_SELECT:
                    message.gambleSelect = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_GAMBLE_SELECT>(privatedata);
                    break;
                case Dragons5SubCmd.SUBS_SET_AUTO_TIMES:
                    message.autoTimes = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_SET_AUTO_TIMES>(privatedata);
                    break;
                case Dragons5SubCmd.SUBS_REFRESH_BALANCE:
                    message.refreshBalance = JsonUtility.FromJson<Dragons5Proto.SC_SUBS_REFRESH_BALANCE>(privatedata);
                    break;
                // These two carry no body: the message comes back with only subcmd set and
                // privatedata ignored.
                case Dragons5SubCmd.SUBS_GAMBLE_SELECT_CLOSE_WINDOW:
                case Dragons5SubCmd.SUBS_QUERY_JACKPOT_POOL:
                    break;
                // Sub-commands without a case, SUBS_BROAD_CHANGE_LINE and values outside the enum
                // among them, give null instead of a message.
                default:
                    return null;
            }
            return message;
        }
    }
}
