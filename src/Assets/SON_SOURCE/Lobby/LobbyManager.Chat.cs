/*
 * Room chat for LobbyManager. The emoji and phrase tables load once from a Resources JSON file and
 * are filtered by game id for each game's chat page. SendChatLink sends a chat message as JSON.
 * RspChat, registered for CMD_CHAT by RegisterChatCmd, passes incoming chat on as the global CHAT
 * event.
 */
using System;
using System.Collections.Generic;
using LMGame;
using UnityEngine;

/// <summary>
/// 房间里的聊天: 各游戏聊天页的表情与短语 (数据文件 Resources/Data/Chat.json, 按游戏号), 发送, 以及把服务器转来的聊天交给房间
/// </summary>
public partial class LobbyManager
{
    /// <summary>聊天内容的类型: 表情 (内容为表情名), 文字</summary>
    public const int CHAT_TYPE_TEXT = 1;
    public const int CHAT_TYPE_EMOJ = 3;

    private const string ChatDataPath = "Data/Chat";

    [Serializable]
    private class ChatData
    {
        public List<ChatEmojItem> emojs;
        public List<ChatCommonItem> commons;
    }

    /// <summary>
    /// Filled on the first GetChatData call and kept afterwards.
    /// </summary>
    private ChatData mChatData;

    private void RegisterChatCmd()
    {
        WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_CHAT, RspChat);
    }

    private ChatData GetChatData()
    {
        if (mChatData == null)
        {
            // JsonUtility matches the file's keys to the emojs and commons field names.
            mChatData = JsonUtility.FromJson<ChatData>(Resources.Load<TextAsset>(ChatDataPath).text);
        }
        return mChatData;
    }

    /// <summary>
    /// 这个游戏的聊天页列出的表情
    /// </summary>
    public List<ChatEmojItem> GetChatEmojList(string gameId)
    {
        // FindAll returns a new list, which is empty when no item has this game id. Ids are
        // compared as exact strings.
        return GetChatData().emojs.FindAll(item => item.mGameId == gameId);
    }

    /// <summary>
    /// 这个游戏的聊天页列出的短语
    /// </summary>
    public List<ChatCommonItem> GetChatComList(string gameId)
    {
        return GetChatData().commons.FindAll(item => item.mGameId == gameId);
    }

    /// <summary>
    /// 在所在的房间发一个表情 (text 为表情名) 或一句短语
    /// </summary>
    public void SendChatLink(bool isEmoji, string text)
    {
        ClientProto.CS_CMD_CHAT req = new ClientProto.CS_CMD_CHAT();
        req.cmd = (int)ProtoIndexes.CMD_CHAT;
        req.body = new ClientProto.CS_CMD_CHAT_body();
        req.body.content = new ClientProto.ChatContent();
        // An emoji message sends the emoji name as content with type 3, and a phrase uses type 1.
        req.body.content.type = isEmoji ? CHAT_TYPE_EMOJ : CHAT_TYPE_TEXT;
        req.body.content.tent = text;
        WsNetMgr.Send(JsonUtility.ToJson(req));
    }

    /// <summary>
    /// 房间里某人的聊天: 全局事件 EventKey.CHAT 交给开着的房间, 由它显示在说话人的座位上
    /// </summary>
    private void RspChat(ShadowInfo info)
    {
        GlobalEventNotify.GetInstance().Notify(EventKey.CHAT, info.Parse<ClientProto.SC_CMD_CHAT>());
    }
}
