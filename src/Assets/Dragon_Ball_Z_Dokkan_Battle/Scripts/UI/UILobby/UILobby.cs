/*
 * Runs the lobby screen: on Awake it registers itself as Instance and builds one carousel item per
 * game in the login game list, named by game id. Start shows any leave reason left by the last
 * room and reopens the room list of a game that asked to come back to it. ChangeLobby sends each
 * game id to the page or request that game uses. Button handlers are added in OnEnable and removed
 * in OnDisable, so toggling the object never stacks them.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 大厅: 玩家信息, 网络信号, 游戏轮播, 快速入座, 彩金名单, 广播, 银行, 商店, 教程
/// </summary>
public class UILobby : MonoBehaviour
{
    public static UILobby Instance { get; private set; }

    [SerializeField]
    private UIPlayerInfo mPlayerInfo;

    [SerializeField]
    private UINetPing mNetPing;

    [SerializeField]
    private InfiniteLoopView mLoopView;

    [SerializeField]
    private GameObject mGameItemPrefab;

    [SerializeField]
    private Button mTexasQuickSeatButton;

    [SerializeField]
    private Button mDominoQuickSeatButton;

    [SerializeField]
    private Button mJackpotButton;

    [SerializeField]
    private UIBroadcastForVertical mBroadcast;

    [SerializeField]
    private Button mCashierButton;

    [SerializeField]
    private Button mStoreButton;

    [SerializeField]
    private Button mTutorialButton;

    // ChangeLobby 打开的房间列表页

    private void Awake()
    {
        // Cleared in OnDestroy only while it still points at this lobby.
        Instance = this;
        // 大厅的广播条播放发给所有人的广播
        mBroadcast.mCurGameId = "0";
        ClientProto.SC_CMD_GAMELIST_body gameList = LoginManager.GetInstance().GetGameListBody();
        // With no game list, or a null list inside it, the carousel stays empty.
        if (gameList != null && gameList.gamelist != null)
        {
            foreach (ClientProto.GameDefineInfo game in gameList.gamelist)
            {
                GameObject go = Instantiate(mGameItemPrefab, mLoopView.transform);
                // Each item's object name is the game id, so an item can be told apart by id.
                go.name = game.gameid;
                go.SetActive(true);
                go.GetComponent<InfiniteLoopViewItem>().SetName(game.name);
            }
        }
    }

    /// <summary>
    /// 从房间回到大厅: 显示离开的原因, 重开离开的那个游戏的房间列表页
    /// </summary>
    private void Start()
    {
        string reason = LobbyManager.GetInstance().GetBackLobbyReason();
        if (!string.IsNullOrEmpty(reason))
        {
            // The reason is cleared before it is shown, so it appears only once.
            LobbyManager.GetInstance().SetBackLobbyReason(string.Empty);
            GameManager.ShowMessage(reason, GameManager.MessageType.enType_Box);
        }
        // A room that set enFunc_SevenPage before leaving gets its room list reopened; the flag is
        // reset first so it fires only once.
        if (GameManager.GetInstance().GetCurFunc() == GameFunc.enFunc_SevenPage)
        {
            GameManager.GetInstance().SetCurFunc(GameFunc.enFunc_Default);
            ChangeLobby("6");
        }
    }

    private void OnEnable()
    {
        mTexasQuickSeatButton.onClick.AddListener(OnTexasQuickSeatClick);
        mDominoQuickSeatButton.onClick.AddListener(OnDominoQuickSeatClick);
        mJackpotButton.onClick.AddListener(OnJackpotClick);
        mCashierButton.onClick.AddListener(OnCashierClick);
        mStoreButton.onClick.AddListener(OnStoreClick);
        mTutorialButton.onClick.AddListener(OnTutorialClick);
    }

    private void OnDisable()
    {
        mTexasQuickSeatButton.onClick.RemoveListener(OnTexasQuickSeatClick);
        mDominoQuickSeatButton.onClick.RemoveListener(OnDominoQuickSeatClick);
        mJackpotButton.onClick.RemoveListener(OnJackpotClick);
        mCashierButton.onClick.RemoveListener(OnCashierClick);
        mStoreButton.onClick.RemoveListener(OnStoreClick);
        mTutorialButton.onClick.RemoveListener(OnTutorialClick);
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// 选中一个游戏: 有房间列表页的游戏打开它, 没有房间列表的 (大老二) 打开快速入座, 其它的取房间列表
    /// </summary>
    public void ChangeLobby(string gameId)
    {
        // Games with their own room page open it; "14" goes straight to quick seat; any id not
        // listed asks the server for its smallest room list.
        switch (gameId)
        {
            case "30":
                MLPanelMgr.Show(MLPanelMgr.RoomFive, false);
                break;
            case "7":
                GameObject roulette = MLPanelMgr.Show(MLPanelMgr.RoulettePage, false);
                // MLPanelMgr.Show can return null, so each page is set up only if it opened.
                if (roulette != null)
                {
                    roulette.GetComponent<UIRoomCasinoRoulettePage>().SetData(gameId);
                }
                break;
            case "14":
                OpenQuickSeat(gameId);
                break;
            case "5":
                GameObject page = MLPanelMgr.Show(MLPanelMgr.DominoRoomList, false);
                if (page != null)
                {
                    page.GetComponent<UIRoomDuominoPage>().Init(gameId);
                }
                break;
            case "6":
                GameObject seven = MLPanelMgr.Show(MLPanelMgr.RoomSeven, false);
                if (seven != null)
                {
                    seven.GetComponent<UIRoomSevenPage>().SetName(gameId);
                }
                break;
            case "42":
                LobbyManager.GetInstance().ShowGapleRoomList(0);
                break;
            case "17":
                // 老虎机大厅 (五龙和其它老虎机)
                GameManager.GetInstance().SetCurFunc(GameFunc.enFunc_SlotMachine);
                LobbyManager.GetInstance().OpenSlotHall();
                break;
            default:
                LobbyManager.GetInstance().QueryGameRoomList(gameId, (int)RoomType.enRoomType_Smallest);
                break;
        }
    }

    /// <summary>
    /// 回到大厅 (关掉它上面的页面, 也不再回老虎机大厅)
    /// </summary>
    public void ShowPage()
    {
        GameManager.GetInstance().SetCurFunc(GameFunc.enFunc_Default);
        MainRoot.ChangeCtrl("CStateHome", true);
    }

    private void OnTexasQuickSeatClick()
    {
        // Quick seat for game "4"; the domino button below uses game "5".
        OpenQuickSeat("4");
    }

    private void OnDominoQuickSeatClick()
    {
        OpenQuickSeat("5");
    }

    private void OpenQuickSeat(string gameId)
    {
        GameObject page = MLPanelMgr.Show(MLPanelMgr.QuickSeat, false);
        if (page != null)
        {
            page.GetComponent<UIQuickSeatPage>().OpenQuickSeatPage(gameId);
        }
    }

    private void OnJackpotClick()
    {
        GameObject page = MLPanelMgr.Show(MLPanelMgr.Jackpot, false);
        if (page != null)
        {
            page.GetComponent<UIJackpotPage>().HandleBackButtonClickTmp();
        }
    }

    private void OnCashierClick()
    {
        UITools.OpenBankPage(false);
    }

    private void OnStoreClick()
    {
        MLPanelMgr.Show(MLPanelMgr.Store, false);
    }

    private void OnTutorialClick()
    {
        MLPanelMgr.Show(MLPanelMgr.Tutorial, false);
    }
}
