/*
 * Turns one roulette game message into a typed object. Parse stores the sub-command in type, then
 * deserializes the JSON payload with JsonUtility into the single field that matches it, leaving
 * every other field null. A consumer reads type to know which field holds the message.
 * Sub-commands 1-10, 12-16 and LobbyManager.SUBS_QUERY_ROOMLIST are recognised; any other value
 * makes Parse return null, so callers have to test for null.
 */
using UnityEngine;

namespace Game7
{
    /// <summary>
    /// 轮盘的一条游戏消息: 子命令 (type) 和它的消息体 (WsNetMgr.RegisterGameMessageParser)
    /// </summary>
    public class NotifyGameMessage
    {
        /// <summary>
        /// Copied from Parse's subcmd argument; it tells which one of the fields below was filled.
        /// </summary>
        public int type;
        public RouletteProto.SC_SUBS_SEND_BET sC_SUBS_SEND_BET;
        public RouletteProto.SC_SUBS_SEND_BET_CONFIRM sC_SUBS_SEND_BET_CONFIRM;
        public RouletteProto.SC_SUBS_SEND_BET_UNDO sC_SUBS_SEND_BET_UNDO;
        public RouletteProto.SC_SUBS_SEND_BET_CLEAR sC_SUBS_SEND_BET_CLEAR;
        public RouletteProto.SC_SUBS_SEND_SAME_GAME sC_SUBS_SEND_SAME_GAME;
        public RouletteProto.SC_SUBS_SEND_BET_2X sC_SUBS_SEND_BET_2X;
        public RouletteProto.SC_SUBS_GAME_RESULET sC_SUBS_GAME_RESULT;
        public RouletteProto.SC_SUBS_GAME_START sC_SUBS_GAME_START;
        public RouletteProto.SC_SUBS_GAME_STOP_BET sC_SUBS_GAME_STOP_BET;
        public RouletteProto.SC_SUBS_GAME_DEALING sC_SUBS_GAME_DEALING;
        public RouletteProto.SC_SUBS_ROOM_BACKLOBBY sC_SUBS_ROOM_BACKLOBBY;
        public RouletteProto.SC_SUBS_QUERY_HISTORY sC_SUBS_QUERY_HISTORY;
        public RouletteProto.SC_SUBS_QUERY_ROW_HISTORY sC_SUBS_QUERY_ROW_HISTORY;
        /// <summary>
        /// Holds the SC_SUBS_QUERY_HISTORY_Detail body of sub-command 15.
        /// </summary>
        public RouletteProto.SC_SUBS_QUERY_HISTORY_Detail sC_SUBS_QUERY_HISTORY_data;
        public RouletteProto.SC_SUBS_BET_ERROR sC_SUBS_BET_ERROR;
        public RouletteProto.SC_SUBS_QUERY_ROOMLIST sC_SUBS_QUERY_ROOMLIST;

        /// <summary>
        /// Returns object rather than NotifyGameMessage, and null for an unknown subcmd. For
        /// example, subcmd 11 falls to default and yields null, while subcmd 7 gives a message in
        /// which only sC_SUBS_GAME_RESULT is set.
        /// </summary>
        public static object Parse(int subcmd, string privatedata)
        {
            NotifyGameMessage a = new NotifyGameMessage();
            a.type = subcmd;
            switch (subcmd)
            {
                // Each case parses the whole payload as one type. JsonUtility ignores keys that
                // match no field and leaves missing fields at their default values.
                case 1: a.sC_SUBS_SEND_BET = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET>(privatedata); break;
                case 2: a.sC_SUBS_SEND_BET_CONFIRM = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_CONFIRM>(privatedata); break;
                case 3: a.sC_SUBS_SEND_BET_UNDO = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_UNDO>(privatedata); break;
                case 4: a.sC_SUBS_SEND_BET_CLEAR = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_CLEAR>(privatedata); break;
                case 5: a.sC_SUBS_SEND_SAME_GAME = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_SAME_GAME>(privatedata); break;
                case 6: a.sC_SUBS_SEND_BET_2X = JsonUtility.FromJson<RouletteProto.SC_SUBS_SEND_BET_2X>(privatedata); break;
                case 7: a.sC_SUBS_GAME_RESULT = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_RESULET>(privatedata); break;
                case 8: a.sC_SUBS_GAME_START = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_START>(privatedata); break;
                case 9: a.sC_SUBS_GAME_STOP_BET = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_STOP_BET>(privatedata); break;
                case 10: a.sC_SUBS_GAME_DEALING = JsonUtility.FromJson<RouletteProto.SC_SUBS_GAME_DEALING>(privatedata); break;
                case 12: a.sC_SUBS_ROOM_BACKLOBBY = JsonUtility.FromJson<RouletteProto.SC_SUBS_ROOM_BACKLOBBY>(privatedata); break;
                case 13: a.sC_SUBS_QUERY_HISTORY = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_HISTORY>(privatedata); break;
                case 14: a.sC_SUBS_QUERY_ROW_HISTORY = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_ROW_HISTORY>(privatedata); break;
                case 15: a.sC_SUBS_QUERY_HISTORY_data = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_HISTORY_Detail>(privatedata); break;
                case 16: a.sC_SUBS_BET_ERROR = JsonUtility.FromJson<RouletteProto.SC_SUBS_BET_ERROR>(privatedata); break;
                // LobbyManager.SUBS_QUERY_ROOMLIST has to be a constant to serve as a case label,
                // and it must differ from 1-16, since duplicate labels do not compile.
                case LobbyManager.SUBS_QUERY_ROOMLIST: a.sC_SUBS_QUERY_ROOMLIST = JsonUtility.FromJson<RouletteProto.SC_SUBS_QUERY_ROOMLIST>(privatedata); break;
                // The instance already created, with type set, is dropped here, and the caller
                // gets only null.
                default: return null;
            }
            return a;
        }
    }
}
