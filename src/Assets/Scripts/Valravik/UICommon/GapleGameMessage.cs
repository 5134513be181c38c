/*
 * Turns one raw game message into a typed object. Parse takes the subcommand and its JSON text and
 * uses Unity's JsonUtility to fill only the field that matches the subcommand. It then copies that
 * payload's logicSeq to the top, so callers can read the sequence without knowing the payload
 * type. Subcommands without a case get null instead of a message, and this is what keeps them away
 * from the table.
 */
using UnityEngine;
using GAPLEProto;

namespace Valravik
{
    /// <summary>
    /// 加扎普的一条游戏消息: 子命令, 逻辑序号, 以及按子命令解析出的内容 (每个子命令一个字段)
    /// </summary>
    public class GapleGameMessage
    {
        /// <summary>
        /// Tells which payload field is set; all the other payload fields stay null.
        /// </summary>
        public int subcmd;
        public int logicSeq;
        public SC_SUBS_GAME_START gameStart;
        public SC_SUBS_NOTICE_PLAY noticePlay;
        public SC_SUBS_PUT_CARD putCard;
        public SC_SUBS_PASS pass;
        public SC_SUBS_COMP_CARDS_RES compCardsRes;
        public SC_SUBS_ROBOT robot;
        public SC_SUBS_ROOM_BACKLOBBY backLobby;
        public SC_SUBS_STANDUP standUp;
        public SC_SUBS_SITDOWN sitDown;

        /// <summary>
        /// WsNetMgr 的游戏消息解析: 不认识的子命令 (如桌子列表) 不发给牌桌
        /// </summary>
        public static object Parse(int subcmd, string privatedata)
        {
            GapleGameMessage msg = new GapleGameMessage();
            msg.subcmd = subcmd;
            // The int is cast to ProtoIndexes only for matching; any value without a case falls to
            // default.
            switch ((ProtoIndexes)subcmd)
            {
                case ProtoIndexes.GAPLE_SUBS_GAME_START:
                    msg.gameStart = JsonUtility.FromJson<SC_SUBS_GAME_START>(privatedata);
                    msg.logicSeq = msg.gameStart.logicSeq;
                    break;
                case ProtoIndexes.GAPLE_SUBS_NOTICE_PLAY:
                    msg.noticePlay = JsonUtility.FromJson<SC_SUBS_NOTICE_PLAY>(privatedata);
                    msg.logicSeq = msg.noticePlay.logicSeq;
                    break;
                case ProtoIndexes.GAPLE_SUBS_PUT_CARD:
                    msg.putCard = JsonUtility.FromJson<SC_SUBS_PUT_CARD>(privatedata);
                    msg.logicSeq = msg.putCard.logicSeq;
                    break;
                case ProtoIndexes.GAPLE_SUBS_PASS:
                    msg.pass = JsonUtility.FromJson<SC_SUBS_PASS>(privatedata);
                    msg.logicSeq = msg.pass.logicSeq;
                    break;
                case ProtoIndexes.GAPLE_SUBS_COMP_CARDS_RES:
                    msg.compCardsRes = JsonUtility.FromJson<SC_SUBS_COMP_CARDS_RES>(privatedata);
                    msg.logicSeq = msg.compCardsRes.logicSeq;
                    break;
                case ProtoIndexes.GAPLE_SUBS_ROBOT:
                    msg.robot = JsonUtility.FromJson<SC_SUBS_ROBOT>(privatedata);
                    msg.logicSeq = msg.robot.logicSeq;
                    break;
                case ProtoIndexes.GAPLE_SUBS_ROOM_BACKLOBBY:
                    msg.backLobby = JsonUtility.FromJson<SC_SUBS_ROOM_BACKLOBBY>(privatedata);
                    msg.logicSeq = msg.backLobby.logicSeq;
                    break;
                case ProtoIndexes.GAPLE_SUBS_STANDUP:
                    msg.standUp = JsonUtility.FromJson<SC_SUBS_STANDUP>(privatedata);
                    msg.logicSeq = msg.standUp.logicSeq;
                    break;
                case ProtoIndexes.GAPLE_SUBS_SITDOWN:
                    msg.sitDown = JsonUtility.FromJson<SC_SUBS_SITDOWN>(privatedata);
                    msg.logicSeq = msg.sitDown.logicSeq;
                    break;
                // The result is therefore either null or a message with exactly one payload set.
                // It is typed as object, so callers cast it to GapleGameMessage.
                default:
                    return null;
            }
            return msg;
        }
    }
}
