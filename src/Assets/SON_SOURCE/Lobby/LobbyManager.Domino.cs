/*
 * Room calls used by the domino game: a request to sit down or queue, seat lookups for the player
 * and for members of a room-enter reply, leaving for the lobby, and a parser that turns domino
 * sub-commands into GameEventData.
 */
using UnityEngine;

public partial class LobbyManager
{
    private const string DominoGameId = "5";

    /// <summary>
    /// 在房间列表点了一个房间: 坐下, 没空位就排队; 服务器以进房应答
    /// </summary>
    public void RquestSitDownAndWaitQueue(string gameId, string roomId, int chair)
    {
        // Builds the request and sends it as JSON, with no change to local state.
        ClientProto.CS_CMD_SITDOWN_AND_WAIT_QUEUE req = new ClientProto.CS_CMD_SITDOWN_AND_WAIT_QUEUE();
        req.cmd = (int)ProtoIndexes.CMD_SITDOWN_AND_WAIT_QUEUE;
        req.body = new ClientProto.CS_CMD_SITDOWN_AND_WAIT_QUEUE_body();
        req.body.gameid = gameId;
        req.body.roomid = roomId;
        req.body.chair = chair;
        WsNetMgr.Send(JsonUtility.ToJson(req));
    }

    /// <summary>
    /// 自己在这个房间的座位, 没坐下为 -1: 即 GetSelfChair (多米诺的代码用这个名字)
    /// </summary>
    public int GetMyChairID()
    {
        return GetSelfChair();
    }

    /// <summary>
    /// 进房应答里坐在这个座位的成员, 空座为 null (多米诺两张牌桌的座位表)
    /// </summary>
    public static ClientProto.RoomMember GetMember(ClientProto.SC_CMD_ROOM_ENTER_body body, int chair)
    {
        // A null member list returns null, the same as an empty seat. Otherwise the first member
        // whose chair matches is returned.
        if (body.memberlist != null)
        {
            foreach (ClientProto.RoomMember member in body.memberlist)
            {
                if (member.chair == chair)
                {
                    return member;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 离开房间回大厅
    /// </summary>
    public void SendBackLobby()
    {
        // The request is sent first. The current game and room are then cleared and the home state
        // opens, without waiting for a reply.
        ClientProto.CS_CMD_ROOM_BACKLOBBY req = new ClientProto.CS_CMD_ROOM_BACKLOBBY();
        req.cmd = (int)ProtoIndexes.CMD_ROOM_BACKLOBBY;
        WsNetMgr.Send(JsonUtility.ToJson(req));
        mCurGameId = null;
        mCurRoomId = null;
        MainRoot.ChangeCtrl("CStateHome", false);
    }

    /// <summary>
    /// 多米诺的游戏消息: 子命令和它的消息体
    /// </summary>
    private object ParseDominoMessage(int subcmd, string privatedata)
    {
        GameEventData ev = new GameEventData();
        ev.eventType = subcmd;
        // The sub-command chooses the payload type, and eventType keeps the raw number so
        // listeners know how to cast data. An unlisted sub-command returns null rather than an
        // event with empty data.
        switch ((enRobotCommand)subcmd)
        {
            case enRobotCommand.SEND_HAND_CARD:
                ev.data = JsonUtility.FromJson<DominoProto.SC_SUBS_SEND_HAND_CARD>(privatedata);
                break;
            case enRobotCommand.NOTICE_BET:
                ev.data = JsonUtility.FromJson<DominoProto.SC_SUBS_NOTICE_BET>(privatedata);
                break;
            case enRobotCommand.SEND_BET:
                ev.data = JsonUtility.FromJson<DominoProto.SC_SUBS_SEND_BET>(privatedata);
                break;
            case enRobotCommand.COMP_CARDS_RES:
                ev.data = JsonUtility.FromJson<DominoProto.SC_SUBS_COMP_CARDS_RES>(privatedata);
                break;
            case enRobotCommand.ADD_CHIPS:
                ev.data = JsonUtility.FromJson<DominoProto.SC_SUBS_ADD_CHIPS>(privatedata);
                break;
            case enRobotCommand.SHOW_LAST_CARD:
                ev.data = JsonUtility.FromJson<DominoProto.SC_SUBS_SHOW_LAST_CARD>(privatedata);
                break;
            case enRobotCommand.QUERY_HISTORY:
                ev.data = JsonUtility.FromJson<DominoProto.SC_SUBS_QUERY_HISTORY>(privatedata);
                break;
            default:
                return null;
        }
        return ev;
    }
}
