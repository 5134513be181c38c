/*
 * Runs a lobby room that lists slot games in a horizontal and a vertical layout at once, and opens
 * the page of the game the player picks. The server game list arrives through the SLOT_GAME_LIST
 * event. It is filtered, cached in _slotGameList by game id, and pushed to every item whose
 * GameObject name matches a cached id. Update asks LobbyManager for the list while _nextRequreTime
 * is not -1. A successful open sets it to -1, and going back to the list starts polling again.
 * Opening a game first lets the item's downloader prompt for missing content, then shows or
 * reactivates the game's panel and keeps its handle so CloseGamePages can close it. The list event
 * is only heard after RestoreLastGame or ResumeLastGame has run.
 */
using System.Collections.Generic;
using Evrolia;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Five 中 Slot Machine 房间.
/// 只是显示那些个房间的按钮.
/// 然后允许玩家进入特定的.
/// </summary>
internal sealed class UIRoomSlotMachine : MonoBehaviour
{
    /// <summary>
    /// Horizontal-layout references. Each has a vertical twin below, and every method that touches
    /// one of them touches both, so the two layouts stay in step.
    /// </summary>
    [Header("Horizontal")]
    [SerializeField]
    private Button m_CloseButton;

    [SerializeField]
    private Button m_BankButton;

    [SerializeField]
    private Button m_RecordButton;

    [SerializeField]
    private GameObject m_GameListRoot;

    [SerializeField]
    private ViewForDragons m_DragonScroll;

    /// <summary>
    /// List entries. RefreshItems and EnterGameByIndex treat each item's GameObject name as its
    /// server game id, while FindItemObjects matches on CurGameId instead.
    /// </summary>
    [SerializeField]
    private UIRoomSlotMachineItem[] m_SlotMachineItemArray;

    [Header("Vertical")]
    [Space(10)]
    [SerializeField]
    private Button m_CloseButtonV;

    [SerializeField]
    private Button m_BankButtonV;

    [SerializeField]
    private Button m_RecordButtonV;

    [SerializeField]
    private GameObject m_GameListRootV;

    [SerializeField]
    private ViewForDragons m_DragonScrollV;

    [SerializeField]
    private UIRoomSlotMachineItem[] m_SlotMachineItemArrayV;

    /// <summary>
    /// Game ids are strings because they are compared with SoltUnitInfo.gameId and with item names.
    /// The Birds Party id is written inline as 21.ToString(), which gives "21".
    /// </summary>
    internal static readonly string GameDragonId = "17";

    internal static readonly string GameCashCoveId = "18";

    internal static readonly string GameSuperDragonId = "19";

    internal static readonly string GameSuperDragonDeluxeId = "20";
    internal static readonly string GameNostrumGemsID = "25";
    /// <summary>
    /// Update only polls while the status is None. In this class the field is only ever assigned
    /// None.
    /// </summary>
    private enum GameStatus
    {
        None = 0,
        FiveDragon = 1,
    }

    private GameStatus _enCurGameStatus;

    /// <summary>
    /// Handles of the game pages this room has opened. A non-null handle lets the matching Open
    /// method reactivate the page instead of showing it again, and lets CloseGamePages know which
    /// panel keys to close.
    /// </summary>
    private GameObject _dragonPageGo;
    private GameObject _cashcovePageGo;
    private GameObject _sdDeluxePageGo;
    private GameObject _superDragonPageGo;
    private GameObject _birdpartyPageGo;
    private GameObject _NostrumGemsPageGo;
    /// <summary>
    /// Panel key of the page opened through OpenPageByGameId. It is null when there is none.
    /// </summary>
    private string _pageOpenByGameIDStr;
    /// <summary>
    /// Cache of server game entries, keyed by game id. OnSlotGameInfoUpdated adds or overwrites
    /// entries, and only OnEnable clears it. A game can only be opened if its id is in here.
    /// </summary>
    private Dictionary<string, ClientProto.SoltUnitInfo> _slotGameList = new Dictionary<string, ClientProto.SoltUnitInfo>();

    /// <summary>
    /// Seconds to wait after a list response before polling again.
    /// </summary>
    private float _requreGameListClipTime = 40f;

    /// <summary>
    /// Seconds to wait after sending a query before sending another, so a lost response does not
    /// stop polling.
    /// </summary>
    private float _messageWaiteTime = 5f;

    /// <summary>
    /// Time of the next poll. -1 turns polling off.
    /// </summary>
    private float _nextRequreTime = -1;

    private static UIRoomSlotMachine _instance;

