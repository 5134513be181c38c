/*
 * Shows a list of game rooms in two rows, in both a horizontal and a vertical layout, backed by a
 * small pool of reused item views, with sort, table-ID search, room-type tabs, refresh and
 * quick-seat controls. ShowGapleGameUI is the entry point: it wires the buttons, builds the item
 * pools in DoClearData, subscribes to the room-list and word events, sends the first room-list
 * query and starts the polling that Update repeats. OnQureyRoomListCallback loads each server
 * reply into _roomInfobothLst, the full set, and _roomInfoShowLst, the filtered and sorted view
 * that is actually laid out. DoResetPageInfo is the shared refresh step: it sizes the scroll
 * content, marks every pooled item as unbound, sorts, and lays items out through
 * OnScrollBoundaryRefesh and OnScrollBoundaryRefeshV. OnDisable removes the event and button
 * listeners, and in this class only ShowGapleGameUI adds them back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GAPLEProto;
using ClientProto;

namespace Valravik
{
    internal class UIRoomGaplePage : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// Start offsets for the top row (even pool slots) and bottom row (odd pool slots) in the
        /// horizontal layout; the column offset ItemWidth * column is added to x.
        /// </summary>
        [UnityEngine.SerializeField]
        protected Vector2 _scrollStartTopPstH = new Vector2(0, 0);
        [UnityEngine.SerializeField]
        protected Vector2 _scrollStartBotPstH = new Vector2(0, 0);
        /// <summary>
        /// Start offsets for the vertical layout; even slots use the Top offset and odd slots the
        /// Bot offset, and the row offset -ItemHeight * row is added to y.
        /// </summary>
        [UnityEngine.SerializeField]
        protected Vector2 _scrollStartTopPstV = new Vector2(0, 0);
        [UnityEngine.SerializeField]
        protected Vector2 _scrollStartBotPstV = new Vector2(0, 0);

        [UnityEngine.Header("Horizontal")]

        [UnityEngine.Space(10f)]
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text m_PlayerChipsText;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button m_BankButton;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button m_TranButton;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button m_HomeButton;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button m_SortTableButton;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button m_SortNameButton;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button m_SortStackesButton;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button m_RefreshButton;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button m_QuickSeatButton;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button[] m_RoomTypeButtonAry;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.InputField m_TableIdSearchInputField;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.ScrollRect m_ScrollRect;
        [UnityEngine.SerializeField]
        protected UIRoomGaplePageItem[] m_DataItems;

        [UnityEngine.Header("Vertical")]
        [UnityEngine.Space(10f)]
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Text m_PlayerChipsTextV;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button m_BankButtonV;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button m_TranButtonV;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button m_HomeButtonV;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button m_SortTableButtonV;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button m_SortNameButtonV;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button m_SortStackesButtonV;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button m_RefreshButtonV;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button m_QuickSeatButtonV;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button[] m_RoomTypeButtonAryV;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.InputField m_TableIdSearchInputFieldV;
        [UnityEngine.SerializeField]
        private UnityEngine.UI.ScrollRect m_ScrollRectV;
        [UnityEngine.SerializeField]
        protected UIRoomGaplePageItem[] m_DataItemsV;

        [UnityEngine.SerializeField]
        private UIWhirlScp m_UIWhirlScp;

        /// <summary>
        /// Text colours that SetTabButtonOff applies when its flag is true (selected tab) or false.
        /// </summary>
        [UnityEngine.SerializeField]
        protected UnityEngine.Color m_TabBtnTextOnColor = UnityEngine.Color.white;
        [UnityEngine.SerializeField]
        protected UnityEngine.Color m_TabBtnTextOffColor = new UnityEngine.Color(0x1A / 255f, 0x61 / 255f, 0x17 / 255f);

        /// <summary>
        /// The rooms that are laid out, after search filtering and sorting; OnTableIdSearch may
        /// replace this reference with a new list.
        /// </summary>
        protected List<oneRoom> _roomInfoShowLst;
        /// <summary>
        /// The full room list from the last server reply; search filters it into _roomInfoShowLst
        /// and never changes it.
        /// </summary>
        protected List<oneRoom> _roomInfobothLst;
        /// <summary>
        /// Pooled item views in the order they are bound; the scroll handlers rotate this order so
        /// that consecutive slots take consecutive data indices.
        /// </summary>
        protected List<UIRoomGaplePageItem> _roomInfoItemLst;
        protected List<UIRoomGaplePageItem> _roomInfoItemLstV;

        /// <summary>
        /// Set to -1 by DoResetPageInfo and compared with the computed column index at the start of
        /// each scroll refresh.
        /// </summary>
        private int _iCurIndex = -1;
        private int _iCurIndexV = -1;
        /// <summary>
        /// Number of two-item columns (or rows, in the vertical layout) in _roomInfoShowLst,
        /// rounded up; for example, 7 rooms give 4.
        /// </summary>
        private int _iTotalIndex = -1;
        private enumSortType _willSortStatus = enumSortType.TableUp; // At first time. It will sort by ID.
        private enumSortType _curSortStatus;
        private UnityEngine.UI.Button[] _roomTypeButtons;
        private UnityEngine.UI.Button[] _roomTypeButtonsV;
        /// <summary>
        /// Room type sent with each query, kept as the tab index plus 2; tab 0 maps to type 2, and
        /// SetTabButtonStatus subtracts 2 to find the tab again.
        /// </summary>
        protected int _iRoomTypeIndex = 2;
        private float _enterTime = -1;
        /// <summary>
        /// Time of the next automatic room-list query; -1 stops Update from polling until
        /// ShowGapleGameUI sets it.
        /// </summary>
        private float _nextQueryRoomList = -1f;
        private string _gameIdStr = string.Empty;




        /// <summary>
        /// Applies the pending sort choice and always re-sorts, even when the choice is unchanged,
        /// because callers run this after the list contents have been replaced or filtered.
        /// </summary>
        private void WillSortByStatus()
        {
            if (_curSortStatus != _willSortStatus)
            {
                _curSortStatus = _willSortStatus;
            }
            DoSortByStatusNoCpy(_curSortStatus);
        }




        /// <summary>
        /// Handles GAPLE_WORD by casting the payload to SC_CMD_LOBBY_WORD_GAME_body, so any other
        /// payload type throws InvalidCastException. An empty or null word shows nothing.
        /// </summary>
        protected void OnRecvRoomGameWordAni(int miParam0, object miParam1)
        {
            string mo = ((SC_CMD_LOBBY_WORD_GAME_body)miParam1).word;
            if (string.IsNullOrEmpty(mo))
                return;
            GameManager.ShowMessage(mo, GameManager.MessageType.enType_Box, string.Empty);
        }

        protected virtual void OnCloseButtonClicked()
        {
            SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);
            MLPanelMgr.Close(MLPanelMgr.GapleRoomList);
        }
        /// <summary>
        /// Rebinds the horizontal pool to the visible columns. The scrolled fraction is
        /// |anchoredPosition.x| / content width, and the first column is floor(_iTotalIndex *
        /// fraction). For example, 10 rooms give 5 columns; scrolled 2.3 item widths into content 5
        /// widths wide gives 0.46, so the column is 2 and binding starts at data index 4.
        /// </summary>
        private void OnScrollBoundaryRefesh(Vector2 miPosition)
        {
            // Skips overscroll beyond either end of the scroll range, so the elastic bounce does
            // not trigger a relayout.
            if (miPosition.x < 0 || miPosition.x > 1)
                return;

            float mnPrecent     = Mathf.Abs(m_ScrollRect.content.anchoredPosition.x) / m_ScrollRect.content.sizeDelta.x;
            int rfTotalPageIndex= _iTotalIndex;
            int mfIndex         = (int)(rfTotalPageIndex * mnPrecent);
            if (mfIndex == _iCurIndex)
                return;
            // When the pool holds every room, everything starts from column 0. Otherwise the
            // column is clamped into 0.._iTotalIndex - 1.
            if (_roomInfoShowLst.Count > _roomInfoItemLst.Count)
            {
                mfIndex = mfIndex < 0 ? 0 : mfIndex;
                mfIndex = mfIndex > _iTotalIndex - 1 ? _iTotalIndex - 1 : mfIndex;
            }
            else
            {
                mfIndex = 0;
            }

            // The first pooled item's index is -1 after DoResetPageInfo, so the early return below
            // never fires right after a reset and a full rebind follows.
            int mkIndex         = _roomInfoItemLst[0].index;
            if (mkIndex == mfIndex && mkIndex != -1) return;

            // Rotates the pool by the column difference. Moving the last item to the front (or the
            // first item to the back) once per step keeps the items that are still visible in
            // their relative order.
            if (mkIndex > mfIndex)
            {
                // left
                int diff = mkIndex - mfIndex;
                int count = _roomInfoItemLst.Count - 1;
                while (diff > 0)
                {
                    UIRoomGaplePageItem item = _roomInfoItemLst[count];
                    _roomInfoItemLst.RemoveAt(count); _roomInfoItemLst.Insert(0, item);
                    diff--;
                }
            }
            else if (mkIndex < mfIndex)
            {
                // right
                int diff = mfIndex - mkIndex;
                int count = _roomInfoItemLst.Count - 1;
                while (diff > 0)
                {
                    UIRoomGaplePageItem item = _roomInfoItemLst[0];
                    _roomInfoItemLst.Insert(_roomInfoItemLst.Count, item); _roomInfoItemLst.RemoveAt(0);
                    diff--;
                }
            }
       

            Vector2 fPosition;
            // Each column holds two rooms, so column c starts at data index 2c; that start is
            // always even, so slot parity matches the row (even slots top, odd slots bottom).
            int mpDataIndex = mfIndex * 2;
            for (int i = 0; i < _roomInfoItemLst.Count; i++)
            {
                if (0 <= mpDataIndex && mpDataIndex < _roomInfoShowLst.Count)
                {
                    // Only repositions and shows the item when OnCreate returns true. When it
                    // returns false, the item keeps its current position and active state.
                    bool isAllRefresh = _roomInfoItemLst[i].OnCreate(mpDataIndex, _roomInfoShowLst[mpDataIndex]);
                    if (isAllRefresh)
                    {
                        if (i % 2 == 0)//top
                        {
                            // The column is mpDataIndex / 2 with integer division; for example,
                            // data index 5 lands in column 2 at x = 2 * ItemWidth +
                            // _scrollStartTopPstH.x (or the Bot offset for odd slots).
                            fPosition.x = _roomInfoItemLst[i].ItemWidth * (mpDataIndex / 2) + _scrollStartTopPstH.x;
                            fPosition.y = _scrollStartTopPstH.y;
                        }
                        else//bot
                        {
                            fPosition.x = _roomInfoItemLst[i].ItemWidth * (mpDataIndex / 2) + _scrollStartBotPstH.x;
                            fPosition.y = _scrollStartBotPstH.y;
                        }

                        _roomInfoItemLst[i].setPosition(fPosition);
                        _roomInfoItemLst[i].gameObject.SetActive(true);
                    }
                    ++mpDataIndex;
                }
                else
                {
                    // Slots past the end of the data are hidden, which happens on the last partial
                    // column or when the list is short.
                    _roomInfoItemLst[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Takes a room-type index, not a tab index: button i in both layouts gets true (selected
        /// image and on colour) only when i equals the index minus 2. For example, type 3 selects
        /// tab 1.
        /// </summary>
        protected void SetTabButtonStatus(int miButtonIndex)
        {
            for (int i = 0; i < m_RoomTypeButtonAry.Length; i++)
            {
                SetTabButtonOff(m_RoomTypeButtonAry[i], i == miButtonIndex - 2);
            }
            for (int i = 0; i < m_RoomTypeButtonAryV.Length; i++)
            {
                SetTabButtonOff(m_RoomTypeButtonAryV[i], i == miButtonIndex - 2);
            }
        }
        /// <summary>
        /// Resets the table and name sort arrows to unrotated, sets the pending sort back to
        /// ascending table ID, and clears the shown list. A failure here, such as an arrow button
        /// with fewer than two children, is logged and the rest of the reset is skipped.
        /// </summary>
        protected void DoResetData()
        {
            try
            {
                Transform mfTransform;
                // table1
                mfTransform = m_SortTableButton.transform.GetChild(1);
                mfTransform.localRotation = Quaternion.Euler(0, 0, 0);
                if (m_SortTableButtonV != null)
                    m_SortTableButtonV.transform.GetChild(1).localRotation = Quaternion.Euler(0, 0, 0);

                // name2
                mfTransform = m_SortNameButton.transform.GetChild(1);
                mfTransform.localRotation = Quaternion.Euler(0, 0, 0);
                if (m_SortNameButtonV != null)
                    m_SortNameButtonV.transform.GetChild(1).localRotation = Quaternion.Euler(0, 0, 0);

                _willSortStatus = enumSortType.TableUp;

                DoClearContent();
            }
            catch (Exception ex)
            {
                Debug.LogError("Error at refresh. " + ex.Message);
            }
        }
        /// <summary>
        /// The order matters: DoClearData must run before DoClearContent and DoResetData, because
        /// DoResetPageInfo indexes the item pools that DoClearData creates on its first call.
        /// miRoomTypeIndex is a tab index and is stored with +2.
        /// </summary>
        public void ShowGapleGameUI(string miGameID, int miRoomTypeIndex)
        {
            _gameIdStr = miGameID;
            _enterTime = Time.time;

            DoAddButtonEvents();
            DoClearData(null);
            // Both sort states are cleared to None; DoResetData then sets the pending sort to
            // TableUp.
            _curSortStatus = enumSortType.None;
            _willSortStatus = enumSortType.None;
            _iRoomTypeIndex = miRoomTypeIndex + 2;
            DoClearContent();
            DoResetData();

            GlobalEventNotify.GetInstance().AddEventListener(EventKey.GAPLE_ROOMLIST, OnQureyRoomListCallback);
            GlobalEventNotify.GetInstance().AddEventListener(EventKey.GAPLE_WORD, OnRecvRoomGameWordAni);

            DoQueryRommList();

            // Starts the periodic re-query that Update performs.
            _nextQueryRoomList = Time.time + GameCommon.CUR_QUERY_ROOMLIST_INTERVAL;
            m_PlayerChipsText.text = MoneyUtil.FormatMoney(LoginManager.GetInstance().GetAccountBaseInfo().coin);
            if (m_PlayerChipsTextV != null)
                m_PlayerChipsTextV.text = MoneyUtil.FormatMoney(LoginManager.GetInstance().GetAccountBaseInfo().coin);
            RequestGameWordAni();
        }




        /// <summary>
        /// The null checks let either layout be absent, but both room-type arrays must be assigned,
        /// because their Length is read without a check.
        /// </summary>
        protected virtual void DoAddButtonEvents()
        {
            if (m_BankButton != null) m_BankButton.onClick.AddListener(OnBankButtonClicked);
            if (m_BankButtonV != null) m_BankButtonV.onClick.AddListener(OnBankButtonClicked);
            if (m_HomeButton != null) m_HomeButton.onClick.AddListener(OnCloseButtonClicked);
            if (m_HomeButtonV != null) m_HomeButtonV.onClick.AddListener(OnCloseButtonClicked);
            if (m_TranButton != null) m_TranButton.onClick.AddListener(UITools.OpenBankRecordPage);
            if (m_TranButtonV != null) m_TranButtonV.onClick.AddListener(UITools.OpenBankRecordPage);

            if (m_ScrollRect != null) m_ScrollRect.onValueChanged.AddListener(OnScrollBoundaryRefesh);
            if (m_ScrollRectV != null) m_ScrollRectV.onValueChanged.AddListener(OnScrollBoundaryRefeshV);

            if (m_SortTableButton != null) m_SortTableButton.onClick.AddListener(DoSortID);
            if (m_SortTableButtonV != null) m_SortTableButtonV.onClick.AddListener(DoSortID);
            if (m_SortNameButton != null) m_SortNameButton.onClick.AddListener(OnSortName);
            if (m_SortNameButtonV != null) m_SortNameButtonV.onClick.AddListener(OnSortName);
            if (m_SortStackesButton != null) m_SortStackesButton.onClick.AddListener(OnSortBlind);
            if (m_SortStackesButtonV != null) m_SortStackesButtonV.onClick.AddListener(OnSortBlind);
            if (m_RefreshButton != null) m_RefreshButton.onClick.AddListener(OnRefresh);
            if (m_RefreshButtonV != null) m_RefreshButtonV.onClick.AddListener(OnRefresh);
            if (m_QuickSeatButton != null) m_QuickSeatButton.onClick.AddListener(DoQuickSeat);
            if (m_QuickSeatButtonV != null) m_QuickSeatButtonV.onClick.AddListener(DoQuickSeat);

            if (m_TableIdSearchInputField != null) m_TableIdSearchInputField.onValueChanged.AddListener(OnTableIdSearch);
            if (m_TableIdSearchInputFieldV != null) m_TableIdSearchInputFieldV.onValueChanged.AddListener(OnTableIdSearch);

            // Keeps the arrays so DoRemoveButtonEvents can clear these buttons' listeners.
            _roomTypeButtons = m_RoomTypeButtonAry;
            _roomTypeButtonsV = m_RoomTypeButtonAryV;
            for (int i = 0; i < m_RoomTypeButtonAry.Length; i++)
            {
                // A fresh local on each iteration gives each delegate its own tab index; capturing
                // i instead would give every button the final loop value.
                int miroomIndex = i;
                m_RoomTypeButtonAry[i].onClick.AddListener(delegate()
                {
                    OnTabButtonClicked(miroomIndex);
                });
            }
            for (int i = 0; i < m_RoomTypeButtonAryV.Length; i++)
            {
                int miroomIndex = i;
                m_RoomTypeButtonAryV[i].onClick.AddListener(delegate()
                {
                    OnTabButtonClicked(miroomIndex);
                });
            }
        }
        /// <summary>
        /// Filters by table-ID prefix on the decimal room ID, so "12" matches rooms 12, 120 and
        /// 1234. An empty string restores the full list, and does nothing when the shown list
        /// already has the same count.
        /// </summary>
        protected virtual void OnTableIdSearch(string miTableID)
        {
            if (string.IsNullOrEmpty(miTableID))
            {
                if (_roomInfoShowLst.Count == _roomInfobothLst.Count)
                    return;
                _roomInfoShowLst.Clear(); _roomInfobothLst.ForEach(delegate(oneRoom value) { _roomInfoShowLst.Add(value); });
            }
            else
                _roomInfoShowLst = _roomInfobothLst.FindAll(delegate(oneRoom value) { return value.roomId.ToString().StartsWith(miTableID); });

            // Re-sorts the new view and lays it out from the current scroll position.
            DoResetPageInfo();
        }
        /// <summary>
        /// Clears the shown rooms and the search text, resets the sort to ascending table ID, then
        /// queries again; the list fills when OnQureyRoomListCallback runs.
        /// </summary>
        protected virtual void OnRefresh()
        {
            SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);

            DoClearContent();
            if (m_TableIdSearchInputField != null)
                m_TableIdSearchInputField.text = string.Empty;
            if (m_TableIdSearchInputFieldV != null)
                m_TableIdSearchInputFieldV.text = string.Empty;
            DoResetData();
            DoQueryRommList();
        }
        /// <summary>
        /// Converts the tab index to a room type, empties the view right away so rooms of the old
        /// type are not shown, highlights the tab, and queries the new type.
        /// </summary>
        protected virtual void OnTabButtonClicked(int miRoomTypeIndex)
        {
            SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);

            _iRoomTypeIndex = miRoomTypeIndex + 2;
            DoClearContent();
            SetTabButtonStatus(_iRoomTypeIndex);
            DoQueryRommList();
        }
        private void Update()
        {
            // check for request
            if (_nextQueryRoomList < Time.time && _nextQueryRoomList != -1)
            {
                _nextQueryRoomList = Time.time + GameCommon.CUR_QUERY_ROOMLIST_INTERVAL;
                DoQueryRommList();
            }
        }
        private void OnDisable()
        {
            // Removes the listeners only when a notifier instance already exists, using
            // GetInstanceWithoutCreate for the check.
            if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
            {
                GlobalEventNotify.GetInstance().RemoveEventListener(EventKey.GAPLE_ROOMLIST, OnQureyRoomListCallback);
                GlobalEventNotify.GetInstance().RemoveEventListener(EventKey.GAPLE_WORD, OnRecvRoomGameWordAni);
            }
            DoRemoveButtonEvents();
        }






        protected virtual void DoRemoveButtonEvents()
        {
            if (m_BankButton != null) m_BankButton.onClick.RemoveListener(OnBankButtonClicked);
            if (m_BankButtonV != null) m_BankButtonV.onClick.RemoveListener(OnBankButtonClicked);
            if (m_HomeButton != null) m_HomeButton.onClick.RemoveListener(OnCloseButtonClicked);
            if (m_HomeButtonV != null) m_HomeButtonV.onClick.RemoveListener(OnCloseButtonClicked);
            // These buttons get method-group listeners in DoAddButtonEvents, but here all their
            // listeners are cleared.
            if (m_TranButton != null) m_TranButton.onClick.RemoveAllListeners();
            if (m_TranButtonV != null) m_TranButtonV.onClick.RemoveAllListeners();

            if (m_ScrollRect != null) m_ScrollRect.onValueChanged.RemoveListener(OnScrollBoundaryRefesh);
            if (m_ScrollRectV != null) m_ScrollRectV.onValueChanged.RemoveListener(OnScrollBoundaryRefeshV);
            if (m_SortTableButton != null) m_SortTableButton.onClick.RemoveListener(DoSortID);
            if (m_SortTableButtonV != null) m_SortTableButtonV.onClick.RemoveListener(DoSortID);
            if (m_SortNameButton != null) m_SortNameButton.onClick.RemoveListener(OnSortName);
            if (m_SortNameButtonV != null) m_SortNameButtonV.onClick.RemoveListener(OnSortName);
            if (m_SortStackesButton != null) m_SortStackesButton.onClick.RemoveListener(OnSortBlind);
            if (m_SortStackesButtonV != null) m_SortStackesButtonV.onClick.RemoveListener(OnSortBlind);
            if (m_RefreshButton != null) m_RefreshButton.onClick.RemoveListener(OnRefresh);
            if (m_RefreshButtonV != null) m_RefreshButtonV.onClick.RemoveListener(OnRefresh);
            if (m_QuickSeatButton != null) m_QuickSeatButton.onClick.RemoveListener(DoQuickSeat);
            if (m_QuickSeatButtonV != null) m_QuickSeatButtonV.onClick.RemoveListener(DoQuickSeat);

            if (m_TableIdSearchInputField != null) m_TableIdSearchInputField.onValueChanged.RemoveListener(OnTableIdSearch);
            if (m_TableIdSearchInputFieldV != null) m_TableIdSearchInputFieldV.onValueChanged.RemoveListener(OnTableIdSearch);
            // The tab buttons received anonymous delegates with no stored reference, so
            // RemoveListener cannot match them; RemoveAllListeners is used instead.
            if (_roomTypeButtons != null)
            {
                for (int i = _roomTypeButtons.Length - 1; i >= 0; i--)
                    _roomTypeButtons[i].onClick.RemoveAllListeners();
            }
            if (_roomTypeButtonsV != null)
            {
                for (int i = _roomTypeButtonsV.Length - 1; i >= 0; i--)
                    _roomTypeButtonsV[i].onClick.RemoveAllListeners();
            }
        }
        /// <summary>
        /// Despite the name, true marks the tab as selected: it shows the second Image found by
        /// GetComponentsInChildren (which also includes the button's own Image and inactive
        /// children) and applies the on colour. A missing Image or Text is logged and not thrown.
        /// </summary>
        protected virtual void SetTabButtonOff(Button miBtn, bool miValue)
        {
            try
            {
                if (miBtn != null)
                {
                    Image[] fImgs = miBtn.transform.GetComponentsInChildren<Image>(true);
                    fImgs[1].gameObject.SetActive(miValue);
                    miBtn.transform.GetComponentInChildren<Text>().color = miValue ? m_TabBtnTextOnColor : m_TabBtnTextOffColor;
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("Set tab button error! " + ex.Message);
            }
        }
        /// <summary>
        /// Toggles the sort by blind. Quaternion.Euler(180, 0, 0) has x == 1, so x != 1 means the
        /// arrow is not flipped: the first click flips it and sorts descending, and the next click
        /// sorts ascending. The vertical arrow copies the same rotation.
        /// </summary>
        protected virtual void OnSortBlind()
        {
            SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);

            Transform mfTransform = m_SortStackesButton.transform.GetChild(1);
            if (mfTransform.localRotation.x != 1)
            {
                mfTransform.localRotation = Quaternion.Euler(180, 0, 0);
                _willSortStatus = enumSortType.StackesDown;
            }
            else
            {
                mfTransform.localRotation = Quaternion.Euler(0, 0, 0);
                _willSortStatus = enumSortType.StackesUp;
            }
            if (m_SortStackesButtonV != null)
                m_SortStackesButtonV.transform.GetChild(1).localRotation = mfTransform.localRotation;

            DoResetPageInfo();

        }
        private void Start()
        {
            // Lets the whirl component report orientation changes to DispatchWhirlStatus;
            // OnDestroy removes this handler.
            if (m_UIWhirlScp != null) m_UIWhirlScp.AddHandFunction(DispatchWhirlStatus);
        }
        protected virtual void DoQueryRommList()
        {
            // Sends the stored game ID and room-type index; the reply is handled in
            // OnQureyRoomListCallback.
            LobbyManager.GetInstance().QueryGameRoomList(_gameIdStr, _iRoomTypeIndex);
        }
        protected virtual void DoEnterRoom(int miTableID)
        {
            // Bound to every pooled item's onRoomEnterClick in DoClearData; the table ID is sent
            // as a decimal string.
            LobbyManager.GetInstance().SendRoomEnter(_gameIdStr, miTableID.ToString(), -1L);
        }
      
        protected virtual void OnBankButtonClicked()
        {
            SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);

            UITools.OpenBankPage(false);
        }
        /// <summary>
        /// Serialises a word-game command carrying the current game ID to JSON with JsonUtility and
        /// sends it through WsNetMgr.
        /// </summary>
        protected virtual void RequestGameWordAni()
        {
            string fStrHDJson;
            CS_CMD_LOBBY_WORD_GAME gameWordFlash = new CS_CMD_LOBBY_WORD_GAME
            {
                cmd = (int)ProtoIndexes.CMD_LOBBY_WORD_GAME,
                body = new CS_CMD_LOBBY_WORD_GAME_body
                {
                    gameId = _gameIdStr,
                }
            };

            fStrHDJson = JsonUtility.ToJson(gameWordFlash);
            WsNetMgr.Send(fStrHDJson, false);
        }
        /// <summary>
        /// Updates both chip labels; the horizontal label must be assigned, while the vertical one
        /// is optional.
        /// </summary>
        protected void SetNewPlayerChipsText(long miValue)
        {
            m_PlayerChipsText.text = MoneyUtil.FormatMoney(miValue);
            if (m_PlayerChipsTextV != null)
                m_PlayerChipsTextV.text = MoneyUtil.FormatMoney(miValue);
        }
        protected virtual void DoQuickSeat()
        {
            SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);

            UIGame42QuickSeatPage.Show(_gameIdStr);
        }
        /// <summary>
        /// Same arrow-flip toggle as OnSortBlind, applied to room ID: the first click sorts
        /// descending (TableDown), and the next click sorts ascending.
        /// </summary>
        protected virtual void DoSortID()
        {
            SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);

            Transform mfTransform = m_SortTableButton.transform.GetChild(1);
            if (mfTransform.localRotation.x != 1)
            {
                mfTransform.localRotation = Quaternion.Euler(180, 0, 0);
                _willSortStatus = enumSortType.TableDown;
            }
            else
            {
                mfTransform.localRotation = Quaternion.Euler(0, 0, 0);
                _willSortStatus = enumSortType.TableUp;
            }
            if (m_SortTableButtonV != null)
                m_SortTableButtonV.transform.GetChild(1).localRotation = mfTransform.localRotation;

            DoResetPageInfo();
        }
        /// <summary>
        /// Shared refresh step after any change to data or sort. The column count is rounded up (7
        /// rooms → 3 + 1 = 4), the horizontal content becomes ItemWidth * 4 wide and 460 high, and
        /// the vertical content becomes 633 wide and ItemHeight * 4 high. Needs at least one
        /// horizontal pooled item.
        /// </summary>
        protected void DoResetPageInfo()
        {
            int dataCount = _roomInfoShowLst.Count;
            _iTotalIndex = dataCount / 2 + (dataCount % 2);
            m_ScrollRect.content.GetComponent<RectTransform>().sizeDelta = new Vector2(_roomInfoItemLst[0].ItemWidth * _iTotalIndex, 460f);
            if (m_ScrollRectV != null && _roomInfoItemLstV.Count > 0)
                m_ScrollRectV.content.GetComponent<RectTransform>().sizeDelta = new Vector2(633f, _roomInfoItemLstV[0].ItemHeight * _iTotalIndex);

            _iCurIndex = -1;
            _iCurIndexV = -1;
            // Setting every index, and the name, to -1 marks all items unbound, so the next scroll
            // refresh rotates and rebinds every slot.
            for (int i = 0; i < _roomInfoItemLst.Count; i++)
                _roomInfoItemLst[i].name = (_roomInfoItemLst[i].index = -1).ToString();
            for (int i = 0; i < _roomInfoItemLstV.Count; i++)
                _roomInfoItemLstV[i].name = (_roomInfoItemLstV[i].index = -1).ToString();
            // Sorting must happen before the layout calls so items bind in sorted order.
            WillSortByStatus();
            OnScrollBoundaryRefesh(m_ScrollRect.normalizedPosition);
            if (m_ScrollRectV != null && _roomInfoItemLstV.Count > 0)
                OnScrollBoundaryRefeshV(m_ScrollRectV.normalizedPosition);
        }
        /// <summary>
        /// Carries the scroll position over when the orientation changes. A vertical normalized
        /// position of 1 is the top, where the list starts, while horizontal 0 is the left, so each
        /// side is mapped to 1 minus the other. For example, vertical 1 becomes horizontal 0, and
        /// horizontal 0.25 becomes vertical 0.75. Does nothing unless both scroll rects exist.
        /// </summary>
        protected virtual void DispatchWhirlStatus(UIWhirlScp.Type mStatus) 
        { 
            if (m_ScrollRect == null || m_ScrollRectV == null)
                return;
            if (mStatus == UIWhirlScp.Type.Horizontal)
            {
                m_ScrollRect.horizontalNormalizedPosition = 1f - m_ScrollRectV.verticalNormalizedPosition;
                OnScrollBoundaryRefesh(m_ScrollRect.normalizedPosition);
            }
            else if (mStatus == UIWhirlScp.Type.Vertical)
            {
                m_ScrollRectV.verticalNormalizedPosition = 1f - m_ScrollRect.horizontalNormalizedPosition;
                OnScrollBoundaryRefeshV(m_ScrollRectV.normalizedPosition);
            }
        
        }
        private void OnDestroy() 
        {
            if (m_UIWhirlScp != null) m_UIWhirlScp.RemoveHandFunction(DispatchWhirlStatus);
            if (m_DataItems != null) 
            {
                for (int i = 0; i < m_DataItems.Length; i++) 
                {
                    // DoClearData assigned DoEnterRoom with =, so removing it here leaves the item
                    // with no enter handler.
                    m_DataItems[i].onRoomEnterClick -= DoEnterRoom;
                }
            }
            if (m_DataItemsV != null)
            {
                for (int i = 0; i < m_DataItemsV.Length; i++)
                {
                    m_DataItemsV[i].onRoomEnterClick -= DoEnterRoom;
                }
            }
        }
        /// <summary>
        /// Sorts _roomInfoShowLst in place with one comparer per sort type: Up is ascending and
        /// Down is descending. None and unknown types compare every pair as equal. List.Sort is not
        /// stable, so rooms with equal keys may change order between sorts.
        /// </summary>
        private void DoSortByStatusNoCpy(enumSortType miType)
        {
            Comparison<oneRoom> fCou = delegate(oneRoom oneX, oneRoom oneY)
            {
                int recover = 0;
                switch (miType)
                {
                    case enumSortType.None:
                        break;
                    case enumSortType.TableUp:
                        recover = oneX.roomId.CompareTo(oneY.roomId);
                        break;
                    case enumSortType.TableDown:
                        recover = oneY.roomId.CompareTo(oneX.roomId);
                        break;
                    case enumSortType.PlayerUp:
                        recover = oneX.playerCount.CompareTo(oneY.playerCount);
                        break;
                    case enumSortType.PlayerDown:
                        recover = oneY.playerCount.CompareTo(oneX.playerCount);
                        break;
                    case enumSortType.StackesUp:
                        recover = oneX.blind.CompareTo(oneY.blind);
                        break;
                    case enumSortType.StackesDown:
                        recover = oneY.blind.CompareTo(oneX.blind);
                        break;
                    default:
                        break;
                }
                return recover;
            };
            _roomInfoShowLst.Sort(fCou);
        }
        /// <summary>
        /// Writes the same text to both search fields so the two layouts stay in step.
        /// </summary>
        protected void DoSetTableIdSearchText(string miText)
        {
            if (m_TableIdSearchInputField != null)
                m_TableIdSearchInputField.text = miText;
            if (m_TableIdSearchInputFieldV != null)
                m_TableIdSearchInputFieldV.text = miText;
        }
        /// <summary>
        /// Same arrow-flip toggle as OnSortBlind, but it sorts by playerCount: the first click
        /// sorts descending, and the next click sorts ascending.
        /// </summary>
        protected virtual void OnSortName()
        {
            SoundManager.GetInstance().PlaySound(SoundDefine.NormalClick);

            Transform mfTransform = m_SortNameButton.transform.GetChild(1);
            if (mfTransform.localRotation.x != 1)
            {
                mfTransform.localRotation = Quaternion.Euler(180, 0, 0);
                _willSortStatus = enumSortType.PlayerDown;
            }
            else
            {
                mfTransform.localRotation = Quaternion.Euler(0, 0, 0);
                _willSortStatus = enumSortType.PlayerUp;
            }
            if (m_SortNameButtonV != null)
                m_SortNameButtonV.transform.GetChild(1).localRotation = mfTransform.localRotation;

            DoResetPageInfo();
        }
        /// <summary>
        /// Empties only the shown view; the full list stays, so a later search can restore it. The
        /// layout is then refreshed to hide every item.
        /// </summary>
        private void DoClearContent()
        {
            if (_roomInfoShowLst != null)
                _roomInfoShowLst.Clear();
            DoResetPageInfo();
        }

        /// <summary>
        /// Vertical counterpart of OnScrollBoundaryRefesh: it uses the y position and content
        /// height, and each row holds two items side by side.
        /// </summary>
        private void OnScrollBoundaryRefeshV(Vector2 miPosition)
        {
            if (miPosition.y < 0 || miPosition.y > 1)
                return;

            float mnPrecent = Mathf.Abs(m_ScrollRectV.content.anchoredPosition.y) / m_ScrollRectV.content.sizeDelta.y;
            int rfTotalPageIndex = _iTotalIndex;
            int mfIndex = (int)(rfTotalPageIndex * mnPrecent);
            if (mfIndex == _iCurIndexV)
                return;
            // Same clamping as the horizontal handler, compared against the vertical pool size,
            // which can be empty when there are no vertical items.
            if (_roomInfoShowLst.Count > _roomInfoItemLstV.Count)
            {
                mfIndex = mfIndex < 0 ? 0 : mfIndex;
                mfIndex = mfIndex > _iTotalIndex - 1 ? _iTotalIndex - 1 : mfIndex;
            }
            else
            {
                mfIndex = 0;
            }

            int mkIndex = _roomInfoItemLstV[0].index;
            if (mkIndex == mfIndex && mkIndex != -1) return;

            if (mkIndex > mfIndex)
            {
                // left
                int diff = mkIndex - mfIndex;
                int count = _roomInfoItemLstV.Count - 1;
                while (diff > 0)
                {
                    UIRoomGaplePageItem item = _roomInfoItemLstV[count];
                    _roomInfoItemLstV.RemoveAt(count); _roomInfoItemLstV.Insert(0, item);
                    diff--;
                }
            }
            else if (mkIndex < mfIndex)
            {
                // right
                int diff = mfIndex - mkIndex;
                int count = _roomInfoItemLstV.Count - 1;
                while (diff > 0)
                {
                    UIRoomGaplePageItem item = _roomInfoItemLstV[0];
                    _roomInfoItemLstV.Insert(_roomInfoItemLstV.Count, item); _roomInfoItemLstV.RemoveAt(0);
                    diff--;
                }
            }


            Vector2 fPosition;
            int mpDataIndex = mfIndex * 2;
            for (int i = 0; i < _roomInfoItemLstV.Count; i++)
            {
                if (0 <= mpDataIndex && mpDataIndex < _roomInfoShowLst.Count)
                {
                    bool isAllRefresh = _roomInfoItemLstV[i].OnCreate(mpDataIndex, _roomInfoShowLst[mpDataIndex]);
                    if (isAllRefresh)
                    {
                        if (i % 2 == 0)//top Left
                        {
                            fPosition.x = _scrollStartTopPstV.x;
                            // Rows grow downward, so y decreases per row; for example, data index
                            // 3 is row 1, placed at y = -ItemHeight + _scrollStartBotPstV.y and x
                            // = _scrollStartBotPstV.x.
                            fPosition.y = -_roomInfoItemLstV[i].ItemHeight * (mpDataIndex / 2) + _scrollStartTopPstV.y;
                        }
                        else//bot right
                        {
                            fPosition.x = _scrollStartBotPstV.x;
                            fPosition.y = -_roomInfoItemLstV[i].ItemHeight * (mpDataIndex / 2) + _scrollStartBotPstV.y;
                        }

                        _roomInfoItemLstV[i].setPosition(fPosition);
                        _roomInfoItemLstV[i].gameObject.SetActive(true);
                    }
                    ++mpDataIndex;
                }
                else
                {
                    // Slots past the end of the data are hidden.
                    _roomInfoItemLstV[i].gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// On the first call, creates both lists and both item pools and binds each item's enter
        /// click to DoEnterRoom; the vertical pool stays empty without m_DataItemsV. Each call then
        /// replaces both lists with miData (null leaves them empty), so they share the same room
        /// objects, and relays out the view.
        /// </summary>
        private void DoClearData(GAPLEProto.oneRoom[] miData)
        {
            if (_roomInfoShowLst == null)
                _roomInfoShowLst = new List<oneRoom>();
            if (_roomInfobothLst == null)
                _roomInfobothLst = new List<oneRoom>();
            if (_roomInfoItemLst == null)
            {
                _roomInfoItemLst = new List<UIRoomGaplePageItem>();
                for (int i = 0; i < m_DataItems.Length; i++)
                {
                    _roomInfoItemLst.Add(m_DataItems[i]);
                    m_DataItems[i].onRoomEnterClick = DoEnterRoom;
                }
            }
            if (_roomInfoItemLstV == null)
            {
                _roomInfoItemLstV = new List<UIRoomGaplePageItem>();
                if (m_DataItemsV != null)
                {
                    for (int i = 0; i < m_DataItemsV.Length; i++)
                    {
                        _roomInfoItemLstV.Add(m_DataItemsV[i]);
                        m_DataItemsV[i].onRoomEnterClick = DoEnterRoom;
                    }
                }
            }
            _roomInfoShowLst.Clear();
            _roomInfobothLst.Clear();
            if (miData != null)
            {
                _roomInfobothLst.AddRange(miData);
                _roomInfoShowLst.AddRange(miData);
            }
            DoResetPageInfo();
        }

        /// <summary>
        /// Applies a room-list reply. DoResetData runs first so the new rooms are sorted by
        /// ascending table ID when DoClearData relays out. The room type from the server replaces
        /// the one chosen on the tab, and its tab is highlighted. The search is cleared, the chip
        /// labels are set from allJetton, GAPLE_GROUP_SEND is raised, and any non-empty message is
        /// shown as a tip.
        /// </summary>
        protected virtual void OnQureyRoomListCallback(int iEvent, object iParam)
        {
            SubsQueryRoomListData fRoomListData = (SubsQueryRoomListData)iParam;
            SC_SUBS_QUERY_ROOMLIST fSC_SUBS_QUERY_ROOMLIST = fRoomListData.allRoom;

            DoResetData();
            _iRoomTypeIndex = fSC_SUBS_QUERY_ROOMLIST.roomType;
            SetTabButtonStatus(fSC_SUBS_QUERY_ROOMLIST.roomType);
            if (m_TableIdSearchInputField != null)
                m_TableIdSearchInputField.text = string.Empty;
            if (m_TableIdSearchInputFieldV != null)
                m_TableIdSearchInputFieldV.text = string.Empty;
            DoClearData(fSC_SUBS_QUERY_ROOMLIST.roomList);
            m_PlayerChipsText.text = MoneyUtil.FormatMoney(fRoomListData.allRoom.allJetton);
            if (m_PlayerChipsTextV != null)
                m_PlayerChipsTextV.text = MoneyUtil.FormatMoney(fRoomListData.allRoom.allJetton);

            GlobalEventNotify.GetInstance().Notify(EventKey.GAPLE_GROUP_SEND, null);

            if (!string.IsNullOrEmpty(fSC_SUBS_QUERY_ROOMLIST.willShowMessage))
                GameManager.ShowMessage(fSC_SUBS_QUERY_ROOMLIST.willShowMessage, GameManager.MessageType.enType_Tip, string.Empty);
        }

        /// <summary>
        /// Sort modes used by DoSortByStatusNoCpy: Table sorts by roomId, Player by playerCount and
        /// Stackes by blind; Up is ascending and Down is descending.
        /// </summary>
        internal enum enumSortType
        {
            None = 0,
            TableUp = 1,
            TableDown = 2,
            PlayerUp = 3,
            PlayerDown = 4,
            StackesUp = 5,
            StackesDown = 6,
        }
    }
}
