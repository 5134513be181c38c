using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Joker Poker (30) 的机台列表: 每行一台 (UIRoomFivePageItem), 按服务器的列表 (子命令 100) 排出
/// </summary>
public class UIRoomFivePage : UIMachineListPage
{
    public const string GameId = "30";

    /// <summary>机台上中过的大奖: t 1 自己, 0 别人, 2 不显示; c 牌型</summary>
    [Serializable]
    public class RoomRecord
    {
        public int t;
        public int c;
    }

    /// <summary>一台机器: 台号, 正在玩的人 (没人为空), 钱, 大奖记录</summary>
    [Serializable]
    public class RoomItem
    {
        public int RoomId;
        public string PlayerName;
        public long Money;
        public RoomRecord[] Records = new RoomRecord[0];
    }

    [SerializeField]
    private UIRoomFivePageItem mItemPrefab;

    /// <summary>
    /// Static, so it outlives the page and is shared by every instance. GetRoomItem reads whichever
    /// list was shown last.
    /// </summary>
    private static List<RoomItem> mRoomItems = new List<RoomItem>();

    /// <summary>
    /// 列表里这台机器 (没有为 null)
    /// </summary>
    public static RoomItem GetRoomItem(int roomId)
    {
        // Returns the first match, or null if the id is missing or no list has arrived yet.
        return mRoomItems.Find(item => item.RoomId == roomId);
    }

    protected override string ListGameId()
    {
        return GameId;
    }

    protected override void ShowRooms(string privatedata)
    {
        JokerPokerProto.SC_SUBS_QUERY_ROOMLIST list = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_ROOMLIST>(privatedata);
        // The whole list is replaced. A null roomList becomes an empty list.
        mRoomItems = new List<RoomItem>(list.roomList ?? new RoomItem[0]);
        foreach (RoomItem item in mRoomItems)
        {
            // Each row keeps a reference to the same RoomItem object held in mRoomItems.
            AddRow(mItemPrefab, item.RoomId).InitItem(int.Parse(GameId), item);
        }
    }

    protected override void OnBackClick()
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.CloseClick);
        MLPanelMgr.Close(MLPanelMgr.RoomFive);
    }
}
