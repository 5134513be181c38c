using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Joker Poker (30) 的机台列表: 每行一台 (UIRoomFivePageItem), 按服务器的列表 (子命令 100) 排出
/// </summary>
public class UIRoomFivePage : MonoBehaviour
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
    private Transform mContent;

    [SerializeField]
    private UIRoomFivePageItem mItemPrefab;

    [SerializeField]
    private Button mBackButton;

    private static List<RoomItem> mRoomItems = new List<RoomItem>();

    /// <summary>
    /// 列表里这台机器 (没有为 null)
    /// </summary>
    public static RoomItem GetRoomItem(int roomId)
    {
        return mRoomItems.Find(item => item.RoomId == roomId);
    }

    private void OnEnable()
    {
        mBackButton.onClick.AddListener(OnBackClick);
        WsNetMgr.RegisterLogicTypeResponseListener(GameId, LobbyManager.SUBS_QUERY_ROOMLIST, OnRoomList);
        LobbyManager.GetInstance().QueryGameRoomList(GameId, (int)RoomType.enRoomType_Smallest);
    }

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnBackClick);
        WsNetMgr.UnRegisterLogicTypeResponseListener(GameId, LobbyManager.SUBS_QUERY_ROOMLIST, OnRoomList);
    }

    private void OnRoomList(ShadowInfo info)
    {
        ClientProto.SC_CMD_GAME_MESSAGE msg = info.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
        JokerPokerProto.SC_SUBS_QUERY_ROOMLIST list = JsonUtility.FromJson<JokerPokerProto.SC_SUBS_QUERY_ROOMLIST>(msg.body.privatedata);
        foreach (Transform child in mContent)
        {
            Destroy(child.gameObject);
        }
        mRoomItems = new List<RoomItem>(list.roomList ?? new RoomItem[0]);
        foreach (RoomItem item in mRoomItems)
        {
            UIRoomFivePageItem row = Instantiate(mItemPrefab, mContent);
            row.name = item.RoomId.ToString();
            row.gameObject.SetActive(true);
            row.InitItem(int.Parse(GameId), item);
        }
    }

    private void OnBackClick()
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.CloseClick);
        MLPanelMgr.Close(MLPanelMgr.RoomFive);
    }
}
