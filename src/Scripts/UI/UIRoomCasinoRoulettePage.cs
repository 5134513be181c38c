/*
 * Shows the roulette table-type lobby in two layouts, horizontal and vertical, and keeps each pair
 * of widgets in step. SetData stores the game id, subscribes to the room-list and leave events,
 * requests the room list and starts the polling timer that Update uses to request the list again.
 * Each room-list reply rebuilds RoomItemDataDic and the per-type totals, then shows one summary
 * item for each table type that has rooms. Clicking a summary item opens the button panel for that
 * type and fills dataLst, which the four table buttons index into to send a room-enter request.
 */
using Game7;
using RouletteProto;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIRoomCasinoRoulettePage : MonoBehaviour
{


    /// <summary>
    /// Widgets for the horizontal layout; each one has a matching field ending in V under the
    /// vertical header, and the code updates both.
    /// </summary>
    [Header("horizontal")]
    [SerializeField]
    private Button mHomeBtn;
    [SerializeField]
    private Button mCashierBtn;
    [SerializeField]
    private Button mTransformBtn;

    [SerializeField]
    private GameObject mButtonRoot;

    /// <summary>
    /// Summary items for the three table types; room types 2, 3 and 4 in the room list map to 24,
    /// 36 and 50 in that order.
    /// </summary>
    [SerializeField]
    private UIRoomCasinoRoulettePageItem mTable24Item;
    [SerializeField]
    private UIRoomCasinoRoulettePageItem mTable36Item;
    [SerializeField]
    private UIRoomCasinoRoulettePageItem mTable50Item;

    /// <summary>
    /// Background button of the button panel; it gets its listener only while the panel is open,
    /// through OpenUpEvent.
    /// </summary>
    [SerializeField]
    private Button mBkgBtn;
    // 底下4個按鈕

    [SerializeField]
    private Button mTable1Btn;
    [SerializeField]
    private Button mTable2Btn;
    [SerializeField]
    private Button mTable3Btn;
    [SerializeField]
    private Button mTable4Btn;

    [SerializeField]
    private Text mTitleText;
    [SerializeField]
    private Text mPlayerNumText;
    /// <summary>
    /// Per-room price labels; index i labels room i of dataLst, which the table button with the
    /// same index enters.
    /// </summary>
    [SerializeField]
    private Text[] mTableIDRText;



    [Header("vertical")]
    [SerializeField]
    private Button mHomeBtnV;
    [SerializeField]
    private Button mCashierBtnV;
    [SerializeField]
    private Button mTransformBtnV;

    [SerializeField]
    private GameObject mButtonRootV;

    [SerializeField]
    private UIRoomCasinoRoulettePageItem mTable24ItemV;
    [SerializeField]
    private UIRoomCasinoRoulettePageItem mTable36ItemV;
    [SerializeField]
    private UIRoomCasinoRoulettePageItem mTable50ItemV;

    [SerializeField]
    private Button mBkgBtnV;
    // 底下4個按鈕

    [SerializeField]
    private Button mTable1BtnV;
    [SerializeField]
    private Button mTable2BtnV;
    [SerializeField]
    private Button mTable3BtnV;
    [SerializeField]
    private Button mTable4BtnV;

    [SerializeField]
    private Text mTitleTextV;
    [SerializeField]
    private Text mPlayerNumTextV;
    [SerializeField]
    private Text[] mTableIDRTextV;

    /// <summary>
    /// Game id that every room-list query and room-enter request is sent with; it is set only by
    /// SetData.
    /// </summary>
    private string GameID = string.Empty;

    /// <summary>
    /// Rooms of the last room-list reply grouped by table type, in server order; it is null before
    /// the first reply and again after OnDisable.
    /// </summary>
    private Dictionary<Game7.enTableType, List<UIRoomCasinoRoulettePageItem.sData>> RoomItemDataDic;

    /// <summary>
    /// Rooms of the table type opened last; OnClick_EnterTable picks a room from it by button
    /// index.
    /// </summary>
    private List<UIRoomCasinoRoulettePageItem.sData> dataLst;


    /// <summary>
    /// Summary-item click handler: plays the click sound, then opens the button panel only if the
    /// clicked type has an entry in RoomItemDataDic.
    /// </summary>
    private void RefreshRoomDataLst(Game7.enTableType enTable) // 24 36 50
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
        if (RoomItemDataDic.ContainsKey(enTable))
        {
            List<UIRoomCasinoRoulettePageItem.sData> itemDatalst = RoomItemDataDic[enTable];
            EnterRouletteRoom(itemDatalst, enTable);
        }
    }

    /// <summary>
    /// OK callback of the notice boxes raised from the room-list reply; it returns to the Lobby
    /// panel.
    /// </summary>
    private void OnShowMessageOK(MessageBoxResult msgBoxType)
    {
        MLPanelMgr.Show(MLPanelMgr.Lobby, false);
    }

    /// <summary>
    /// Cashier buttons are shown or hidden once, on the first frame, from
    /// LoginManager.IsShowCashier.
    /// </summary>
    private void Start()
    {
        mCashierBtn.gameObject.SetActive(LoginManager.GetInstance().IsShowCashier());
        mCashierBtnV.gameObject.SetActive(LoginManager.GetInstance().IsShowCashier());
    }

    /// <summary>
    /// Summary items stay hidden until a room-list reply fills them. Listeners added here are
    /// removed in OnDisable, so enabling the page again does not stack duplicate handlers.
    /// </summary>
    private void OnEnable()
    {
        mTable24Item.gameObject.SetActive(false);
        mTable24ItemV.gameObject.SetActive(false);
        mTable36Item.gameObject.SetActive(false);
        mTable36ItemV.gameObject.SetActive(false);
        mTable50Item.gameObject.SetActive(false);
        mTable50ItemV.gameObject.SetActive(false);
        mTable24Item.onClick = RefreshRoomDataLst; // 點擊桌位
        mTable24ItemV.onClick = RefreshRoomDataLst;
        mTable36Item.onClick = RefreshRoomDataLst; // 點擊桌位
        mTable36ItemV.onClick = RefreshRoomDataLst;
        mTable50Item.onClick = RefreshRoomDataLst; // 點擊桌位
        mTable50ItemV.onClick = RefreshRoomDataLst;
        mHomeBtn.onClick.AddListener(OnClick_Home);
        mHomeBtnV.onClick.AddListener(OnClick_Home);
        mTable1Btn.onClick.AddListener(OnClick_Table1);
        mTable1BtnV.onClick.AddListener(OnClick_Table1_V);
        mTable2Btn.onClick.AddListener(OnClick_Table2);
        mTable2BtnV.onClick.AddListener(OnClick_Table2_V);
        mTable3Btn.onClick.AddListener(OnClick_Table3);
        mTable3BtnV.onClick.AddListener(OnClick_Table3_V);
        mTable4Btn.onClick.AddListener(OnClick_Table4);
        mTable4BtnV.onClick.AddListener(OnClick_Table4_V);
        mCashierBtn.onClick.AddListener(OnClick_Cashier);
        mCashierBtnV.onClick.AddListener(OnClick_Cashier);
        mTransformBtn.onClick.AddListener(OnClick_BankRecord);
        mTransformBtnV.onClick.AddListener(OnClick_BankRecord);
    }

    #region 桌位按鈕
    /// <summary>
    /// Each horizontal and vertical table button passes the same index, 0 to 3, so both layouts
    /// enter the same room.
    /// </summary>
    private void OnClick_Table1()
    {
        OnClick_EnterTable(0);
    }

    private void OnClick_Table1_V()
    {
        OnClick_EnterTable(0);
    }

    private void OnClick_Table2()
    {
        OnClick_EnterTable(1);
    }

    private void OnClick_Table2_V()
    {
        OnClick_EnterTable(1);
    }

    private void OnClick_Table3()
    {
        OnClick_EnterTable(2);
    }

    private void OnClick_Table3_V()
    {
        OnClick_EnterTable(2);
    }

    private void OnClick_Table4()
    {
        OnClick_EnterTable(3);
    }

    private void OnClick_Table4_V()
    {
        OnClick_EnterTable(3);
    }

    /// <summary>
    /// Indices past the end of dataLst are ignored. Example: with two rooms of the opened type,
    /// buttons 3 and 4 (indices 2 and 3) do nothing. The room id is sent as a string together with
    /// the stored GameID.
    /// </summary>
    private void OnClick_EnterTable(int aIndex)
    {
        if (aIndex < dataLst.Count)
        {
            print("enter room : " + name);
            SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
            LobbyManager.GetInstance().SendRoomEnter(GameID, dataLst[aIndex].roomId.ToString(), -1L);
        }
    }
    #endregion



    /// <summary>
    /// request roomlist
    /// </summary>
    /// <param name="aEvnet"></param>
    private void ReceiveEnterRouletteScrollView(int aEvnet, object data)
    {
        // Each reply pushes the next poll 20 seconds ahead, replacing the 5-second retry set when
        // the request was sent.
        _nextRequireTime = Time.time + _requireClipTime;
        NotifyGameMessage _getData = (NotifyGameMessage)data;
        SC_SUBS_QUERY_ROOMLIST _roomListData = _getData.sC_SUBS_QUERY_ROOMLIST;
        // willShowMessage is read as a LocKey id when it parses as an integer, and is shown as
        // literal text otherwise; an empty result shows no box.
        if (_roomListData.willShowMessage != null && _roomListData.willShowMessage.Length > 0)
        {
            int _messageID = 0;
            string _message = string.Empty;
            if(int.TryParse(_roomListData.willShowMessage, out _messageID))
            {
                _message = LocManager.GetInstance().GetString((LocKey)_messageID);
            }
            else
            {
                _message = _roomListData.willShowMessage;
            }
            if (_message != null && _message != string.Empty)
            {
                GameObject _root = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
                if (_root != null)
                {
                    UIMessageBoxPage _msgBox = _root.GetComponent<UIMessageBoxPage>();
                    if (_msgBox != null)
                    {
                        _msgBox.ShowMessageBox(MessageBoxType.enMessageBoxType_OK, LocManager.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE), _message, OnShowMessageOK);
                    }
                }
            }
        }
        // The loading panel is closed and all six summary items are hidden before any data is
        // applied, so a type missing from this reply stays hidden.
        MLPanelMgr.Close(MLPanelMgr.Loading);
        mTable24Item.gameObject.SetActive(false);
        mTable24ItemV.gameObject.SetActive(false);
        mTable36Item.gameObject.SetActive(false);
        mTable36ItemV.gameObject.SetActive(false);
        mTable50Item.gameObject.SetActive(false);
        mTable50ItemV.gameObject.SetActive(false);
        // With no rooms, the method stops here. The game-closed notice is shown only when the
        // server sent no message of its own, so only one box appears.
        if (_roomListData.roomList == null || _roomListData.roomList.Length == 0)
        {
            if(string.IsNullOrEmpty(_roomListData.willShowMessage))
            {
                GameObject _root = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
                if (_root != null)
                {
                    UIMessageBoxPage _msgBox = _root.GetComponent<UIMessageBoxPage>();
                    if (_msgBox != null)
                    {
                        _msgBox.ShowMessageBox(MessageBoxType.enMessageBoxType_OK, LocManager.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE), LocManager.GetInstance().GetString(LocKey.KEY_GAME4_QUERY_FIXROOM_GAME_IS_CLOSE), OnShowMessageOK);
                    }
                }

            }
            return;
        }
        // The dictionary is rebuilt on every reply, so rooms from earlier replies never carry
        // over.
        RoomItemDataDic = new Dictionary<enTableType, List<UIRoomCasinoRoulettePageItem.sData>>() {
            { Game7.enTableType.T24, new List<UIRoomCasinoRoulettePageItem.sData>() },
            { Game7.enTableType.T36, new List<UIRoomCasinoRoulettePageItem.sData>() },
            { Game7.enTableType.T50, new List<UIRoomCasinoRoulettePageItem.sData>() },
        };

        CurTable24AllPlayerCount = 0;
        CurTable36AllPlayerCount = 0;
        CurTable50AllPlayerCount = 0;

        // -1 marks a blind that no room has set yet; the first matching room replaces it.
        CurTable24MinBlind = -1;
        CurTable24MaxBlind = -1;
        CurTable36MinBlind = -1;
        CurTable36MaxBlind = -1;
        CurTable50MinBlind = -1;
        CurTable50MaxBlind = -1;

        foreach (oneRoom roomData in _roomListData.roomList)
        {
            // Each room also adds to its type's player total. The type's blind range widens to the
            // lowest blindMin and the highest blindMax. Example: rooms 100-1000 and 50-500 give a
            // range of 50 to 1000, shown as GetKg(50)-GetKg(1000). Rooms of any other type are
            // skipped.
            if (roomData.roomType == 2)
            {
                UIRoomCasinoRoulettePageItem.sData _data = new UIRoomCasinoRoulettePageItem.sData()
                {
                    PriceRange = UIGame7Config.GetKg(roomData.blindMin) + "-" + UIGame7Config.GetKg(roomData.blindMax),
                    playerCount = roomData.playerCount,
                    roomId = roomData.roomId,
                    ballRecord = roomData.balls     // 回圈記錄
                };
                RoomItemDataDic[Game7.enTableType.T24].Add(_data);
                CurTable24AllPlayerCount += roomData.playerCount;
                if (CurTable24MinBlind == -1)
                {
                    CurTable24MinBlind = roomData.blindMin;
                }
                else
                {
                    CurTable24MinBlind = CurTable24MinBlind < roomData.blindMin ? CurTable24MinBlind : roomData.blindMin;
                }
                if (CurTable24MaxBlind == -1)
                {
                    CurTable24MaxBlind = roomData.blindMax;
                }
                else
                {
                    CurTable24MaxBlind = CurTable24MaxBlind > roomData.blindMax ? CurTable24MaxBlind : roomData.blindMax;
                }
            }
            else if (roomData.roomType == 3)
            {
                UIRoomCasinoRoulettePageItem.sData _data = new UIRoomCasinoRoulettePageItem.sData()
                {
                    PriceRange = UIGame7Config.GetKg(roomData.blindMin) + "-" + UIGame7Config.GetKg(roomData.blindMax),
                    playerCount = roomData.playerCount,
                    roomId = roomData.roomId,
                    ballRecord = roomData.balls     // 回圈記錄
                };
                RoomItemDataDic[Game7.enTableType.T36].Add(_data);
                CurTable36AllPlayerCount += roomData.playerCount;
                if (CurTable36MinBlind == -1)
                {
                    CurTable36MinBlind = roomData.blindMin;
                }
                else
                {
                    CurTable36MinBlind = CurTable36MinBlind < roomData.blindMin ? CurTable36MinBlind : roomData.blindMin;
                }
                if (CurTable36MaxBlind == -1)
                {
                    CurTable36MaxBlind = roomData.blindMax;
                }
                else
                {
                    CurTable36MaxBlind = CurTable36MaxBlind > roomData.blindMax ? CurTable36MaxBlind : roomData.blindMax;
                }
            }
            else if (roomData.roomType == 4)
            {
                UIRoomCasinoRoulettePageItem.sData _data = new UIRoomCasinoRoulettePageItem.sData()
                {
                    PriceRange = UIGame7Config.GetKg(roomData.blindMin) + "-" + UIGame7Config.GetKg(roomData.blindMax),
                    playerCount = roomData.playerCount,
                    roomId = roomData.roomId,
                    ballRecord = roomData.balls     // 回圈記錄
                };
                if (!RoomItemDataDic.ContainsKey(enTableType.T50))
                {
                    RoomItemDataDic[Game7.enTableType.T50] = new List<UIRoomCasinoRoulettePageItem.sData>();
                }
                RoomItemDataDic[Game7.enTableType.T50].Add(_data);
                CurTable50AllPlayerCount += roomData.playerCount;
                if (CurTable50MinBlind == -1)
                {
                    CurTable50MinBlind = roomData.blindMin;
                }
                else
                {
                    CurTable50MinBlind = CurTable50MinBlind < roomData.blindMin ? CurTable50MinBlind : roomData.blindMin;
                }
                if (CurTable50MaxBlind == -1)
                {
                    CurTable50MaxBlind = roomData.blindMax;
                }
                else
                {
                    CurTable50MaxBlind = CurTable50MaxBlind > roomData.blindMax ? CurTable50MaxBlind : roomData.blindMax;
                }
            }

        }
        // Summary items show the widest blind range and the total players of their type, plus the
        // ball record of the first room of that type only.
        if (RoomItemDataDic.ContainsKey(Game7.enTableType.T24) && RoomItemDataDic[Game7.enTableType.T24].Count > 0)
        {
            mTable24Item.SetData(Game7.UIGame7Config.GetKg(CurTable24MinBlind) + "-" + Game7.UIGame7Config.GetKg(CurTable24MaxBlind), CurTable24AllPlayerCount, RoomItemDataDic[Game7.enTableType.T24][0].ballRecord);
            mTable24Item.gameObject.SetActive(true);
            mTable24ItemV.SetData(Game7.UIGame7Config.GetKg(CurTable24MinBlind) + "-" + Game7.UIGame7Config.GetKg(CurTable24MaxBlind), CurTable24AllPlayerCount, RoomItemDataDic[Game7.enTableType.T24][0].ballRecord);
            mTable24ItemV.gameObject.SetActive(true);
        }
        if (RoomItemDataDic.ContainsKey(Game7.enTableType.T36) && RoomItemDataDic[Game7.enTableType.T36].Count > 0)
        {
            mTable36Item.SetData(Game7.UIGame7Config.GetKg(CurTable36MinBlind) + "-" + Game7.UIGame7Config.GetKg(CurTable36MaxBlind), CurTable36AllPlayerCount, RoomItemDataDic[Game7.enTableType.T36][0].ballRecord);
            mTable36Item.gameObject.SetActive(true);
            mTable36ItemV.SetData(Game7.UIGame7Config.GetKg(CurTable36MinBlind) + "-" + Game7.UIGame7Config.GetKg(CurTable36MaxBlind), CurTable36AllPlayerCount, RoomItemDataDic[Game7.enTableType.T36][0].ballRecord);
            mTable36ItemV.gameObject.SetActive(true);
        }
        if (RoomItemDataDic.ContainsKey(Game7.enTableType.T50) && RoomItemDataDic[Game7.enTableType.T50].Count > 0)
        {
            mTable50Item.SetData(Game7.UIGame7Config.GetKg(CurTable50MinBlind) + "-" + Game7.UIGame7Config.GetKg(CurTable50MaxBlind), CurTable50AllPlayerCount, RoomItemDataDic[Game7.enTableType.T50][0].ballRecord);
            mTable50Item.gameObject.SetActive(true);
            mTable50ItemV.SetData(Game7.UIGame7Config.GetKg(CurTable50MinBlind) + "-" + Game7.UIGame7Config.GetKg(CurTable50MaxBlind), CurTable50AllPlayerCount, RoomItemDataDic[Game7.enTableType.T50][0].ballRecord);
            mTable50ItemV.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Handles the server's reply to the leave request sent by OnClick_Home.
    /// </summary>
    private void ReceiveLeaveNumberGame(int aEvnet, object data)
    {
        ClientProto.SC_SUBS_LEAVE_NUMBERGAME_LOBBY _data = (ClientProto.SC_SUBS_LEAVE_NUMBERGAME_LOBBY)data;
        if (_data.isOk)
        {
            // On success the lobby page is shown from whichever lobby instance exists, trying the
            // horizontal one first.
            if (UILobby.Instance != null)
            {
                UILobby.Instance.ShowPage();
            }
            else if (UILobbyForVerticalReal.Instance != null)
            {
                UILobbyForVerticalReal.Instance.ShowPage();
            }
        }
        else
        {
            GameObject _tip = MLPanelMgr.Show(MLPanelMgr.Tips, false);
            if (_tip)
            {
                string _errMsg = LocManager.GetInstance().GetString(LocKey.KEY_GAME7_LOBBY_LEAVE_ERROR);

                // Placeholders in the localized error are filled from the reply. Example: inRoomId
                // 12 and roomType 3 put "12" in {ROOMID} and the 36-table title into the room-type
                // text.
                _errMsg = _errMsg.Replace("{ROOMID}", _data.inRoomId.ToString());
                _errMsg = _errMsg.Replace("{BLINDMIN}", Game7.UIGame7Config.GetKg(_data.blindMin));
                _errMsg = _errMsg.Replace("{BLINDMAX}", Game7.UIGame7Config.GetKg(_data.blindMax));
                string _roomTyp = string.Empty;
                switch (_data.roomType)
                {
                    case 2:
                        _roomTyp = LocManager.GetInstance().GetString(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_24);
                        break;
                    case 3:
                        _roomTyp = LocManager.GetInstance().GetString(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_36);
                        break;
                    case 4:
                        _roomTyp = LocManager.GetInstance().GetString(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_50);
                        break;
                    default:
                        break;
                }
                string _gameType = string.Empty;
                // {ROOMTYPE} is filled, and the game-name prefix added, only when inGameId is "7";
                // for any other id the placeholder stays in the text.
                switch (_data.inGameId)
                {
                    case "7":
                        _gameType = LocManager.GetInstance().GetString(LocKey.KEY_GAME7_GAME_NAME) + " : ";
                        _errMsg = _errMsg.Replace("{ROOMTYPE}", _roomTyp);
                        break;
                    default:
                        break;
                }
                _errMsg = _gameType + _errMsg;
                UITipsPage _page = _tip.GetComponent<UITipsPage>();
                // The tip is shown for 2 seconds.
                _page.ShowTips(_errMsg, 2f);
            }
        }
    }

    #region 離開房間
    /// <summary>
    /// Sends the leave request as JSON over the websocket without waiting. The page changes only
    /// when the reply comes back through the LEAVE_NUMBERGAME event.
    /// </summary>
    private void OnClick_Home()
    {
        ClientProto.CS_SUBS_LEAVE_NUMBERGAME_LOBBY sendData = new ClientProto.CS_SUBS_LEAVE_NUMBERGAME_LOBBY()
        {
            cmd = (int)ProtoIndexes.CMD_LEAVE_NUMBERGAME_LOBBY
        };
        string sendString = UnityEngine.JsonUtility.ToJson(sendData);
        WsNetMgr.Send(sendString);
    }
    #endregion
    #region 銀行

    private void OnClick_Cashier()
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
        // The Bank panel opens when the app identifier differs from
        // LoginManager.NORMAL_APP_LIVE_ID or the platform is Android; otherwise the BankGartaro
        // panel opens.
        if ((Application.identifier != LoginManager.NORMAL_APP_LIVE_ID) || (Application.platform == RuntimePlatform.Android))
        {
            GameObject _root = MLPanelMgr.Show(MLPanelMgr.Bank, false);
            if (_root != null)
            {
                UIBankPageForVertical _page = _root.GetComponent<UIBankPageForVertical>();
                if (_page != null)
                {
                    _page.OpenBankPage(false, true, string.Empty);
                }
                else
                {
                    UIBankPageForVertical _pageV = _root.GetComponent<UIBankPageForVertical>();
                    if(_pageV != null)
                    {
                        _pageV.OpenBankPage(false, true, string.Empty, true);
                    }
                }
            }
        }
        else
        {
            GameObject _root = MLPanelMgr.Show(MLPanelMgr.BankGartaro, false);
            if (_root != null)
            {
                UIBankGartaroPage _page = _root.GetComponent<UIBankGartaroPage>();
                if (_page != null)
                {
                    _page.OpenBankPage(false, true, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Opens the bank record page with NumberGame as the record source.
    /// </summary>
    private void OnClick_BankRecord()
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
        Debug.Log("银行存取记录");
        GameObject _root = MLPanelMgr.Show(MLPanelMgr.BankRecord, false);
        if (_root != null)
        {
            UIBankRecordPage _page = _root.GetComponent<UIBankRecordPage>();
            if (_page != null)
            {
                _page.OpenRecordPage(UIBankRecordPageWlClick.RecordSource.NumberGame);
            }
        }
    }

    #endregion

    /// <summary>
    /// Entry point of the page; it must run for the page to get data, because it registers the
    /// reply handlers and starts polling. Each listener is removed before it is added, so calling
    /// SetData again leaves only one subscription per event.
    /// </summary>
    public void SetData(string aGameID)
    {
        mButtonRoot.SetActive(false); 
        mButtonRootV.SetActive(false);
        GameID = aGameID;
        GlobalEventNotify.GetInstance().RemoveEventListener(EventKey.ROULETTE_LIST_INFO, ReceiveEnterRouletteScrollView);
        GlobalEventNotify.GetInstance().AddEventListener(EventKey.ROULETTE_LIST_INFO, ReceiveEnterRouletteScrollView);
        GlobalEventNotify.GetInstance().RemoveEventListener(EventKey.LEAVE_NUMBERGAME, ReceiveLeaveNumberGame);
        GlobalEventNotify.GetInstance().AddEventListener(EventKey.LEAVE_NUMBERGAME, ReceiveLeaveNumberGame);
        // Arms the 5-second retry: if no reply arrives by then, Update sends the query again.
        // Example: SetData at time 100 sets 105; if a reply comes at 103 the next poll moves to
        // 123.
        LobbyManager.GetInstance().QueryGameRoomList(aGameID, -10);
        _nextRequireTime = Time.time + _waitServerTime;

        // A pending LobbyManager.BalancedMsg is shown as a 2-second tip each time the page is set
        // up.
        if (!string.IsNullOrEmpty(LobbyManager.GetInstance().BalancedMsg))
        {
            GameObject _toast = MLPanelMgr.Show(MLPanelMgr.Tips, false);
            if (_toast != null)
            {
                UITipsPage _page = _toast.GetComponent<UITipsPage>();
                if (_page != null)
                {
                    _page.ShowTips(LobbyManager.GetInstance().BalancedMsg, 2f);
                }
            }
        }

    }

    /// <summary>
    /// Reverses OnEnable and the SetData subscriptions and drops the grouped room data. The next
    /// SetData and its reply rebuild that data.
    /// </summary>
    private void OnDisable()
    {
        if (_tableScrollCor != null)
        {
            StopCoroutine(_tableScrollCor);
            _tableScrollCor = null;
        }
        mTable24Item.onClick = null; // 點擊桌位
        mTable24ItemV.onClick = null;
        mTable36Item.onClick = null; // 點擊桌位
        mTable36ItemV.onClick = null;
        mTable50Item.onClick = null; // 點擊桌位
        mTable50ItemV.onClick = null;
        // GetInstanceWithoutCreate lets teardown skip the notifier when it no longer exists,
        // rather than creating one.
        GlobalEventNotify _notify = GlobalEventNotify.GetInstanceWithoutCreate();
        if (_notify != null)
        {
            _notify.RemoveEventListener(EventKey.ROULETTE_LIST_INFO, ReceiveEnterRouletteScrollView);
            _notify.RemoveEventListener(EventKey.LEAVE_NUMBERGAME, ReceiveLeaveNumberGame);
        }
        mHomeBtn.onClick.RemoveAllListeners();
        mHomeBtnV.onClick.RemoveAllListeners();
        mCashierBtn.onClick.RemoveAllListeners();
        mCashierBtnV.onClick.RemoveAllListeners();
        mTransformBtn.onClick.RemoveAllListeners();
        mTransformBtnV.onClick.RemoveAllListeners();
        mTable1Btn.onClick.RemoveListener(OnClick_Table1);
        mTable1BtnV.onClick.RemoveListener(OnClick_Table1_V);
        mTable2Btn.onClick.RemoveListener(OnClick_Table2);
        mTable2BtnV.onClick.RemoveListener(OnClick_Table2_V);
        mTable3Btn.onClick.RemoveListener(OnClick_Table3);
        mTable3BtnV.onClick.RemoveListener(OnClick_Table3_V);
        mTable4Btn.onClick.RemoveListener(OnClick_Table4);
        mTable4BtnV.onClick.RemoveListener(OnClick_Table4_V);

        if (RoomItemDataDic != null)
        {
            RoomItemDataDic.Clear();
            RoomItemDataDic = null;
        }
    }

    /// <summary>
    /// Unsubscribes again in case the page is destroyed without being disabled first, then releases
    /// every serialized and cached reference.
    /// </summary>
    private void OnDestroy()
    {
        GlobalEventNotify _notify = GlobalEventNotify.GetInstanceWithoutCreate();
        if (_notify != null)
        {
            _notify.RemoveEventListener(EventKey.ROULETTE_LIST_INFO, ReceiveEnterRouletteScrollView);
            _notify.RemoveEventListener(EventKey.LEAVE_NUMBERGAME, ReceiveLeaveNumberGame);
        }
        mHomeBtn = null;
        mHomeBtnV = null;
        mCashierBtn = null;
        mCashierBtnV = null;
        mTransformBtn = null;
        mTransformBtnV = null;
        mButtonRoot = null;
        mButtonRootV = null;
        mTable24Item = null;
        mTable24ItemV = null;
        mTable36Item = null;
        mTable36ItemV = null;
        mTable50Item = null;
        mTable50ItemV = null;
        mBkgBtn = null;
        mBkgBtnV = null;
        mTable1Btn = null;
        mTable1BtnV = null;
        mTable2Btn = null;
        mTable2BtnV = null;
        mTable3Btn = null;
        mTable3BtnV = null;
        mTable4Btn = null;
        mTable4BtnV = null;
        mTitleText = null;
        mTitleTextV = null;
        mPlayerNumText = null;
        mPlayerNumTextV = null;
        mTableIDRText = null;
        mTableIDRTextV = null;
        RoomItemDataDic = null;
        dataLst = null;
    }


    /// <summary>
    /// Per-type player totals, summed from the last room-list reply and shown in the title area
    /// when a type is opened.
    /// </summary>
    private int CurTable24AllPlayerCount = 0;
    private int CurTable36AllPlayerCount = 0;
    private int CurTable50AllPlayerCount = 0;

    /// <summary>
    /// Per-type lowest blindMin and highest blindMax from the last reply, using -1 as the
    /// not-yet-set mark.
    /// </summary>
    private long CurTable24MinBlind = -1;
    private long CurTable24MaxBlind = -1;
    private long CurTable36MinBlind = -1;
    private long CurTable36MaxBlind = -1;
    private long CurTable50MinBlind = -1;
    private long CurTable50MaxBlind = -1;

    /// <summary>
    /// Time of the next room-list query; -1 keeps polling off until SetData first sets it.
    /// </summary>
    private float _nextRequireTime = -1;
    /// <summary>
    /// Seconds to wait after a reply before the next query.
    /// </summary>
    private float _requireClipTime = 20;
    /// <summary>
    /// Seconds to wait after sending a query before sending it again when no reply has arrived.
    /// </summary>
    private float _waitServerTime = 5;

    /// <summary>
    /// Coroutine handle that OnDisable stops when it is set.
    /// </summary>
    private Coroutine _tableScrollCor = null;

    /// <summary>
    /// Polls the room list; Unity calls Update only while the page is enabled, so polling pauses
    /// when the page is disabled.
    /// </summary>
    private void Update()
    {
        // Each expired timer sends one query and sets the 5-second retry, so an unanswered query
        // is repeated every 5 seconds.
        if (_nextRequireTime < Time.time && _nextRequireTime != -1)
        {
            // require server data
            LobbyManager.GetInstance().QueryGameRoomList(GameID, -10);
            _nextRequireTime = Time.time + _waitServerTime;
        }
    }


    /// <summary>
    /// Opens the button panel for one table type. It sets the title and player total, then labels
    /// one button per room of that type.
    /// </summary>
    private void EnterRouletteRoom(List<UIRoomCasinoRoulettePageItem.sData> aItemDatalst, Game7.enTableType enTable)
    {
        if (!RoomItemDataDic.ContainsKey(enTable))
        {
            return;
        }
        mButtonRoot.SetActive(true);
        mButtonRootV.SetActive(true);
        #region 顯示button事件
        // Adds the background-click listener that closes the panel again.
        OpenUpEvent();
        #endregion
        #region 更換標題
        switch (enTable)
        {
            case Game7.enTableType.T24:
                mTitleText.text = LocManager.GetInstance().GetString(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_24);
                mTitleTextV.text = LocManager.GetInstance().GetString(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_24);
                mPlayerNumText.text = CurTable24AllPlayerCount + string.Empty;
                mPlayerNumTextV.text = CurTable24AllPlayerCount + string.Empty;
                break;
            case Game7.enTableType.T36:
                mTitleText.text = LocManager.GetInstance().GetString(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_36);
                mTitleTextV.text = LocManager.GetInstance().GetString(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_36);
                mPlayerNumText.text = CurTable36AllPlayerCount + string.Empty;
                mPlayerNumTextV.text = CurTable36AllPlayerCount + string.Empty;
                break;
            case Game7.enTableType.T50:
                mTitleText.text = LocManager.GetInstance().GetString(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_50);
                mTitleTextV.text = LocManager.GetInstance().GetString(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_50);
                mPlayerNumText.text = CurTable50AllPlayerCount + string.Empty;
                mPlayerNumTextV.text = CurTable50AllPlayerCount + string.Empty;
                break;
            default:
                mTitleText.text = string.Empty;
                mTitleTextV.text = string.Empty;
                mPlayerNumText.text = string.Empty;
                mPlayerNumTextV.text = string.Empty;
                break;
        }
        #endregion
        // Rooms beyond the number of price labels get no label. Labels are filled only up to the
        // room count, so any further labels keep their earlier text.
        dataLst = RoomItemDataDic[enTable];
        for (int i = 0; i < dataLst.Count; i++)
        {
            if (i < mTableIDRText.Length)
            {
                mTableIDRText[i].text = dataLst[i].PriceRange;
                // The label text is set first, then passed with 31 to UITools.FitFontSize.
                UITools.FitFontSize(mTableIDRText[i], 31);
            }
            if (i < mTableIDRTextV.Length)
            {
                mTableIDRTextV[i].text = dataLst[i].PriceRange;
                UITools.FitFontSize(mTableIDRTextV[i], 31);
            }
        }
        // Player-count texts are resized to their preferred width so the changed number fits.
        mPlayerNumText.rectTransform.sizeDelta = new Vector2(mPlayerNumText.preferredWidth, mPlayerNumText.rectTransform.sizeDelta.y);
        mPlayerNumTextV.rectTransform.sizeDelta = new Vector2(mPlayerNumTextV.preferredWidth, mPlayerNumTextV.rectTransform.sizeDelta.y);
    }

    private void OpenUpEvent()
    {
        mBkgBtn.onClick.AddListener(OnClick_Background);
        mBkgBtnV.onClick.AddListener(OnClick_Background);
    }

    private void CloseUpEvent()
    {
        mBkgBtn.onClick.RemoveListener(OnClick_Background);
        mBkgBtnV.onClick.RemoveListener(OnClick_Background);
    }

    /// <summary>
    /// Closes the button panel in both layouts and removes the background listener that OpenUpEvent
    /// added.
    /// </summary>
    private void OnClick_Background()
    {
        SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
        mButtonRoot.SetActive(false);
        mButtonRootV.SetActive(false);
        CloseUpEvent();
    }

}
