/*
 * Sets up game "4". It registers the game's root page and message parser plus the sit-down and
 * jackpot-pool replies. The player's own seat is found by matching the logged-in account id
 * against the member list in the stored room-enter body. Sit-down replies edit that list in place,
 * so later lookups see the new seat.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 德州 (游戏 4): 房间页, 游戏消息, 坐下的应答, 彩金池, 自己的座位
/// </summary>
public partial class LobbyManager
{
    private const string TexasGameId = "4";

    private void RegisterTexas()
    {
        // Uses the bare-id key, so every room type of this game opens Game4Root unless a typed key
        // is added.
        AddGameRootPage(TexasGameId, MLPanelMgr.Game4Root);
        WsNetMgr.RegisterGameMessageParser(TexasGameId, Game4Message.Parse);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CS_CMD_ROOM_SITDOWN, RspRoomSitDown);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_QUERY_JACKPOT_POOL, RspJackpotPool);
    }

    /// <summary>
    /// 自己在所在房间的座位, 没坐下时为 -1
    /// </summary>
    public int GetSelfChair()
    {
        ClientProto.RoomMember me = GetSelfMember();
        // For example, if the player's member entry has chair 2, this returns 2. With no room body
        // or no matching entry, it returns -1.
        return me != null ? me.chair : -1;
    }

    /// <summary>
    /// 所在房间的成员里的自己, 不在其中时为 null
    /// </summary>
    public ClientProto.RoomMember GetSelfMember()
    {
        if (mRoomEnterBody != null && mRoomEnterBody.memberlist != null)
        {
            foreach (ClientProto.RoomMember member in mRoomEnterBody.memberlist)
            {
                // The first member whose id equals the logged-in account's id is returned.
                if (member.id == LoginManager.GetInstance().GetAccountBaseInfo().id)
                {
                    return member;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// 有人坐下 (自己或别人): 记进房间成员, 全局事件 EventKey.ROOM_DATA_CHANGE 让房间刷新座位
    /// </summary>
    private void RspRoomSitDown(ShadowInfo info)
    {
        ClientProto.SC_CMD_ROOM_SITDOWN res = info.Parse<ClientProto.SC_CMD_ROOM_SITDOWN>();
        if (!res.body.result)
        {
            GameManager.ShowMessage(res.body.errmsg, GameManager.MessageType.enType_Tip);
            return;
        }
        // The array is copied into a list so entries can be removed and added, and then it is
        // stored back as a new array.
        List<ClientProto.RoomMember> members = new List<ClientProto.RoomMember>(mRoomEnterBody.memberlist);
        // Removes any old entry for the same player and any member in the same chair. For example,
        // if player 10 sits in chair 3, their previous seat and whoever held chair 3 are both
        // dropped, which keeps one entry per id and per chair.
        members.RemoveAll(m => m.id == res.body.member.id || m.chair == res.body.member.chair);
        members.Add(res.body.member);
        mRoomEnterBody.memberlist = members.ToArray();
        // Listeners get the reply body, not the updated member list.
        GlobalEventNotify.GetInstance().Notify(EventKey.ROOM_DATA_CHANGE, res.body);
    }

    /// <summary>
    /// 查询所在游戏的彩金池
    /// </summary>
    public void QueryJackpotPool()
    {
        ClientProto.CS_CMD_QUERY_JACKPOT_POOL req = new ClientProto.CS_CMD_QUERY_JACKPOT_POOL();
        req.cmd = (int)ProtoIndexes.CMD_QUERY_JACKPOT_POOL;
        req.body = new ClientProto.CS_CMD_QUERY_JACKPOT_POOL_body();
        // Uses the current game id. When not in a room, the request carries a null gameid.
        req.body.gameid = mCurGameId;
        WsNetMgr.Send(JsonUtility.ToJson(req));
    }

    private void RspJackpotPool(ShadowInfo info)
    {
        ClientProto.SC_CMD_QUERY_JACKPOT_POOL res = info.Parse<ClientProto.SC_CMD_QUERY_JACKPOT_POOL>();
        // Listeners receive only the jackpot value, not the whole reply.
        GlobalEventNotify.GetInstance().Notify(EventKey.JACKPOT_POOL, res.body.jackpot);
    }
}
