/*
 * Turns each incoming JSON message into a MessageHead and routes it. Non-heartbeat messages are
 * logged, and a reconnect-login reply clears the sending state. Every message then goes to the
 * callback registered for its cmd. Game messages that carry a gameid also go to the callback for
 * that gameid and subcmd. After that they go through the game's registered parser, whose result is
 * broadcast as the GAME_MESSAGE event. Each receiver gets the same ShadowInfo, holding the raw
 * text and the cmd.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class WsNetMgr
{
    [Serializable]
    private class MessageHead
    {
        public int cmd;
        public int subcmd;
        public MessageHeadBody body;
    }

    [Serializable]
    private class MessageHeadBody
    {
        public string gameid;
        public string privatedata;
    }

    /// <summary>
    /// 把一个游戏的消息 (子命令, privatedata) 转成它的房间读的消息体
    /// </summary>
    public delegate object GameMessageParser(int subcmd, string privatedata);

    /// <summary>
    /// One parser per gameid; registering the same gameid again replaces the earlier parser.
    /// </summary>
    private static Dictionary<string, GameMessageParser> mGameMessageParsers = new Dictionary<string, GameMessageParser>();

    /// <summary>
    /// 这个游戏的消息转成消息体后, 以全局事件 9 (EventKey.GAME_MESSAGE) 发给它的房间
    /// </summary>
    public static void RegisterGameMessageParser(string gameId, GameMessageParser parser)
    {
        mGameMessageParsers[gameId] = parser;
    }

    /// <summary>
    /// 分发收到的消息: 按 cmd 交给注册的监听, 游戏消息再按 gameid + subcmd 分发
    /// </summary>
    private static void _messageHandle(string msg)
    {
        MessageHead head;
        try
        {
            // Malformed JSON makes JsonUtility throw; the message is logged and dropped, so no
            // callback or event fires for it.
            head = JsonUtility.FromJson<MessageHead>(msg);
        }
        catch (Exception e)
        {
            Debug.LogError("Bad message: " + msg + " " + e.Message);
            return;
        }
        ProtoIndexes proto = (ProtoIndexes)head.cmd;
        if (proto != ProtoIndexes.HEARTBEAT)
        {
            Debug.Log("Recv : " + msg);
        }
        if (proto == ProtoIndexes.CS_CMD_RECONNECT_LOGIN)
        {
            // 重连登录已应答
            ClearSendingState();
        }
        // Built once and handed to both the cmd-level and the gameid/subcmd-level callback, so
        // both see the untouched message text.
        ShadowInfo info = new ShadowInfo();
        info.mProto = proto;
        info.mString = msg;

        OnGetServerResponseData callback;
        if (mDicApiMsgCallbackList.TryGetValue(proto, out callback) && callback != null)
        {
            callback(info);
        }
        // Without a body or a gameid, a game message reaches only its cmd-level callback, never a
        // per-game handler or parser.
        if (proto == ProtoIndexes.CMD_GAME_MESSAGE && head.body != null && head.body.gameid != null)
        {
            System.Collections.Generic.Dictionary<int, OnGetServerResponseData> seqList;
            if (mDicLogicTypeMsgCallbackList.TryGetValue(head.body.gameid, out seqList)
                && seqList.TryGetValue(head.subcmd, out callback) && callback != null)
            {
                callback(info);
            }
            GameMessageParser parser;
            if (mGameMessageParsers.TryGetValue(head.body.gameid, out parser))
            {
                // The parser gets the privatedata string as sent by the server, still serialized,
                // and decides the type of object to publish.
                object data = parser(head.subcmd, head.body.privatedata);
                // A parser returns null to suppress the event, for example for a subcmd its room
                // does not handle.
                if (data != null)
                {
                    GlobalEventNotify.GetInstance().Notify(EventKey.GAME_MESSAGE, data);
                }
            }
        }
    }
}