    /// <summary>
    /// Two arguments formatted into the "open room" tip that shows when no previous game can be
    /// restored.
    /// </summary>
    private string _showTipsLeft = "1";

    private string _showTipsRight = "100";

    /// <summary>
    /// GetCurrent and GetInstance both return the same static set in Awake. It is null before Awake
    /// and after OnDestroy.
    /// </summary>
    internal static UIRoomSlotMachine GetCurrent()
    {
        return _instance;
    }

    internal static UIRoomSlotMachine GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Whitelist built from LoginManager.showChips. When it is empty, every game id from the server
    /// is accepted.
    /// </summary>
    private List<string> tempCurGameIdFromServer = new List<string>();
    /// <summary>
    /// Resets every item's downloader in both layouts, then reopens the game GameManager says is
    /// current. If that fails, it tries the stored last game id, and if that fails too, it shows a
    /// tip.
    /// </summary>
    internal void RestoreLastGame()
    {
        UIDoItemDownScp downloader = null;
        if (m_SlotMachineItemArray != null)
        {
            foreach (UIRoomSlotMachineItem item in m_SlotMachineItemArray)
            {
                downloader = item.GetComponent<UIDoItemDownScp>();
                if (downloader != null)
                {
                    downloader.Init();
                }
            }
        }

        if (m_SlotMachineItemArrayV != null)
        {
            foreach (UIRoomSlotMachineItem item in m_SlotMachineItemArrayV)
            {
                downloader = item.GetComponent<UIDoItemDownScp>();
                if (downloader != null)
                {
                    downloader.Init();
                }
            }
        }

        // The checks run in a fixed order, and only the first match opens a page. The return value
        // of the Open method is ignored here.
        if (LMMonoSingleton<GameManager>.GetInstance().GetCurFunc() == GameFunc.enFunc_FiveDragon)
        {
            OpenFiveDragonPage();
        }
        else if (LMMonoSingleton<GameManager>.GetInstance().GetCurFunc() == GameFunc.enFunc_CashCove)
        {
            OpenCashCovePage();
        }
        else if (LMMonoSingleton<GameManager>.GetInstance().GetCurFunc() == GameFunc.enFunc_SDDeluxe)
        {
            OpenSuperDragonDeluxePage();
        }
        else if (LMMonoSingleton<GameManager>.GetInstance().GetCurFunc() == GameFunc.enFunc_SuperDragon)
        {
            OpenSuperDragonPage();
        }
        else if (LMMonoSingleton<GameManager>.GetInstance().GetCurFunc() == GameFunc.enFunc_BirdParty)
        {
            OpenBirdsPartyPage();
        }
        else if (LMMonoSingleton<GameManager>.GetInstance().GetCurFunc() == GameFunc.enFunc_NostrumGems)
        {
            OpenNostrumGemsPage();
        }
        else if (OpenPageByGameId(LMMonoSingleton<GameManager>.GetInstance().GetLastGameId()))
        {
            LMMonoSingleton<GameManager>.GetInstance().SetLastGameId(string.Empty);
        }
        else
        {
            // The formatted text is shown for 2 seconds.
            GameObject tipsObject = MLPanelMgr.Show(MLPanelMgr.GetTipsKey(), false);
            if (tipsObject != null)
            {
                UITipsPage tipsPage = tipsObject.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    string tipsText = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_OPEN_ROOM_TIPS), _showTipsLeft, _showTipsRight);
                    tipsPage.ShowTips(tipsText, 2f);
                }
            }
        }
        // The list subscription is added here, not in Start, so server list updates reach this
        // room only after a restore or resume has run.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EventKey.SLOT_GAME_LIST, OnSlotGameInfoUpdated);
    }


    /// <summary>
    /// The game only opens if the server has listed it. For the Five Dragon and Cash Cove ids, a
    /// Config flag picks the id-based page over the dedicated one. On success, polling stops and
    /// both list roots are hidden.
    /// </summary>
    internal void EnterGameById(string gameId)
    {
        bool bUIOpenSuc = false;
        if (_slotGameList.ContainsKey(gameId))
        {
            if (gameId == GameDragonId)
            {
                bUIOpenSuc = Config.FiveDragonNew ? OpenPageByGameId("1017") : OpenFiveDragonPage();
            }
            else if (gameId == GameCashCoveId)
            {
                bUIOpenSuc = Config.CashCoveNew ? OpenPageByGameId("1018") : OpenCashCovePage();
            }
            else if (gameId == GameSuperDragonId)
            {
                bUIOpenSuc = OpenSuperDragonPage();
            }
            else if (gameId == GameSuperDragonDeluxeId)
            {
                bUIOpenSuc = OpenSuperDragonDeluxePage();
            }
            else if (gameId.Equals(21.ToString()))
            {
                bUIOpenSuc = OpenBirdsPartyPage();
            }
            else if (gameId == GameNostrumGemsID)
            {
                bUIOpenSuc = OpenNostrumGemsPage();
            }
        }

        // A failed open, whether from an unknown id, a download prompt or a missing panel, leaves
        // the list visible and polling unchanged.
        if (bUIOpenSuc)
        {
            _nextRequreTime = -1f;
            if (m_GameListRoot != null)
            {
                m_GameListRoot.SetActive(false);
            }

            if (m_GameListRootV != null)
            {
                m_GameListRootV.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Maps a horizontal-list index to that item's name, which OpenGameById treats as the game id.
    /// Out-of-range or negative indexes, or an unassigned array, do nothing. Only the horizontal
    /// array is used.
    /// </summary>
    internal void EnterGameByIndex(int index)
    {
        if (m_SlotMachineItemArray == null)
        {
            return;
        }

        if (index < 0)
        {
            return;
        }

        if (index >= m_SlotMachineItemArray.Length)
        {
            return;
        }
        OpenGameById(m_SlotMachineItemArray[index].name);
    }

    /// <summary>
    /// Same flow as EnterGameById. For example, gameId "19" opens the Super Dragon page only if
    /// "19" is a key in _slotGameList.
    /// </summary>
    internal void OpenGameById(string gameId)
    {
        bool bUIOpenSuc = false;
        if (_slotGameList.ContainsKey(gameId))
        {
            if (gameId == GameDragonId)
            {
                bUIOpenSuc = Config.FiveDragonNew ? OpenPageByGameId("1017") : OpenFiveDragonPage();
            }
            else if (gameId == GameCashCoveId)
            {
                bUIOpenSuc = Config.CashCoveNew ? OpenPageByGameId("1018") : OpenCashCovePage();
            }
            else if (gameId == GameSuperDragonId)
            {
                bUIOpenSuc = OpenSuperDragonPage();
            }
            else if (gameId == GameSuperDragonDeluxeId)
            {
                bUIOpenSuc = OpenSuperDragonDeluxePage();
            }
            else if (gameId.Equals(21.ToString()))
            {
                bUIOpenSuc = OpenBirdsPartyPage();
            }
            else if (gameId == GameNostrumGemsID)
            {
                bUIOpenSuc = OpenNostrumGemsPage();
            }
        }

        if (bUIOpenSuc)
        {
            _nextRequreTime = -1f;
            if (m_GameListRoot != null)
            {
                m_GameListRoot.SetActive(false);
            }

            if (m_GameListRootV != null)
            {
                m_GameListRootV.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Same bounds checks as EnterGameByIndex, then opens the game named by the horizontal item at
    /// that index.
    /// </summary>
    internal void OpenGameByIndex(int index)
    {
        if (m_SlotMachineItemArray == null)
        {
            return;
        }

        if (index < 0)
        {
            return;
        }

        if (index >= m_SlotMachineItemArray.Length)
        {
            return;
        }
        OpenGameById(m_SlotMachineItemArray[index].name);
    }

    /// <summary>
    /// Same restore sequence as RestoreLastGame: reset the downloaders, reopen the current game or
    /// the last game id, otherwise show the room tip, then subscribe to list updates.
    /// </summary>
    internal void ResumeLastGame()
    {
        UIDoItemDownScp downloader = null;
        if (m_SlotMachineItemArray != null)
        {
            foreach (UIRoomSlotMachineItem item in m_SlotMachineItemArray)
            {
                downloader = item.GetComponent<UIDoItemDownScp>();
                if (downloader != null)
                {
                    downloader.Init();
                }
            }
        }

        if (m_SlotMachineItemArrayV != null)
        {
            foreach (UIRoomSlotMachineItem item in m_SlotMachineItemArrayV)
            {
                downloader = item.GetComponent<UIDoItemDownScp>();
                if (downloader != null)
                {
                    downloader.Init();
                }
            }
        }

        if (LMMonoSingleton<GameManager>.GetInstance().GetCurFunc() == GameFunc.enFunc_FiveDragon)
        {
            OpenFiveDragonPage();
        }
        else if (LMMonoSingleton<GameManager>.GetInstance().GetCurFunc() == GameFunc.enFunc_CashCove)
        {
            OpenCashCovePage();
        }
        else if (LMMonoSingleton<GameManager>.GetInstance().GetCurFunc() == GameFunc.enFunc_SDDeluxe)
        {
            OpenSuperDragonDeluxePage();
        }
        else if (LMMonoSingleton<GameManager>.GetInstance().GetCurFunc() == GameFunc.enFunc_SuperDragon)
        {
            OpenSuperDragonPage();
        }
        else if (LMMonoSingleton<GameManager>.GetInstance().GetCurFunc() == GameFunc.enFunc_BirdParty)
        {
            OpenBirdsPartyPage();
        }
        else if (LMMonoSingleton<GameManager>.GetInstance().GetCurFunc() == GameFunc.enFunc_NostrumGems)
        {
            OpenNostrumGemsPage();
        }
        else if (OpenPageByGameId(LMMonoSingleton<GameManager>.GetInstance().GetLastGameId()))
        {
            LMMonoSingleton<GameManager>.GetInstance().SetLastGameId(string.Empty);
        }
        else
        {
            GameObject tipsObject = MLPanelMgr.Show(MLPanelMgr.GetTipsKey(), false);
            if (tipsObject != null)
            {
                UITipsPage tipsPage = tipsObject.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    string tipsText = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_OPEN_ROOM_TIPS), _showTipsLeft, _showTipsRight);
                    tipsPage.ShowTips(tipsText, 2f);
                }
            }
        }
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener(EventKey.SLOT_GAME_LIST, OnSlotGameInfoUpdated);
    }


    /// <summary>
    /// Shows the list again. Any open game pages are closed, and items are redrawn from the cached
    /// list before a fresh query arrives. GameManager's function is reset to the slot machine room
    /// so a later restore does not reopen the game.
    /// </summary>
    internal void ReturnToGameList()
    {
        // Setting the next poll to now makes Update query the list on the next frame.
        _nextRequreTime = UnityEngine.Time.time;
        if (m_GameListRoot != null)
        {
            m_GameListRoot.SetActive(true);
        }

        if (m_GameListRootV != null)
        {
            m_GameListRootV.SetActive(true);
        }
        CloseGamePages();

        RefreshItems();

        LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(GameFunc.enFunc_SlotMachine);

        _enCurGameStatus = GameStatus.None;
        LMMonoSingleton<LobbyManager>.GetInstance().LeaveGamePage();

        // Set again after LeaveGamePage, so polling is still scheduled for now once the lobby
        // manager has handled the exit.
        _nextRequreTime = UnityEngine.Time.time;
    }


    /// <summary>
    /// Plays the click sound, then opens the bank page. The buttons use OpenBankPage, which does
    /// the same.
    /// </summary>
    internal void OnBankClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));

        UITools.OpenBankPage(false);
    }

    internal void OpenBankPage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));

        UITools.OpenBankPage(false);
    }

    /// <summary>
    /// Shows the bank record panel and opens it with the Lobby source. If the panel or its
    /// component is missing, only the click sound plays.
    /// </summary>
    internal void ShowBankRecord()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));

        GameObject recordObject = MLPanelMgr.Show(MLPanelMgr.BankRecord, false);
        if (recordObject != null)
        {
            UIBankRecordPage recordPage = recordObject.GetComponent<UIBankRecordPage>();
            if (recordPage != null)
            {
                recordPage.OpenRecordPage(UIBankRecordPageWlClick.RecordSource.Lobby);
            }
        }
    }

    /// <summary>
    /// Same sequence as ReturnToGameList.
    /// </summary>
    internal void ShowGameList()
    {
        _nextRequreTime = UnityEngine.Time.time;
        if (m_GameListRoot != null)
        {
            m_GameListRoot.SetActive(true);
        }

        if (m_GameListRootV != null)
        {
            m_GameListRootV.SetActive(true);
        }
        CloseGamePages();

        RefreshItems();

        LMMonoSingleton<GameManager>.GetInstance().SetCurFunc(GameFunc.enFunc_SlotMachine);

        _enCurGameStatus = GameStatus.None;
        LMMonoSingleton<LobbyManager>.GetInstance().LeaveGamePage();

        _nextRequreTime = UnityEngine.Time.time;
    }

    /// <summary>
    /// Closes each tracked page by its panel key and clears its handle, so the next Open call shows
    /// a fresh panel instead of reactivating a closed one.
    /// </summary>
    private void CloseGamePages()
    {
        if (_dragonPageGo != null)
        {
            MLPanelMgr.Close(MLPanelMgr.Game17);
            _dragonPageGo = null;
        }

        if (_cashcovePageGo != null)
        {
            MLPanelMgr.Close(MLPanelMgr.Game18);
            _cashcovePageGo = null;
        }

        if (_sdDeluxePageGo != null)
        {
            MLPanelMgr.Close(MLPanelMgr.Game20);
            _sdDeluxePageGo = null;
        }

        if (_superDragonPageGo != null)
        {
            MLPanelMgr.Close(MLPanelMgr.Game19);
            _superDragonPageGo = null;
        }

        if (_birdpartyPageGo != null)
        {
            MLPanelMgr.Close(MLPanelMgr.Game21);
            _birdpartyPageGo = null;
        }

        if (_NostrumGemsPageGo != null)
        {
            MLPanelMgr.Close(MLPanelMgr.Room25);
            _NostrumGemsPageGo = null;
        }

        // The id-based page is closed by the key stored when it opened.
        if (_pageOpenByGameIDStr != null)
        {
            MLPanelMgr.Close(_pageOpenByGameIDStr);
            _pageOpenByGameIDStr = null;
        }
    }

    /// <summary>
    /// Wired to both record buttons in Start. It matches ShowBankRecord.
    /// </summary>
    internal void OpenBankRecord()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));

        GameObject recordObject = MLPanelMgr.Show(MLPanelMgr.BankRecord, false);
        if (recordObject != null)
        {
            UIBankRecordPage recordPage = recordObject.GetComponent<UIBankRecordPage>();
            if (recordPage != null)
            {
                recordPage.OpenRecordPage(UIBankRecordPageWlClick.RecordSource.Lobby);
            }
        }
    }

    /// <summary>
    /// Wired to both close buttons. It hands control back to the vertical lobby page if one exists.
    /// </summary>
    internal void OnCloseClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
        if (UILobbyForVerticalReal.Instance != null)
        {
            UILobbyForVerticalReal.Instance.ShowPage();
        }
    }

    internal void CloseRoom()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_CLICK));
        if (UILobbyForVerticalReal.Instance != null)
        {
            UILobbyForVerticalReal.Instance.ShowPage();
        }
    }

    private void OnAwake()
    {

    }


    /// <summary>
    /// The static handle is set here, before Start wires the buttons.
    /// </summary>
    private void Awake()
    {
        _instance = this;
        OnAwake();
    }

    /// <summary>
    /// Swaps in this room's looping background music, wires the close, bank and record buttons of
    /// both layouts, and starts both dragon scroll views.
    /// </summary>
    private void Start()
    {
        LMMonoSingleton<SoundManager>.GetInstance().StopMusic();
        LMMonoSingleton<SoundManager>.GetInstance().PlayMusic(LMMonoSingleton<LocManager>.GetInstance().GetSoundPath(AudioKey.FIVEDRAGON_BG_LOBBY), true);

        if (m_CloseButton != null)
        {
            m_CloseButton.onClick.AddListener(OnCloseClick);
        }

        if (m_CloseButtonV != null)
        {
            m_CloseButtonV.onClick.AddListener(OnCloseClick);
        }
        if (m_DragonScroll != null)
        {
            m_DragonScroll.MyStart();
            m_DragonScroll.MoveToTarget(1);
        }

        if (m_DragonScrollV != null)
        {
            m_DragonScrollV.MyStart();
            m_DragonScrollV.MoveToTarget(1);
        }

        if (m_BankButton != null)
        {
            m_BankButton.onClick.AddListener(OpenBankPage);
        }

        if (m_BankButtonV != null)
        {
            m_BankButtonV.onClick.AddListener(OpenBankPage);
        }

        if (m_RecordButton != null)
        {
            m_RecordButton.onClick.AddListener(OpenBankRecord);
        }

        if (m_RecordButtonV != null)
        {
            m_RecordButtonV.onClick.AddListener(OpenBankRecord);
        }
    }


    /// <summary>
    /// Collects the GameObjects in both layouts whose CurGameId equals gameId, horizontal first.
    /// PromptDownloadIfNeeded treats the first one as the main download target.
    /// </summary>
    private UnityEngine.GameObject[] FindItemObjects(string gameId)
    {
        List<GameObject> tempImgs = new List<GameObject>();
        foreach (var item in m_SlotMachineItemArray)
        {
            if (item.CurGameId == gameId)
                tempImgs.Add(item.gameObject);
        }

        foreach (var item in m_SlotMachineItemArrayV)
        {
            if (item.CurGameId == gameId)
                tempImgs.Add(item.gameObject);
        }
        return tempImgs.ToArray();
    }

    /// <summary>
    /// Handles a SLOT_GAME_LIST event. Data must be a SC_CMD_QUERY_SOLT_GAMELIST_body, or the cast
    /// throws.
    /// </summary>
    private void OnSlotGameInfoUpdated(int eventId, object data)
    {
        ClientProto.SC_CMD_QUERY_SOLT_GAMELIST_body gameInfoMsg = (ClientProto.SC_CMD_QUERY_SOLT_GAMELIST_body)data;

        // The whitelist is filled only while it is empty, so it keeps its first set of ids until
        // showChips turns null or empty, which clears it. For example, showChips {17, 25} gives
        // the whitelist "17" and "25", so an entry for "19" is skipped.
        if (LMMonoSingleton<LoginManager>.GetInstance().showChips != null && LMMonoSingleton<LoginManager>.GetInstance().showChips.Length != 0)
        {
            if (tempCurGameIdFromServer.Count == 0)
            {
                for (int i = 0; i < LMMonoSingleton<LoginManager>.GetInstance().showChips.Length; i++)
                {
                    tempCurGameIdFromServer.Add(LMMonoSingleton<LoginManager>.GetInstance().showChips[i].ToString());
                }
            }
        }
        else
        {
            if (tempCurGameIdFromServer.Count != 0)
            {
                tempCurGameIdFromServer.Clear();
            }
        }

        if (gameInfoMsg.soltList != null)
        {
            foreach (ClientProto.SoltUnitInfo unitInfo in gameInfoMsg.soltList)
            {
                // Accepted entries are added or overwritten by game id, so a repeated id in one
                // message keeps the last one. Entries missing from a later message stay cached.
                if (tempCurGameIdFromServer.Count == 0 || tempCurGameIdFromServer.Contains(unitInfo.gameId))
                {
                    if (_slotGameList.ContainsKey(unitInfo.gameId))
                    {
                        _slotGameList[unitInfo.gameId] = unitInfo;
                    }
                    else
                    {
                        _slotGameList.Add(unitInfo.gameId, unitInfo);
                    }
                }
            }
            RefreshItems();
        }
        // This runs even when soltList is null. Polling resumes _requreGameListClipTime seconds
        // after realtimeSinceStartup, replacing the 5-second retry that Update set.
        _nextRequreTime = UnityEngine.Time.realtimeSinceStartup + _requreGameListClipTime;
    }

    /// <summary>
    /// Each time the room is enabled, it drops the cached list, hides every item because nothing
    /// matches an empty cache, closes the wait panel, and polls on the next frame.
    /// </summary>
    private void OnEnable()
    {
        MLPanelMgr.Close(MLPanelMgr.Wait);
        _slotGameList.Clear();
        RefreshItems();

        _nextRequreTime = UnityEngine.Time.time;
    }

    /// <summary>
    /// Clears the static handle, closes the game pages, and removes the close and bank listeners.
    /// The event and sound singletons are reached without creating them, and each call is skipped
    /// if one does not exist. Lobby music is restored last.
    /// </summary>
    private void OnDestroy()
    {
        _instance = null;
        CloseGamePages();
        if (m_CloseButton != null)
        {
            m_CloseButton.onClick.RemoveListener(OnCloseClick);
        }

        if (m_CloseButtonV != null)
        {
            m_CloseButtonV.onClick.RemoveListener(OnCloseClick);
        }

        if (m_BankButton != null)
        {
            m_BankButton.onClick.RemoveListener(OpenBankPage);
        }

        if (m_BankButtonV != null)
        {
            m_BankButtonV.onClick.RemoveListener(OpenBankPage);
        }

        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEventListener(EventKey.SLOT_GAME_LIST, OnSlotGameInfoUpdated);
        }

        if (LMMonoSingleton<SoundManager>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<SoundManager>.GetInstanceWithoutCreate().PlayMusic(SoundDefine.LobbyMusic, true);
        }
    }

    /// <summary>
    /// Sends one list query when its time arrives, then waits _messageWaiteTime before retrying. A
    /// response pushes the next query further out.
    /// </summary>
    private void Update()
    {
        if (_nextRequreTime != -1f && UnityEngine.Time.time >= _nextRequreTime && _enCurGameStatus == GameStatus.None)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().QuerySlotGameList();
            _nextRequreTime = UnityEngine.Time.time + _messageWaiteTime;
        }
    }

    /// <summary>
    /// Returns false when the download prompt takes over. Otherwise it reuses or shows the Game17
    /// panel and succeeds only if the panel exists and is active.
    /// </summary>
    bool OpenFiveDragonPage()
    {
        bool bOpenDragonPage = true;
        if (PromptDownloadIfNeeded(GameType.FiveDragon.ToString(),
            LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_DOWNLOAD_PROMPT_CONTENT_5DRAGON),
            FindItemObjects(GameDragonId)))
            return false;
        if (_dragonPageGo != null)
        {
            _dragonPageGo.SetActive(true);
        }
        else
        {
            _dragonPageGo = MLPanelMgr.Show(MLPanelMgr.Game17, GameType.FiveDragon.ToString());
        }
        // If Show returned null or an inactive object, this returns false and the caller keeps the
        // list visible. A non-null inactive handle is still kept for the next call.
        return (_dragonPageGo != null && _dragonPageGo.activeSelf == bOpenDragonPage);
    }

    /// <summary>
    /// Same flow for Cash Cove, using the Game18 panel and its own prompt text.
    /// </summary>
    bool OpenCashCovePage()
    {
        bool bOpenCashcovePage = true;
        if (PromptDownloadIfNeeded(GameType.CashCove.ToString(),
            LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME18_DOWNLOAD_PROMPT_CONTENT),
            FindItemObjects(GameCashCoveId)))
            return false;
        if (_cashcovePageGo != null)
        {
            _cashcovePageGo.SetActive(true);
        }
        else
        {
            _cashcovePageGo = MLPanelMgr.Show(MLPanelMgr.Game18, GameType.CashCove.ToString());
        }
        return (_cashcovePageGo != null && _cashcovePageGo.activeSelf == bOpenCashcovePage);
    }

    /// <summary>
    /// Same flow for Super Dragon, using the Game19 panel.
    /// </summary>
    bool OpenSuperDragonPage()
    {
        bool bOpenSuperDragonPage = true;
        if (PromptDownloadIfNeeded(GameType.SuperDragon.ToString(),
            LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME19_DOWNLOAD_PROMPT_CONTENT),
            FindItemObjects(GameSuperDragonId)))
            return false;
        if (_superDragonPageGo != null)
        {
            _superDragonPageGo.SetActive(true);
        }
        else
        {
            _superDragonPageGo = MLPanelMgr.Show(MLPanelMgr.Game19, GameType.SuperDragon.ToString());
        }
        return (_superDragonPageGo != null && _superDragonPageGo.activeSelf == bOpenSuperDragonPage);
    }

    /// <summary>
    /// Same flow for Birds Party, using the Game21 panel. Its items are found by the literal id
    /// "21".
    /// </summary>
    bool OpenBirdsPartyPage()
    {
        bool bOpenBirdsPartyPage = true;
        if (PromptDownloadIfNeeded(GameType.BirdsParty.ToString(),
            LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_DOWNLOAD_PROMPT_CONTENT),
            FindItemObjects(21.ToString())))
            return false;
        if (_birdpartyPageGo != null)
        {
            _birdpartyPageGo.SetActive(true);
        }
        else
        {
            _birdpartyPageGo = MLPanelMgr.Show(MLPanelMgr.Game21, GameType.BirdsParty.ToString());
        }
        return (_birdpartyPageGo != null && _birdpartyPageGo.activeSelf == bOpenBirdsPartyPage);
    }

    /// <summary>
    /// Same flow for Nostrum Gems, using the Room25 panel and the general download prompt.
    /// </summary>
    bool OpenNostrumGemsPage()
    {
        bool bOpenNostrumGemsPage = true;
        if (PromptDownloadIfNeeded(GameType.NostrumGems.ToString(),
            LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_DOWNLOAD_PROMPT_CONTENT),
            FindItemObjects(GameNostrumGemsID)))
            return false;
        if (_NostrumGemsPageGo != null)
        {
            _NostrumGemsPageGo.SetActive(true);
        }
        else
        {
            _NostrumGemsPageGo = MLPanelMgr.Show(MLPanelMgr.Room25, GameType.NostrumGems.ToString());
        }
        return (_NostrumGemsPageGo != null && _NostrumGemsPageGo.activeSelf == bOpenNostrumGemsPage);
    }

    /// <summary>
    /// Same flow for Super Dragon Deluxe, using the Game20 panel.
    /// </summary>
    bool OpenSuperDragonDeluxePage()
    {
        bool bOpenSuperDragonDeluxePage = true;
        if (PromptDownloadIfNeeded(GameType.SuperDragonDeluxe.ToString(),
            LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_GAME20_DOWNLOAD_PROMPT_CONTENT),
            FindItemObjects(GameSuperDragonDeluxeId)))
            return false;
        if (_sdDeluxePageGo != null)
        {
            _sdDeluxePageGo.SetActive(true);
        }
        else
        {
            _sdDeluxePageGo = MLPanelMgr.Show(MLPanelMgr.Game20, GameType.SuperDragonDeluxe.ToString());
        }
        return (_sdDeluxePageGo != null && _sdDeluxePageGo.activeSelf == bOpenSuperDragonDeluxePage);
    }


    /// <summary>
    /// Opens a room page whose panel key MLPanelMgr builds from the numeric id. Text that does not
    /// parse as an int, including an empty string, returns false with nothing changed.
    /// </summary>
    bool OpenPageByGameId(string gameIdText)
    {
        int gameId = 0;
        if (int.TryParse(gameIdText, out gameId))
        {
            string pageName = MLPanelMgr.GetGamePageKey(gameId, MLPanelMgr.PageKind.RoomPage, 0);
            // Asking again for the page already opened this way counts as success and does not
            // show it again.
            if (_pageOpenByGameIDStr == pageName)
            {
                return true;
            }

            // Any previous id-based page is closed before the download check, so only one such
            // page is open at a time.
            if (!string.IsNullOrEmpty(_pageOpenByGameIDStr))
            {
                MLPanelMgr.Close(_pageOpenByGameIDStr);
            }

            // The int is cast to GameType to get the name string, so the name comes from the enum
            // member with that value, or from the number itself if there is none.
            if (PromptDownloadIfNeeded(((GameType)gameId).ToString(),
                LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_EVROLIA_DOWNLOAD_PROMPT_CONTENT),
                FindItemObjects(gameIdText)))
                return false;

            GameObject page = MLPanelMgr.Show(pageName, ((GameType)gameId).ToString());
            // The key is stored only when the page is active, so CloseGamePages never closes a
            // page this method failed to open.
            if (page != null && page.activeSelf)
            {
                _pageOpenByGameIDStr = pageName;
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Returns true when the caller must stop because a download prompt was shown. Returns false to
    /// let the open go ahead: no targets, no downloader components, or the first downloader needs
    /// nothing or declines to prompt.
    /// </summary>
    bool PromptDownloadIfNeeded(string gameName, string promptText, params GameObject[] targets)
    {
        if (targets != null)
        {
            List<UIDoItemDownScp> downloaders = new List<UIDoItemDownScp>();
            for (int i = 0; i < targets.Length; i++)
            {
                UIDoItemDownScp downloader = targets[i].GetComponent<UIDoItemDownScp>();
                if (downloader != null)
                {
                    downloaders.Add(downloader);
                }
            }

            // Items without a downloader component do not block opening. The code only logs this.
            if (downloaders.Count == 0)
            {
                UnityEngine.Debug.Log("------------ no data-------------");
                return false;
            }

            // Only the first downloader decides whether a prompt is needed. If the prompt is
            // accepted, the callback opens the download page for every target and starts downloads
            // for the second and later targets, leaving the first to its own downloader.
            if (downloaders[0].NeedDownload() && downloaders[0].PromptDownload(promptText, () =>
            {
                UIDoItemDownPageScp.LoadPage();
                UIDoItemDownPageScp.Open(downloaders[0].gameObject);
                for (int j = 1; j < downloaders.Count; j++)
                {
                    UIDoItemDownPageScp.Open(downloaders[j].gameObject);
                    downloaders[j].StartDownload();
                }
            }))
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Redraws both layouts from the cache. An item whose name is a cached id gets that entry, and
    /// every other item is hidden, so an empty cache hides the whole list.
    /// </summary>
    void RefreshItems()
    {
        if (m_SlotMachineItemArray != null)
        {
            foreach (UIRoomSlotMachineItem item in m_SlotMachineItemArray)
            {
                if (_slotGameList.ContainsKey(item.name))
                {
                    item.RefreshItem(_slotGameList[item.name]);
                }
                else
                {
                    item.HideItem();
                }
            }
        }

        if (m_SlotMachineItemArrayV != null)
        {
            foreach (UIRoomSlotMachineItem item in m_SlotMachineItemArrayV)
            {
                if (_slotGameList.ContainsKey(item.name))
                {
                    item.RefreshItem(_slotGameList[item.name]);
                }
                else
                {
                    item.HideItem();
                }
            }
        }
    }
}
