using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 机台列表页 (Joker Poker 30, Nostrum Gems 25): 开着时按游戏号查询机台列表 (子命令 100), 应答来了清掉旧行, 页面排出每台一行
/// </summary>
public abstract class UIMachineListPage : MonoBehaviour
{
    [SerializeField]
    private Transform mContent;

    [SerializeField]
    private Button mBackButton;

    private void OnEnable()
    {
        mBackButton.onClick.AddListener(OnBackClick);
        // The listener is registered before the query is sent, so the reply cannot arrive unheard.
        WsNetMgr.RegisterLogicTypeResponseListener(ListGameId(), LobbyManager.SUBS_QUERY_ROOMLIST, OnRoomList);
        LobbyManager.GetInstance().QueryGameRoomList(ListGameId(), (int)RoomType.enRoomType_Smallest);
    }

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnBackClick);
        WsNetMgr.UnRegisterLogicTypeResponseListener(ListGameId(), LobbyManager.SUBS_QUERY_ROOMLIST, OnRoomList);
    }

    private void OnRoomList(ShadowInfo info)
    {
        ClientProto.SC_CMD_GAME_MESSAGE msg = info.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
        // Destroy takes effect at the end of the frame. Iterating while destroying is allowed, and
        // the old rows are still children while ShowRooms runs.
        foreach (Transform child in mContent)
        {
            Destroy(child.gameObject);
        }
        ShowRooms(msg.body.privatedata);
    }

    /// <summary>一台机器的行: 行预制体的复制, 以台号为名</summary>
    protected T AddRow<T>(T prefab, int roomId) where T : Component
    {
        T row = Instantiate(prefab, mContent);
        // Each row is named by its room id.
        row.name = roomId.ToString();
        row.gameObject.SetActive(true);
        return row;
    }

    /// <summary>
    /// This one id keys both the listener and the query.
    /// </summary>
    protected abstract string ListGameId();

    /// <summary>应答 (privatedata) 的每台机器排一行</summary>
    protected abstract void ShowRooms(string privatedata);

    protected abstract void OnBackClick();
}
