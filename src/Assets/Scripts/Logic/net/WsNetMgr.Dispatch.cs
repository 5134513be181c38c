using System;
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
    }

    /// <summary>
    /// 分发收到的消息: 按 cmd 交给注册的监听, 游戏消息再按 gameid + subcmd 分发
    /// </summary>
    private static void _messageHandle(string msg)
    {
        MessageHead head;
        try
        {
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
        ShadowInfo info = new ShadowInfo();
        info.mProto = proto;
        info.mString = msg;

        OnGetServerResponseData callback;
        if (mDicApiMsgCallbackList.TryGetValue(proto, out callback) && callback != null)
        {
            callback(info);
        }
        if (proto == ProtoIndexes.CMD_GAME_MESSAGE && head.body != null && head.body.gameid != null)
        {
            System.Collections.Generic.Dictionary<int, OnGetServerResponseData> seqList;
            if (mDicLogicTypeMsgCallbackList.TryGetValue(head.body.gameid, out seqList)
                && seqList.TryGetValue(head.subcmd, out callback) && callback != null)
            {
                callback(info);
            }
        }
    }
}
