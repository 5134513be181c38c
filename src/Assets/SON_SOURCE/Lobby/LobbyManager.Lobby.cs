/*
 * Handles lobby-level commands and the step into a room. It registers reply handlers with
 * WsNetMgr, sends requests as JSON, and hands most results on through GlobalEventNotify events or
 * message boxes. A successful room-enter reply stores the body, sets the current game and room ids
 * shared with the other LobbyManager parts, switches the controller to "CStateGame", and opens the
 * room page registered for that game. Broadcast texts are queued here for a broadcast bar to pull
 * later.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class LobbyManager
{
    /// <summary>游戏消息里查询房间列表的子命令</summary>
    public const int SUBS_QUERY_ROOMLIST = 100;

    // 萨弘 (Sakong) 的游戏号与比牌结果的子命令
    private const string SakongGameId = "8";
    /// <summary>
    /// Together with SakongGameId, this picks the one game-specific reply that RegisterLobbyCmd
    /// listens for by game id and subcommand instead of by top-level command.
    /// </summary>
    private const int SakongSubsCompCardsRes = 5;

    // 游戏号 -> 进房后打开的房间页, 各游戏加入自己的
    private static readonly Dictionary<string, string> mGameRootPages = new Dictionary<string, string>();

    /// <summary>
    /// Holds the last quick-seat info reply. It is null until the first reply arrives, and each
    /// reply replaces it.
    /// </summary>
    private ClientProto.SC_CMD_QUICKSEAT_INFO_body mQuickSeatInfo;
    /// <summary>
    /// Starts as an empty string, not null. It is set only through SetCurrentQuickSeatGameType,
    /// because ReqestQuickFastSeatInfo does not record the type it asked for.
    /// </summary>
    private string mQuickSeatGameType = string.Empty;
    /// <summary>
    /// Only a successful room-enter reply sets this. ClearCurrentRoom, LeaveGamePage and the
    /// back-lobby reply clear only the ids, so the last body stays readable after leaving.
    /// </summary>
    private ClientProto.SC_CMD_ROOM_ENTER_body mRoomEnterBody;
    /// <summary>
    /// RspBroadcast appends to this queue, and readers take items from the same instance through
    /// GetBroadcastMsgs.
    /// </summary>
    private Queue<string> mBroadcastMsgs = new Queue<string>();

    /// <summary>
    /// 正在玩的游戏 (大厅中为空)
    /// </summary>
    public string GameName
    {
        // Reads the same field as GetCurrentLobby and IsHotRestart. It is null whenever the
        // current room has been cleared.
        get { return mCurGameId; }
    }

    /// <summary>
    /// Called from Init. Each top-level command here maps to one handler in this class.
    /// </summary>
    private void RegisterLobbyCmd()
    {
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_ROOM_ENTER, RspRoomEnter);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_ROOM_BACKLOBBY, RspRoomBackLobby);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_QUICKSEAT_INFO, RspQuickSeatInfo);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_QUERY_JACKPOT_WINLIST, RspJackpotWinList);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_CHANGE_PASSWORD, RspChangePassword);
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_BROADCAST, RspBroadcast);
        WsNetMgr.RegisterLogicTypeResponseListener(SakongGameId, SakongSubsCompCardsRes, OnSubsCompCardsRes);
    }

    /// <summary>
    /// 进房后打开的房间页
    /// </summary>
    public static void AddGameRootPage(string gameId, string pageKey)
    {
        // Indexer assignment, so a later call for the same gameId replaces the page. This bare-id
        // key is the fallback that RspRoomEnter checks second.
        mGameRootPages[gameId] = pageKey;
    }

    /// <summary>
    /// 这个档次的房间打开另一个房间页
    /// </summary>
    public static void AddGameRootPage(string gameId, int roomType, string pageKey)
    {
        // The key joins id and type with a colon. For example, gameId "4" with roomType 2 gives
        // "4:2", which RspRoomEnter prefers over the bare "4" entry.
        mGameRootPages[gameId + ":" + roomType] = pageKey;
    }

    /// <summary>
    /// Returns null before the first successful room enter.
    /// </summary>
    public ClientProto.SC_CMD_ROOM_ENTER_body GetRoomEnterBody()
    {
        return mRoomEnterBody;
    }

    /// <summary>
    /// The room list query does not use a top-level command. It goes inside CMD_GAME_MESSAGE,
    /// addressed by game id plus subcommand SUBS_QUERY_ROOMLIST, with a JSON payload.
    /// </summary>
    public void QueryGameRoomList(string gameId, int roomType)
    {
        ClientProto.CS_SUBS_QUERY_ROOMLIST query = new ClientProto.CS_SUBS_QUERY_ROOMLIST();
        query.roomType = roomType;
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, gameId, SUBS_QUERY_ROOMLIST, JsonUtility.ToJson(query));
    }

    private void RspRoomEnter(ShadowInfo info)
    {
        ClientProto.SC_CMD_ROOM_ENTER res = info.Parse<ClientProto.SC_CMD_ROOM_ENTER>();
        // On failure nothing is stored, and the current game and room ids keep whatever they held
        // before.
        if (!res.body.result)
        {
            GameManager.ShowMessage(res.body.errmsg, GameManager.MessageType.enType_Box);
            return;
        }
        mRoomEnterBody = res.body;
        mCurGameId = res.body.gameid;
        mCurRoomId = res.body.roomid;
        // The controller state changes before the page lookup, so it has already switched even
        // when no page is found.
        MainRoot.ChangeCtrl("CStateGame", false);
        string page;
        // The typed key is tried first. For game "4" with roomtype 2, "4:2" is checked, then "4".
        // A null roomInfo skips straight to the bare-id key.
        if ((res.body.roomInfo != null && mGameRootPages.TryGetValue(mCurGameId + ":" + res.body.roomInfo.roomtype, out page))
            || mGameRootPages.TryGetValue(mCurGameId, out page))
        {
            // ROOM_ENTER is sent only if the page was already open before Show. A page opened
            // fresh here gets no event and has to read GetRoomEnterBody itself, as UIGame5Root
            // does in Start.
            bool wasOpen = MLPanelMgr.IsOpen(page);
            MLPanelMgr.Show(page, false);
            if (wasOpen)
            {
                GlobalEventNotify.GetInstance().Notify(EventKey.ROOM_ENTER, mRoomEnterBody);
            }
        }
        else
        {
            // Nothing is opened here, although the ids are already set and the state is already
            // "CStateGame".
            Debug.LogError("no room page for game " + mCurGameId);
        }
    }

    #region quick seat

    public ClientProto.SC_CMD_QUICKSEAT_INFO_body GetQuickSeatInfo()
    {
        return mQuickSeatInfo;
    }

    public string GetCurrentQuickSeatGameType()
    {
        return mQuickSeatGameType;
    }

    public void SetCurrentQuickSeatGameType(string gameType)
    {
        mQuickSeatGameType = gameType;
    }

    /// <summary>
    /// The reply arrives in RspQuickSeatInfo. This call does not set mQuickSeatGameType.
    /// </summary>
    public void ReqestQuickFastSeatInfo(string gameType)
    {
        ClientProto.CS_CMD_QUICKSEAT_INFO req = new ClientProto.CS_CMD_QUICKSEAT_INFO();
        req.cmd = (int)ProtoIndexes.CMD_QUICKSEAT_INFO;
        req.body = new ClientProto.CS_CMD_QUICKSEAT_INFO_body();
        req.body.gameid = gameType;
        WsNetMgr.Send(JsonUtility.ToJson(req));
    }

    private void RspQuickSeatInfo(ShadowInfo info)
    {
        // Each reply overwrites the stored body, and listeners receive that same object.
        mQuickSeatInfo = info.Parse<ClientProto.SC_CMD_QUICKSEAT_INFO>().body;
        GlobalEventNotify.GetInstance().Notify(EventKey.QUICKSEAT_INFO, mQuickSeatInfo);
    }

    /// <summary>
    /// 按档次, 人数, 快慢找桌子; 服务器以进房应答
    /// </summary>
    public void QuickSeat(string gameId, int roomType, int maxPlayer, int isFast)
    {
        ClientProto.CS_CMD_QUICKSEAT req = new ClientProto.CS_CMD_QUICKSEAT();
        req.cmd = (int)ProtoIndexes.CMD_QUICKSEAT;
        req.body = new ClientProto.CS_CMD_QUICKSEAT_body();
        req.body.gameid = gameId;
        req.body.roomType = roomType;
        req.body.maxPlayer = maxPlayer;
        req.body.isFast = isFast;
        WsNetMgr.Send(JsonUtility.ToJson(req));
    }

    #endregion

    /// <summary>
    /// Only sends the request. The list reaches listeners as a JACKPOT_WINLIST event from
    /// RspJackpotWinList.
    /// </summary>
    public void GetJackpotWinList(string gameId)
    {
        ClientProto.CS_CMD_QUERY_JACKPOT_WINLIST req = new ClientProto.CS_CMD_QUERY_JACKPOT_WINLIST();
        req.cmd = (int)ProtoIndexes.CMD_QUERY_JACKPOT_WINLIST;
        req.body = new ClientProto.CS_CMD_QUERY_JACKPOT_WINLIST_body();
        req.body.gameid = gameId;
        WsNetMgr.Send(JsonUtility.ToJson(req));
    }

    private void RspJackpotWinList(ShadowInfo info)
    {
        // Listeners get the parsed reply wrapped in the info field of a GCRspQueryJackpotWinList,
        // not the raw reply.
        ClientProto.GCRspQueryJackpotWinList rsp = new ClientProto.GCRspQueryJackpotWinList();
        rsp.info = info.Parse<ClientProto.SC_CMD_QUERY_JACKPOT_WINLIST>();
        GlobalEventNotify.GetInstance().Notify(EventKey.JACKPOT_WINLIST, rsp);
    }

    /// <summary>
    /// Both passwords go into the JSON body exactly as passed. RspChangePassword handles the reply.
    /// </summary>
    public void SendCmd_ChangePassword(string oldPassword, string newPassword)
    {
        ClientProto.CS_CMD_CHANGE_PASSWORD req = new ClientProto.CS_CMD_CHANGE_PASSWORD();
        req.cmd = (int)ProtoIndexes.CMD_CHANGE_PASSWORD;
        req.body = new ClientProto.CS_CMD_CHANGE_PASSWORD_body();
        req.body.oldPassword = oldPassword;
        req.body.newPassword = newPassword;
        WsNetMgr.Send(JsonUtility.ToJson(req));
    }

    private void RspChangePassword(ShadowInfo info)
    {
        // Success shows a localized tip. Failure shows the server's errmsg in a box.
        ClientProto.SC_CMD_RESULT res = info.Parse<ClientProto.SC_CMD_RESULT>();
        if (res.body.result)
        {
            GameManager.ShowMessage(LocManager.GetInstance().GetString(LocKey.KEY_PROFILE_PASSWORD_OK), GameManager.MessageType.enType_Tip);
        }
        else
        {
            GameManager.ShowMessage(res.body.errmsg, GameManager.MessageType.enType_Box);
        }
    }

    /// <summary>
    /// 待播放的广播 (广播条逐条取出)
    /// </summary>
    public Queue<string> GetBroadcastMsgs()
    {
        // Returns the live queue itself, so readers dequeue directly from the lobby's store.
        return mBroadcastMsgs;
    }

    private void RspBroadcast(ShadowInfo info)
    {
        ClientProto.SC_CMD_BROADCAST res = info.Parse<ClientProto.SC_CMD_BROADCAST>();
        // Null or empty texts are dropped, so this handler never queues an empty line.
        if (!string.IsNullOrEmpty(res.body.msg))
        {
            mBroadcastMsgs.Enqueue(res.body.msg);
        }
    }
}
