/*
 * Shows a scrollable list of seven-poker rooms fetched from the server, with room-type tabs, six
 * sortable columns and a search box that filters rooms by the ending digits of their ID. SetName
 * registers the event handlers and sends the room-list query, and HandlerQueryRoomMessage rebuilds
 * both room lists when the reply arrives, then reapplies the stored sort. Rows are drawn from a
 * fixed pool of item views: each frame Update lets ContentRefreash show only the rows inside the
 * current scroll window, and after a sort ContentRefreashAll redraws that window from scratch.
 * mRoomAllLst holds every room from the last reply and mRoomCatchLst holds the filtered, sorted
 * view that the rows are drawn from.
 */
using DG.Tweening;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIRoomSevenPage : MonoBehaviour
{

    [SerializeField]
    private int ITEM_COUNT_MAX = 13;
    [SerializeField]
    private float SCROLL_CONTENT_START_LOCAL_Y = 213.5f;
    [SerializeField]
    private int READ_AHEAD_COUNT = 2;
    [SerializeField]
    private int ITEM_POSITION_LOCAL_X = 540;
    [SerializeField]
    private int ITEM_POSITION_LOCAL_Y = -25;
    /// <summary>
    /// Pool of row views that are reused; a row is free when its GameObject is inactive.
    /// </summary>
    [SerializeField] private UIRoomSevenPageItem[] mItemCatch;
    [SerializeField] private GameObject mTableItemObj;
    /// <summary>
    /// Scroll content whose local Y is the scroll offset and whose height is item height times row
    /// count.
    /// </summary>
    [SerializeField] private GameObject mTableRootObj;

    [SerializeField] private Button[] mRoomTypeButton;
    [SerializeField] private Button[] mSortButton;
    [SerializeField] private Button mCashierButton;
    [SerializeField] private Button mRefreshButton;
    [SerializeField] private Button mHomeButton;
    [SerializeField] private InputField mSearchInput;

    /// <summary>
    /// Filtered and sorted view that the rows are drawn from; rebuilt by search and by each server
    /// reply.
    /// </summary>
    private List<RoomData> mRoomCatchLst;
    /// <summary>
    /// Every room from the last server reply, in reply order; the source that search filters from.
    /// </summary>
    private List<RoomData> mRoomAllLst;

    List<string> historyStrLst;

    /// <summary>
    /// Set by a sort so the next Update redraws every row with ContentRefreashAll instead of the
    /// incremental refresh.
    /// </summary>
    private bool isSortRefreash = false;

    /// <summary>
    /// Zero-based room-type tab index; the server room type is this index plus 2.
    /// </summary>
    private int CurRoomIndex;

    /// <summary>
    /// Count of leading type tabs hidden when the server sends no room type list.
    /// </summary>
    private int HideTypeButton = 2;

    /// <summary>
    /// Column of the last sort and its direction (1 descending, 0 ascending), reapplied after every
    /// reply.
    /// </summary>
    private int CurSortIndex;
    private int CurSortType;

    /// <summary>
    /// Game ID sent with room-list queries; replaced by the value parsed in SetName.
    /// </summary>
    int mGameId = 6;

    /// <summary>
    /// One room row as taken from a server room entry: ID, name, the four counters used by the sort
    /// columns, and today's and yesterday's history arrays.
    /// </summary>
    public struct RoomData
    {
        public int roomID;
        public string roomName;
        public long royal;
        public long k5;
        public long str;
        public long k4;
        public int[] cTodayHistory;
        public int[] cYeasdayHistory;
    }

    void SetStartLocalPostion(string gameid, int type)
    {
        // Highlights the tab at index type and asks the server for room type type + 2; with -10
        // from SetName the tab clamp picks tab 0 and the query type is -8.
        if (type > mRoomTypeButton.Length) return;
        ResetTypeButton(type);
        LMMonoSingleton<LobbyManager>.GetInstance().QueryGameRoomList(gameid, type + 2);
    }

    void ResetTypeButton(int index)
    {
        // The clamp allows index to equal the array length, in which case no tab matches i ==
        // index.
        index = Mathf.Clamp(index, 0, mRoomTypeButton.Length);
        for (int i = 0; i < mRoomTypeButton.Length; i++)
        {
            if (i == index)
            {
                mRoomTypeButton[i].GetComponentsInChildren<Image>()[1].enabled = true;
            }
            else
            {
                mRoomTypeButton[i].GetComponentsInChildren<Image>()[0].enabled = true;
                mRoomTypeButton[i].GetComponentsInChildren<Image>()[1].enabled = true;
            }
        }
    }

    public void SetName(string name, bool sendcs = true)
    {
        // Sends the lobby word request before the room list query issued further down.
        if (sendcs)
        {
            SendMsg();
        }

        RefreshLableText();

        // int.Parse throws a FormatException if name is not an integer, after the request and
        // label refresh have already run.
        mGameId = int.Parse(name);

        // Each listener is removed before it is added so repeated SetName calls leave one
        // registration per event.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener((int)EventKey.EVENT_BROADCAST_CS_SUBS_ROOM_LIST_POKER7, HandlerQueryRoomMessage);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener((int)EventKey.EVENT_BROADCAST_CS_SUBS_ROOM_LIST_POKER7, HandlerQueryRoomMessage);

        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener((int)EventKey.EVENT_BROADCAST_SC_SUBS_QUERYONEROOMID, HandlerBroadCastMessage);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEventListener((int)EventKey.EVENT_BROADCAST_SC_SUBS_QUERYONEROOMID, HandlerBroadCastMessage);

        if (sendcs)
        {
            SetStartLocalPostion(name, -10);
        }

        bool isCompanyTransfer = LMMonoSingleton<LoginManager>.GetInstance().CurPayWayIsCompanyTransfer();
        // The entry tip is skipped only when the pay way is company transfer and skin 6 or skin 11
        // is active.
        if (!isCompanyTransfer || (!LoginManager.IsSkin6 && !LoginManager.IsSkin11))
        {
            GameObject obj = MLPanelMgr.Show(MLPanelMgr.Tips, false);
            if (obj != null)
            {
                UITipsPage page = obj.GetComponent<UITipsPage>();
                if (page != null)
                {
                    page.ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_ENTER_LOBBY), 2.0f);
                }
            }
        }
    }

    /// <summary>
    /// Handles a room-list reply: shows any server message, rebuilds the lists, reapplies the
    /// stored sort, highlights the tab for the reply's room type and raises EVENT_LOBBY_REQUEST.
    /// </summary>
    private void HandlerQueryRoomMessage(int ev_type, object ev_data)
    {
        cs_update_lobby lobbyData = (cs_update_lobby)ev_data;

        Poker7Proto.SC_SUBS_QUERY_ROOMLIST pb = lobbyData.po;

        if (pb.willShowMessage != null && pb.willShowMessage.Length > 0)
        {
            int codeMessage = 0;
            string willShowMessage = string.Empty;
            // A numeric message is a localization key, so "17" becomes the string for LocKey 17;
            // any other text is shown as sent.
            if (int.TryParse(pb.willShowMessage, out codeMessage))
            {
                willShowMessage = LMMonoSingleton<LocManager>.GetInstance().GetString((LocKey)codeMessage);
            }
            else
            {
                willShowMessage = pb.willShowMessage;
            }
            if (willShowMessage != null && willShowMessage != string.Empty)
            {
                GameObject obj = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
                if (obj != null)
                {
                    UIMessageBoxPage page = obj.GetComponent<UIMessageBoxPage>();
                    if (page != null)
                    {
                        page.ShowMessageBox(MessageBoxType.enMessageBoxType_OK,
                            LMMonoSingleton<LocManager>.GetInstance().GetString(LocKey.KEY_NOTICE_TITLE),
                            willShowMessage,
                            new MessageBoxCallback(OnQueryMessageBoxClick));
                    }
                }
            }
        }


        // The lists must be rebuilt before ResetSortButton, which sorts mRoomCatchLst in place.
        HandlerEnterRoomMessage(pb);

        ResetSortButton();

        ///刷新房间类型显示
        ResetRoomTypeButton((pb.roomType - 2).ToString());


        LMMonoSingleton<GlobalEventNotify>.GetInstance().Notify((int)EventKey.EVENT_LOBBY_REQUEST, null);
    }

    private void OnQueryMessageBoxClick(MessageBoxResult btn)
    {
        MLPanelMgr.Close(MLPanelMgr.MessageBox);
    }

    /// <summary>
    /// Opens the cashier panel: the standard bank page unless the app identifier is the live one on
    /// a non-Windows player, where the BankGartaro page opens instead.
    /// </summary>
    void OnCashierClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);

        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            UnityEngine.GameObject res = MLPanelMgr.Show(MLPanelMgr.Bank, false);
            if (res != null)
            {
                // The rule flag only selects the four-argument OpenBankPage overload; both
                // branches open the same panel.
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical bankPage = res.GetComponent<UIBankPageForVertical>();
                    if (bankPage != null)
                    {
                        bankPage.OpenBankPage(false, true, string.Empty, false);
                    }
                }
                else
                {
                    UIBankPageForVertical bankPage = res.GetComponent<UIBankPageForVertical>();
                    if (bankPage != null)
                    {
                        bankPage.OpenBankPage(false, true, string.Empty);
                    }
                }
            }
        }
        else
        {
            UnityEngine.GameObject res = MLPanelMgr.Show(MLPanelMgr.BankGartaro, false);
            if (res != null)
            {
                UIBankGartaroPage bankPage = res.GetComponent<UIBankGartaroPage>();
                if (bankPage != null)
                {
                    bankPage.OpenBankPage(false, true, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// Returns the scroll offset as a fraction of the content height, for example a local Y of 325
    /// over a 1300 high content gives 0.25; -1 when the pool, list or objects are missing and 0
    /// when the content has no height.
    /// </summary>
    public float GetScrollFloat()
    {
        if (mItemCatch == null || mRoomCatchLst == null)
        {
            return (-1.0f);
        }

        if (mTableRootObj == null || mTableItemObj == null)
        {
            return (-1.0f);
        }

        if (mTableRootObj.GetComponent<RectTransform>().sizeDelta.y == 0)
        {
            return (0.0f);
        }

        float nScrollViewValue = mTableRootObj.transform.localPosition.y / mTableRootObj.GetComponent<RectTransform>().sizeDelta.y;

        return nScrollViewValue;
    }


    /// <summary>
    /// Restores a fraction from GetScrollFloat by setting local Y to value times content height;
    /// values outside 0 to 1, including the -1 error value, are ignored.
    /// </summary>
    public void SetScrollFloat(float value)
    {
        if (mItemCatch == null || mRoomCatchLst == null)
        {
            return;
        }

        if (mTableRootObj == null || mTableItemObj == null)
        {
            return;
        }

        if (value < 0.0f || value > 1.0f)
        {
            return;
        }

        mTableRootObj.transform.localPosition = (Vector2)new Vector2(0, value * mTableRootObj.GetComponent<RectTransform>().sizeDelta.y);
    }

    /// <summary>
    /// Incremental row refresh run each frame: hides pool items whose room left the scroll window,
    /// then fills the window rows not yet shown from free pool items.
    /// </summary>
    void ContentRefreash()
    {
        if (mItemCatch == null || mRoomCatchLst == null)
        {
            return;
        }

        if (mTableRootObj == null || mTableItemObj == null)
        {
            return;
        }
        // Casting to int truncates toward zero, so with 100 high items and a local Y of 450 the
        // window starts at 4.5 - 2 = 2.5, that is row 2, and maxIndex is 2 + 13 = 15.
        int minIndex = (int)((mTableRootObj.transform.localPosition.y) / mTableItemObj.GetComponent<RectTransform>().sizeDelta.y
            - READ_AHEAD_COUNT);
        int maxIndex = minIndex + ITEM_COUNT_MAX;

        for (int i = 0; i < mItemCatch.Length; i++)
        {
            // IndexOf uses struct equality over all fields, with the history arrays compared by
            // reference, so an item holding data from an older reply gets -1 and is hidden.
            int orgIndex = mRoomCatchLst.IndexOf(mItemCatch[i].GetData());
            if (orgIndex < minIndex || orgIndex >= maxIndex || orgIndex == -1)
            {
                if (mItemCatch[i].gameObject.activeSelf)
                {
                    mItemCatch[i].gameObject.SetActive(false);
                }
            }
        }

        for (int i = minIndex < 0 ? 0 : minIndex; i < maxIndex && i < mRoomCatchLst.Count; i++)
        {
            RoomData data = mRoomCatchLst[i];

            bool isSet = false;

            // A row counts as shown when any active item already carries its room ID, so rows are
            // not duplicated across frames.
            for (int j = 0; j < mItemCatch.Length; j++)
            {
                if (mItemCatch[j].gameObject.activeSelf)
                {
                    if (mItemCatch[j].GetData().roomID == data.roomID)
                    {
                        isSet = true;
                        break;
                    }
                }
            }

            if (!isSet)
            {
                UIRoomSevenPageItem item = null;
                for (int j = 0; j < mItemCatch.Length; j++)
                {
                    if (!mItemCatch[j].gameObject.activeSelf)
                    {
                        item = mItemCatch[j];
                        break;
                    }
                }
                // When every pool item is active the row is left undrawn for this frame.
                if (item != null)
                {
                    item.name = data.roomID + "";
                    item.gameObject.SetActive(true);
                    // Each row is one item height lower than the last: with 100 high items, row 3
                    // sits at -25 - 300 = -325.
                    item.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * i, 0);
                    item.SetData(mGameId, data);
                    // Even and odd rows get alternating backgrounds by list index, not by pool
                    // slot.
                    item.SetItemBg(i % 2 == 0);
                }
            }
        }
    }

    /// <summary>
    /// Reapplies the stored sort column and direction after new data arrives and resets every
    /// header icon to match.
    /// </summary>
    void ResetSortButton()
    {
        // Sorting moves rows to new indexes while active items keep their old positions, so the
        // next Update must redraw all rows.
        isSortRefreash = true;
        for (int i = 0; i < mSortButton.Length; i++)
        {
            if (mSortButton[i] != null)
            {
                Image imgIcon = mSortButton[i].gameObject.transform.Find("Text/IconSort").GetComponent<Image>();
                imgIcon.rectTransform.localRotation = new Quaternion(0, 0, 0, 0);
                imgIcon.color = Color.white;
                if (CurSortIndex == i)
                {
                    imgIcon.color = Color.yellow;
                    if (CurSortType == 1)
                    {
                        // A z component of 1 marks the flipped, descending icon; SortBtnClick
                        // reads this component to toggle direction.
                        imgIcon.rectTransform.localRotation = new Quaternion(0, 0, 1, 0);
                    }
                    SortByType(mSortButton[i].name, CurSortType == 1);
                }
            }
        }
    }

    /// <summary>
    /// Empties both room lists and hides every pooled row.
    /// </summary>
    void ClearData()
    {
        //初始化列表
        if (mRoomAllLst != null) { mRoomAllLst.Clear(); }
        if (mRoomCatchLst != null) { mRoomCatchLst.Clear(); }
        if (mItemCatch != null)
        {
            for (int i = 0; i < mItemCatch.Length; i++)
            {
                mItemCatch[i].gameObject.SetActive(false);
            }
        }

    }

    private void OnDisable()
    {
    }

    /// <summary>
    /// Button listeners are removed before the button fields are nulled because
    /// RemoveButtonListeners reads them.
    /// </summary>
    private void OnDestroy()
    {
        RemoveButtonListeners();
        ClearData();
        mItemCatch = null;
        mTableRootObj = null;
        mTableItemObj = null;
        mRoomTypeButton = null;
        mSortButton = null;
        mRefreshButton = null;
        mCashierButton = null;
        mRoomCatchLst = null;
        mHomeButton = null;
        mSearchInput = null;
        mRoomAllLst = null;
        historyStrLst = null;
        RemoveEventListeners();
    }

    public void RemoveEventListeners()
    {
        Debug.LogError("Destory:" + LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() + ":" + gameObject.name);
        // Checks that the notifier exists without creating it, so removal during teardown does not
        // build a new singleton.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener((int)EventKey.EVENT_BROADCAST_CS_SUBS_ROOM_LIST_POKER7, HandlerQueryRoomMessage);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener((int)EventKey.EVENT_BROADCAST_SC_SUBS_QUERYONEROOMID, HandlerBroadCastMessage);
        }
    }

    void OnChangeRoomClick(Button button)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
        SortBtnClick(button.name);
    }

    /// <summary>
    /// Asks again for the room list of the current tab.
    /// </summary>
    void OnRefreashClick()
    {
        SetStartLocalPostion(mGameId.ToString(), CurRoomIndex);
    }

    /// <summary>
    /// Treats the button name as a tab index: tab i loses its own Image and shows its child named
    /// Image when it is the current one; names that do not parse as integers change nothing.
    /// </summary>
    void ResetRoomTypeButton(string btnName)
    {
        int roomTypeIndex = -1;
        if (int.TryParse(btnName, out roomTypeIndex) && roomTypeIndex != -1)
        {
            for (int i = 0; i < mRoomTypeButton.Length; i++)
            {
                bool isCur = i == roomTypeIndex;

                mRoomTypeButton[i].gameObject.GetComponent<Image>().enabled = !isCur;
                mRoomTypeButton[i].gameObject.transform.Find("Image").GetComponent<Image>().enabled = isCur;
            }
        }
    }

    /// <summary>
    /// Applies a room-list reply: selects the tab, shows only the room types offered, copies every
    /// room entry into both lists, sizes the content and draws the first rows.
    /// </summary>
    private void HandlerEnterRoomMessage(Poker7Proto.SC_SUBS_QUERY_ROOMLIST pb)
    {
        if (pb.roomList == null)
        {
            Debug.LogError("null room");
            return;
        }
        //client.roomIndex 值从0开始，表示2k，但protocol.proto里2k的值已经为2，所以显示index是-2即可
        CurRoomIndex = pb.roomType - 2;

        ///房间类型
        ResetRoomTypeButton(mRoomTypeButton[CurRoomIndex].name);


        if (pb.roomTypeList != null && pb.roomTypeList.Length != 0)
        {
            int roomTypeIndex = 0;

            // Walks tabs and the server type list together, so the list must be ascending: with
            // types 3 and 5 and four tabs, tabs 1 and 3 show and tabs 0 and 2 hide.
            for (int i = 0; i < mRoomTypeButton.Length; i++)
            {
                if (roomTypeIndex < pb.roomTypeList.Length && i + 2 == pb.roomTypeList[roomTypeIndex])
                {
                    mRoomTypeButton[i].gameObject.SetActive(true);
                    roomTypeIndex++;
                }
                else
                {
                    mRoomTypeButton[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < mRoomTypeButton.Length; i++)
            {
                // Without a type list the first HideTypeButton tabs are hidden and the rest shown.
                if (i < HideTypeButton)
                {
                    mRoomTypeButton[i].gameObject.SetActive(false);
                }
                else
                {
                    mRoomTypeButton[i].gameObject.SetActive(true);
                }
            }
        }


        //初始化列表
        mRoomAllLst = new List<RoomData>();
        mRoomCatchLst = new List<RoomData>();
        for (int i = 0; i < pb.roomList.Length; i++)
        {
            mRoomAllLst.Add(new RoomData()
            {
                roomID = pb.roomList[i].roomId,
                roomName = pb.roomList[i].nowName,
                royal = pb.roomList[i].royal,
                k5 = pb.roomList[i].k5,
                str = pb.roomList[i].str,
                k4 = pb.roomList[i].k4,
                cTodayHistory = pb.roomList[i].hisToday,
                cYeasdayHistory = pb.roomList[i].hisYesterday,
            });
        }
        // The view list starts as a full copy in reply order; ResetSortButton sorts it afterwards.
        mRoomAllLst.ForEach(add => mRoomCatchLst.Add(add));


        if (mTableRootObj != null || mTableItemObj != null)
        {
            // Content height is item height times row count, so 40 rooms of 100 high items give
            // 4000.
            mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x
            , mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
        }

        ContentRefreash();

        // Stretches the content's parent to fill its own parent by anchoring from corner to
        // corner.
        mTableItemObj.transform.parent.GetComponent<RectTransform>().anchorMin = Vector2.zero;
        mTableItemObj.transform.parent.GetComponent<RectTransform>().anchorMax = Vector2.one;

    }

    /// <summary>
    /// Sets each sort header's text from the localization entry numbered 1 + i and widens the label
    /// to its text width plus 30 units of padding.
    /// </summary>
    void RefreshLableText()
    {
        for (int i = 0; i < mSortButton.Length; i++)
        {
            Text textLable = mSortButton[i].transform.GetChild(0).GetComponent<Text>();
            textLable.text = LMMonoSingleton<LocManager>.GetInstance().GetString((LocalKeyStringGame6)(1 + i));
            textLable.GetComponent<RectTransform>().sizeDelta = new Vector2(textLable.preferredWidth + 30.0f, textLable.GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    /// <summary>
    /// Shows a server broadcast text in a message box that closes on OK; empty text is ignored, and
    /// so is any broadcast to the vertical-mode page object named SevenPokerRoomPage_V.
    /// </summary>
    private void HandlerBroadCastMessage(int ev_type, object ev_data)
    {
        string text = (string)ev_data;
        if (string.IsNullOrEmpty(text))
        {
            return;
        }

        if (LoginManager.IsVerticalMode && this.gameObject.name.Equals("SevenPokerRoomPage_V"))
        {
            Debug.Log("********************竖版 不弹出****************");
            return;
        }

        GameObject obj = MLPanelMgr.Show(MLPanelMgr.MessageBox, false);
        if (obj)
        {
            UIMessageBoxPage page = obj.GetComponent<UIMessageBoxPage>();

            if (page != null)
            {
                int type = 1;
                page.ShowMessageBox(
                    (MessageBoxType)type,
                    LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_LOBBY_BOX_TITLE),
                    text,
                    btn =>
                    {
                        if (btn == MessageBoxResult.enMessageBoxResult_OK)
                        {
                            MLPanelMgr.Close(MLPanelMgr.MessageBox);
                        }
                    }
                );
            }
        }
    }

    /// <summary>
    /// Sorts mRoomCatchLst in place by the column whose button name equals type; the comparer
    /// compares in the order set by isDown, and equal counter values fall back to room ID in the
    /// same direction.
    /// </summary>
    void SortByType(string type, bool isDown)
    {
        mRoomCatchLst.Sort(
            delegate (RoomData a, RoomData b)
            {
                // Swapping the pair sets the direction: with isDown true the result is
                // b.CompareTo(a), which puts larger values first.
                RoomData x = isDown ? a : b;
                RoomData c = isDown ? b : a;

                if (type == mSortButton[0].name)
                {
                    return c.roomID.CompareTo(x.roomID);
                }
                if (type == mSortButton[1].name)
                {
                    return c.roomName.CompareTo(x.roomName);
                }
                if (type == mSortButton[2].name)
                {
                    if (c.royal == x.royal)
                    {
                        return c.roomID.CompareTo(x.roomID);
                    }
                    return c.royal.CompareTo(x.royal);
                }
                if (type == mSortButton[3].name)
                {
                    if (c.k5 == x.k5)
                    {
                        return c.roomID.CompareTo(x.roomID);
                    }
                    return c.k5.CompareTo(x.k5);
                }
                if (type == mSortButton[4].name)
                {
                    if (c.str == x.str)
                    {
                        return c.roomID.CompareTo(x.roomID);
                    }
                    return c.str.CompareTo(x.str);
                }
                if (type == mSortButton[5].name)
                {
                    if (c.k4 == x.k4)
                    {
                        return c.roomID.CompareTo(x.roomID);
                    }
                    return c.k4.CompareTo(x.k4);
                }

                // A type matching none of the six header names leaves every pair equal.
                Debug.LogError("error sort");
                return 0;
            }
         );
    }

    int RoomDataCompare(RoomData x)
    {
        return -1;
    }

    void SortRoomList()
    {
        HandlerSortList(mRoomCatchLst, 0, mRoomCatchLst.Count - 1);
    }

    /// <summary>
    /// Recursive partition sort over the inclusive index range startSort to endSort, with the
    /// middle element as pivot.
    /// </summary>
    void HandlerSortList(List<RoomData> list, int startSort, int endSort)
    {
        if (startSort < endSort)
        {
            RoomData midData = list[(startSort + endSort) / 2];
            int i = startSort - 1, j = endSort + 1;
            while (true)
            {
                while (RoomDataCompare(list[++i]) < RoomDataCompare(midData)) ;
                while (RoomDataCompare(list[--j]) > RoomDataCompare(midData)) ;
                if (i >= j)
                {
                    break;
                }
                RoomData temp = list[i];
                list[i] = list[j];
                list[j] = temp;
            }
            HandlerSortList(list, startSort, i - 1);
            HandlerSortList(list, j + 1, endSort);
        }
    }

    /// <summary>
    /// Full redraw used after a sort: hides every pooled row, then places the rows of the current
    /// scroll window in order from free items.
    /// </summary>
    void ContentRefreashAll()
    {
        if (mTableRootObj == null || mTableItemObj == null)
        {
            return;
        }

        int minIndex = (int)((mTableRootObj.transform.localPosition.y) / mTableItemObj.GetComponent<RectTransform>().sizeDelta.y
            - READ_AHEAD_COUNT);
        int maxIndex = minIndex + ITEM_COUNT_MAX;

        for (int i = 0; i < mItemCatch.Length; i++)
        {
            mItemCatch[i].gameObject.SetActive(false);
        }

        for (int i = minIndex < 0 ? 0 : minIndex; i < maxIndex && i < mRoomCatchLst.Count; i++)
        {
            RoomData data = mRoomCatchLst[i];

            UIRoomSevenPageItem item = null;
            for (int j = 0; j < mItemCatch.Length; j++)
            {
                if (!mItemCatch[j].gameObject.activeSelf)
                {
                    item = mItemCatch[j];
                    break;
                }
            }
            if (item != null)
            {
                item.name = data.roomID + "";
                item.gameObject.SetActive(true);
                item.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * i, 0);
                item.SetData(mGameId, data);
                item.SetItemBg(i % 2 == 0);
            }
        }
    }

    /// <summary>
    /// Initializes every pooled row, wires the buttons, sets header labels and loads the fifteen
    /// localized history labels.
    /// </summary>
    void Start()
    {
        if (mItemCatch != null)
        {
            for (int i = 0; i < mItemCatch.Length; i++)
            {
                mItemCatch[i].Init();
            }
        }
        ButtonLinstren();
        RefreshLableText();

        historyStrLst = new List<string>{
        LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORY_MROYAL),
        LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORY_MROYALF),
        LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORY_ROYAL),
        LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORY_ROYALF),
        LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORY_5K),
        LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORY_5Kf),
        LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORY_mSTR),
        LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORY_mSTRF),
        LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORY_STR),
        LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORY_STRf),
        LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORY_m4K),
        LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORY_m4Kf),
        LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORY_4K),
        LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORY_4Kf),
        LMMonoSingleton<LocManager>.GetInstance().GetString(LocalKeyStringGame6.KEY_GAME6_HISTORY_FUL),
        };


        // Tabs hidden here are shown again by HandlerEnterRoomMessage when a reply arrives.
        if (!LoginManager.IsVerticalMode)
        {
            //横版隐藏牛牛房间
            for (int i = 0; i < mRoomTypeButton.Length; i++)
            {
                mRoomTypeButton[i].gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Runs the cheap incremental refresh each frame unless a sort set the flag, which is consumed
    /// by exactly one full redraw.
    /// </summary>
    void Update()
    {
        if (!isSortRefreash) { ContentRefreash(); }
        else
        {
            isSortRefreash = false;
            ContentRefreashAll();
        }
    }

    private void Awake()
    {
        // The cashier button follows IsShowCashier but is always shown when the pay way is company
        // transfer.
        if (LMMonoSingleton<LoginManager>.GetInstance().IsShowCashier())
        {
            mCashierButton.gameObject.SetActive(true);
        }
        else
        {
            mCashierButton.gameObject.SetActive(false);
        }

        if (LMMonoSingleton<LoginManager>.GetInstance().CurPayWayIsCompanyTransfer())
        {
            mCashierButton.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Toggles the direction of the clicked column, sorts by it, stores the column and direction,
    /// and whitens every other header icon.
    /// </summary>
    void SortBtnClick(string type)
    {
        for (int i = 0; i < mSortButton.Length; i++)
        {
            Image imgIcon = mSortButton[i].gameObject.transform.Find("Text/IconSort").GetComponent<Image>();
            if (mSortButton[i].name == type)
            {
                // Flips the icon: a z component of 1 becomes 0 and anything else becomes 1, so the
                // first click on a column sorts descending.
                imgIcon.rectTransform.localRotation = new Quaternion(0, 0, imgIcon.rectTransform.localRotation.z == 1 ? 0 : 1, 0);
                imgIcon.color = Color.yellow;
                SortByType(type, imgIcon.rectTransform.localRotation.z == 1);
                isSortRefreash = true;
                CurSortIndex = i;
                CurSortType = imgIcon.rectTransform.localRotation.z == 1 ? 1 : 0;
            }
            else
            {
                imgIcon.color = Color.white;
            }
        }
    }

    /// <summary>
    /// Serializes the lobby word request to JSON with its command ID and sends it over the web
    /// socket.
    /// </summary>
    void SendMsg()
    {
        ClientProto.CS_SUBS_LOBBY_WORD_7POKER lobby_word = new ClientProto.CS_SUBS_LOBBY_WORD_7POKER();
        lobby_word.cmd = (int)ProtoIndexes.CMD_LOBBY_WORD_7POKER;

        string msgJson = JsonUtility.ToJson(lobby_word);
        WsNetMgr.Send(msgJson, false);
    }

    void ButtonLinstren()
    {
        for (int i = 0; i < mRoomTypeButton.Length; i++)
        {
            // Each lambda captures its own copy of the index so every button reports its own slot,
            // not the final loop value.
            int index = i;
            mRoomTypeButton[index].onClick.AddListener(() => OnHotGameClick(mRoomTypeButton[index], index));
        }
        mCashierButton.onClick.AddListener(OnCashierClick);
        for (int i = 0; i < mSortButton.Length; i++)
        {
            int index = i;
            mSortButton[index].onClick.AddListener(() => OnChangeRoomClick(mSortButton[index]));
        }
        mSearchInput.onValueChanged.AddListener(OnSearchValueChange);
        mRefreshButton.onClick.AddListener(OnRefreashClick);
        mHomeButton.onClick.AddListener(OnHomeClick);
    }

    void RemoveButtonListeners()
    {
        for (int i = 0; i < mRoomTypeButton.Length; i++)
        {
            mRoomTypeButton[i].onClick.RemoveAllListeners();
        }
        mCashierButton.onClick.RemoveAllListeners();
        for (int i = 0; i < mSortButton.Length; i++)
        {
            mSortButton[i].onClick.RemoveAllListeners();
        }
        mSearchInput.onValueChanged.RemoveAllListeners();
        mRefreshButton.onClick.RemoveAllListeners();
        mHomeButton.onClick.RemoveAllListeners();
    }

    /// <summary>
    /// Leaves the room page for whichever lobby instance exists; only the room-list listener is
    /// removed here, the broadcast listener stays registered.
    /// </summary>
    void OnHomeClick()
    {
        Debug.Log("返回主界面");
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEventListener((int)EventKey.EVENT_BROADCAST_CS_SUBS_ROOM_LIST_POKER7, HandlerQueryRoomMessage);
        }

        if (UILobby.Instance != null)
        {
            UILobby.Instance.ShowPage();
        }

        if (UILobbyForVerticalReal.Instance != null)
        {
            UILobbyForVerticalReal.Instance.ShowPage();
        }
    }

    /// <summary>
    /// Switches to tab index, highlights it by its button name and queries that room type as index
    /// + 2.
    /// </summary>
    void OnHotGameClick(Button button, int index)
    {
        CurRoomIndex = index;
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundDefine.NormalClick);
        ResetRoomTypeButton(button.name);
        LMMonoSingleton<LobbyManager>.GetInstance().QueryGameRoomList(mGameId.ToString(), index + 2);
    }

    /// <summary>
    /// Filters every room whose ID ends with the typed text, so "12" keeps 112 and 2012, and an
    /// empty string keeps all; the result follows mRoomAllLst order, so the current sort is not
    /// reapplied here.
    /// </summary>
    void OnSearchValueChange(string searchStr)
    {
        List<RoomData> roomtCatchIter = mRoomAllLst.Where(
                d => d.roomID.ToString().EndsWith(searchStr)).ToList();

        mRoomCatchLst = roomtCatchIter.ToList();

        // The content is resized to the filtered count before rows are redrawn so the scroll range
        // matches.
        mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x
            , mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);

        ///清楚当前显示
        for (int i = 0; i < mItemCatch.Length; i++)
        {
            // All rows are hidden first so ContentRefreash places every window row from the new
            // list.
            mItemCatch[i].gameObject.SetActive(false);
        }

        ContentRefreash();
    }

}
