using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 多米诺的房间列表: 按档次查询, 每个房间一行 (UIRoomDuominoPageItem)
/// </summary>
public class UIRoomDuominoPage : MonoBehaviour
{
    [Serializable]
    public class Room
    {
        public string roomId;
        public int roomtype;
        public int playerNum;
        public int seatNum;
        public long blinder;
        public long minCoin;
        public long maxCoin;
        public bool isFast;
    }

    /// <summary>
    /// 房间列表应答 (游戏消息子命令 100) 的 privatedata
    /// </summary>
    [Serializable]
    public class RoomList
    {
        public Room[] rooms;
    }

    [SerializeField]
    private Button[] mRoomTypeTabs;
    [SerializeField]
    private Transform mRoomListRoot;
    [SerializeField]
    private GameObject mRoomItemPrefab;
    [SerializeField]
    private Button mBackButton;

    private string mGameId = string.Empty;

    public void Init(string gameId)
    {
        mGameId = gameId;
        // Listens for room-list replies for this game id. OnDestroy unregisters with mGameId, so
        // it must not change after Init.
        WsNetMgr.RegisterLogicTypeResponseListener(mGameId, LobbyManager.SUBS_QUERY_ROOMLIST, OnRoomList);
        for (int i = 0; i < mRoomTypeTabs.Length; i++)
        {
            // Tab i maps to enRoomType_Smallest + i, so the tab order in the inspector must follow
            // the RoomType order.
            RoomType roomType = RoomType.enRoomType_Smallest + i;
            mRoomTypeTabs[i].GetComponentInChildren<Text>().text = UITools.GetRoomTypeName(roomType);
            // roomType is declared inside the loop, so each lambda keeps its own value. Capturing
            // i would make every tab query with the final value.
            mRoomTypeTabs[i].onClick.AddListener(() => QueryRoomList(roomType));
        }
        // The first tab's list is requested at once. Calling Init again would add the tab
        // listeners and the reply listener a second time.
        QueryRoomList(RoomType.enRoomType_Smallest);
    }

    private void OnEnable()
    {
        mBackButton.onClick.AddListener(OnBackClick);
    }

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnBackClick);
    }

    private void OnDestroy()
    {
        WsNetMgr.UnRegisterLogicTypeResponseListener(mGameId, LobbyManager.SUBS_QUERY_ROOMLIST, OnRoomList);
    }

    private void QueryRoomList(RoomType roomType)
    {
        LobbyManager.GetInstance().QueryGameRoomList(mGameId, (int)roomType);
    }

    private void OnRoomList(ShadowInfo info)
    {
        ClientProto.SC_CMD_GAME_MESSAGE msg = info.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
        RoomList list = JsonUtility.FromJson<RoomList>(msg.body.privatedata);
        // Destroy takes effect at the end of the frame, so removing children while iterating does
        // not skip any.
        foreach (Transform child in mRoomListRoot)
        {
            Destroy(child.gameObject);
        }
        foreach (Room room in list.rooms)
        {
            GameObject item = Instantiate(mRoomItemPrefab, mRoomListRoot);
            // The row is named after the room id.
            item.name = room.roomId;
            item.SetActive(true);
            item.GetComponent<UIRoomDuominoPageItem>().Init(mGameId, room);
        }
    }

    private void OnBackClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.CloseClick);
        MLPanelMgr.Close(MLPanelMgr.DominoRoomList);
    }
}
