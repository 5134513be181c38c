using System;
using UnityEngine;

/// <summary>
/// Nostrum Gems (25) 的机台列表: 老虎机大厅打开它; 每行一台 (UIRoom25PageItem), 按服务器的列表 (子命令 100) 排出,
/// 空的可以加入, 有人在玩的可以观看; 返回回到大厅的游戏列表
/// </summary>
public class UIRoom25Page : UIMachineListPage
{
    public const string GameId = "25";

    /// <summary>一台机器: 台号, 正在玩的人 (空着为空)</summary>
    [Serializable]
    public class Room
    {
        public int roomId;
        public string playerName;

        /// <summary>台号</summary>
        public int RoomNo
        {
            get { return roomId; }
        }

        /// <summary>空着, 可以加入</summary>
        public bool IsFree
        {
            // A null or empty name both count as free.
            get { return string.IsNullOrEmpty(playerName); }
        }

        /// <summary>正在玩的人</summary>
        public string PlayerName
        {
            get { return playerName; }
        }
    }

    /// <summary>机台列表的应答</summary>
    [Serializable]
    public class RoomList
    {
        public Room[] roomList;
    }

    [SerializeField]
    private UIRoom25PageItem mItemPrefab;

    protected override string ListGameId()
    {
        return GameId;
    }

    protected override void ShowRooms(string privatedata)
    {
        // The ?? below turns a null roomList into zero rows.
        RoomList list = JsonUtility.FromJson<RoomList>(privatedata);
        foreach (Room room in list.roomList ?? new Room[0])
        {
            UIRoom25PageItem row = AddRow(mItemPrefab, room.roomId);
            row.Init();
            // GameId is the string constant above, parsed to int for the row's enter request.
            row.SetData(int.Parse(GameId), room);
        }
    }

    protected override void OnBackClick()
    {
        // If the slot-machine hall instance is gone, back does nothing.
        if (UIRoomSlotMachine.GetInstance() != null)
        {
            UIRoomSlotMachine.GetInstance().ReturnToGameList();
        }
    }
}
