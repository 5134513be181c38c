/*
 * Renders one room row in a room list and turns its two buttons into actions. InitItem copies a
 * RoomItem into the texts (room number, player name, money and a history line built from its
 * records) and picks the join button's label and sprite by whether a player name is present. Start
 * wires the join button and the button on the history text's parent, and OnDestroy unwires them
 * before dropping references. Join sends a room-enter request for the stored game and room ids,
 * and history opens the Game30History panel for the same room.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.Events;

public class UIRoomFivePageItem : MonoBehaviour
{
    [SerializeField]
    private Text mNoText;
    [SerializeField]
    private Text mNameText;
    [SerializeField]
    private Text mHistoryText;
    [SerializeField]
    private Text mMoneyText;
    [SerializeField]
    private Button mJoinButton;

    [SerializeField]
    private Sprite mBtnRedSprite;
    [SerializeField]
    private Sprite mBtnGraySprite;

    private int mGameId;
    private int mRoomId;

    bool isSDay = true;

    /// <summary>
    /// Reset to 0 by the InitItem methods and read by the font-size helpers to pick the history
    /// text size.
    /// </summary>
    private int mCurTextCount;

    private UIRoomFivePage.RoomItem mSelectRoomItem;
    /// <summary>
    /// Indexed by record code minus 6, so codes 6 and 7 both show FUL, 8 gives 4K and 12 gives
    /// HROYAL; a code outside 6–12 indexes past the array and throws.
    /// </summary>
    string[] cardType = { "FUL", "FUL", "4K", "STR", "5K", "ROYAL", "HROYAL" };

    private int[] mCards;
    /// <summary>
    /// RoomItem and Item both read and write mSelectRoomItem, so either name sees the same value.
    /// </summary>
    public UIRoomFivePage.RoomItem RoomItem
    {
        get
        {
            return mSelectRoomItem;
        }
        set
        {
            mSelectRoomItem = value;
        }
    }

    /// <summary>
    /// Cards and CardList share mCards, and both setters are private.
    /// </summary>
    public int[] Cards
    {
        get { return mCards; }
        private set { mCards = value; }
    }

    void OnDestroy()
    {
        // RemoveListener dereferences mJoinButton, so it must run before that field is set to
        // null.
        RemoveListener();
        mNoText = null;
        mNameText = null;
        mJoinButton = null;
        Cards = null;
    }

    private void ClearItem()
    {
        RemoveListener();
        mNoText = null;
        mNameText = null;
        mJoinButton = null;
        Cards = null;
    }

    /// <summary>
    /// Looks up the child named "Bkg" on every call; a missing child or Image throws rather than
    /// returning false.
    /// </summary>
    public bool GetBkgEnabel()
    {
        Image mImage = transform.Find("Bkg").GetComponent<Image>();
        return mImage.enabled;
    }

    public bool GetBkgEnabel2()
    {
        Image mImage = transform.Find("Bkg").GetComponent<Image>();
        return mImage.enabled;
    }


    void OnEnable()
    {
    
    }

    private void OnEnable2()
    {
    }

    void Start()
    {
        AddRecord();
    }


    public UIRoomFivePage.RoomItem Item
    {
        get { return mSelectRoomItem; }
        set { mSelectRoomItem = value; }
    }

    private void SyncTime2Record()
    {
        AddRecord();
    }

    private bool IsDiffTwoTime(int newTime, int oldTime)
    {
        // Subtracts newTime's remainder after shifting it by 28800 seconds, giving the start of
        // its 86400-second period: newTime 100000 gives 128800 % 86400 = 42400 and curDay 57600.
        // In the default unchecked context the sum wraps for newTime above int.MaxValue - 28800.
        int curDay = newTime - (newTime + 28800) % 86400;
        // Measured from curDay: with newTime 100000 and an older oldTime, newTime - curDay is
        // 42400, so the result is false; equal times also return false.
        if (newTime > oldTime)
        {
            if (newTime - curDay > 86400)
                return true;
        }
        else if (newTime < oldTime)
        {
            // When oldTime is the later value, it must lie more than 86400 seconds past curDay:
            // oldTime 150000 with newTime 100000 gives 92400 and returns true.
            if (oldTime - curDay > 86400)
                return true;
        }

        return false;
    }

    bool IsDiffTime(int newtime, int oldTime)
    {
        int curDay = newtime - (newtime + 28800) % 86400;
        if (newtime > oldTime)
        {
            if (newtime - curDay > 86400)
                return true;
        }
        else if (newtime < oldTime)
        {
            if (oldTime - curDay > 86400)
                return true;
        }
        return false;
    }

    private void RemoveListener()
    {
        mJoinButton.onClick.RemoveListener(OnClickJoinRoom);
        mHistoryText.transform.parent.GetComponent<Button>().onClick.RemoveListener(OnClickTextHistoryTips);
    }

    private void RemoveListener2()
    {
        mJoinButton.onClick.RemoveListener(OnClickJoinRoom);
        mHistoryText.transform.parent.GetComponent<Button>().onClick.RemoveListener(OnClickTextHistoryTips);
    }

    static long ConvertDateTimeToInt(System.DateTime time)
    {
        // Whole seconds since the Unix epoch, ignoring the argument's DateTimeKind;
        // Convert.ToInt64 rounds the double to the nearest integer, so 90.4 seconds after the
        // epoch gives 90.
        long t = Convert.ToInt64((time - new System.DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds);
        return t;
    }
    private DateTime StampToDateTime(long timeStamp)
    {
        // The epoch is converted to local time first and the stamp is added after it, so the
        // result reads in the device's current time zone.
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        dtStart = dtStart.AddSeconds(timeStamp);
        return dtStart;
    }

    DateTime StampToDateTimeForEveryDay(long timeStamp)
    {
        DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        dtStart = dtStart.AddSeconds(timeStamp);
        return dtStart;
    }

    static long ConvertDateTimeToIntForEveryDay(System.DateTime time)
    {
        long t = Convert.ToInt64((time - new System.DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds);
        return t;
    }
    private void AddRecord()
    {
        mJoinButton.onClick.AddListener(OnClickJoinRoom);
        // Listens on the Button of the history text's parent, the same lookup RemoveListener uses
        // to detach it.
        mHistoryText.transform.parent.GetComponent<Button>().onClick.AddListener(OnClickTextHistoryTips);
    }

    private void AddRecord2()
    {
        mJoinButton.onClick.AddListener(OnClickJoinRoom);
        mHistoryText.transform.parent.GetComponent<Button>().onClick.AddListener(OnClickTextHistoryTips);
    }

    public void InitItem(int gameId, UIRoomFivePage.RoomItem item)
    {
        mCurTextCount = 0;
        mGameId = gameId;
        mRoomId = item.RoomId;
        mNoText.text = item.RoomId.ToString();
        // An empty or null PlayerName gives the button the KEY_GAME6_PLAY text and red sprite and
        // blanks the name; otherwise it shows KEY_GAME6_VIEW, the gray sprite and the player name.
        if (string.IsNullOrEmpty(item.PlayerName))
        {
            mJoinButton.GetComponentInChildren<Text>().text = LocManager.GetInstance().GetString(LocKey.KEY_GAME6_PLAY);
            mJoinButton.GetComponent<Image>().sprite = mBtnRedSprite;
            mNameText.text = string.Empty;
        }
        else
        {
            mJoinButton.GetComponentInChildren<Text>().text = LocManager.GetInstance().GetString(LocKey.KEY_GAME6_VIEW);
            mJoinButton.GetComponent<Image>().sprite = mBtnGraySprite;
            mNameText.text = item.PlayerName;
        }
        mMoneyText.text = MoneyUtil.FormatMoney(item.Money);

        string typeText = string.Empty;
        string otherText = string.Empty;
        string ownText = string.Empty;
        // item.Records must not be null, because its Length is read here; an empty array leaves
        // the history as " / " alone.
        if (item.Records.Length != 0)
        {
            for (int i = 0; i < item.Records.Length; i++)
            {
                // Records with t equal to 2 are left out; t equal to 1 goes to the own list, and
                // any other t goes to the other list.
                if (item.Records[i].t == 2)
                    continue;

                typeText = cardType[item.Records[i].c - 6] + " ";
                if (item.Records[i].t == 1)
                {
                    // Codes 9 and up (STR, 5K, ROYAL, HROYAL) are wrapped in a red rich-text color
                    // tag.
                    if (item.Records[i].c >= 9)
                        ownText = ownText + "<color=#FF0000FF>" + typeText + "</color>";
                    else
                        ownText += typeText;
                }
                else if (item.Records[i].c >= 9)
                {
                    otherText = otherText + "<color=#FF0000FF>" + typeText + "</color>";
                }
                else
                {
                    otherText += typeText;
                }
            }
        }
        // The other list comes before the slash and the own list after it: records {t=0, c=8} and
        // {t=1, c=10} give "4K  / " followed by the red-tagged "5K ".
        mHistoryText.text = otherText + " / " + ownText;
        RoomItem = item;
    }

    /// <summary>
    /// Same steps and output as InitItem.
    /// </summary>
    public void InitItem2(int gameId, UIRoomFivePage.RoomItem item)
    {
        mCurTextCount = 0;
        mGameId = gameId;
        mRoomId = item.RoomId;
        mNoText.text = item.RoomId.ToString();
        if (string.IsNullOrEmpty(item.PlayerName))
        {
            mJoinButton.GetComponentInChildren<Text>().text = LocManager.GetInstance().GetString(LocKey.KEY_GAME6_PLAY);
            mJoinButton.GetComponent<Image>().sprite = mBtnRedSprite;
            mNameText.text = string.Empty;
        }
        else
        {
            mJoinButton.GetComponentInChildren<Text>().text = LocManager.GetInstance().GetString(LocKey.KEY_GAME6_VIEW);
            mJoinButton.GetComponent<Image>().sprite = mBtnGraySprite;
            mNameText.text = item.PlayerName;
        }
        mMoneyText.text = MoneyUtil.FormatMoney(item.Money);

        string typeText = string.Empty;
        string otherText = string.Empty;
        string ownText = string.Empty;
        if (item.Records.Length != 0)
        {
            for (int i = 0; i < item.Records.Length; i++)
            {
                if (item.Records[i].t == 2)
                    continue;

                typeText = cardType[item.Records[i].c - 6] + " ";
                if (item.Records[i].t == 1)
                {
                    if (item.Records[i].c >= 9)
                        ownText = ownText + "<color=#FF0000FF>" + typeText + "</color>";
                    else
                        ownText += typeText;
                }
                else if (item.Records[i].c >= 9)
                {
                    otherText = otherText + "<color=#FF0000FF>" + typeText + "</color>";
                }
                else
                {
                    otherText += typeText;
                }
            }
        }
        mHistoryText.text = otherText + " / " + ownText;
        RoomItem = item;
    }

    /// <summary>
    /// Steps the font size down as mCurTextCount grows: up to 31 gives 20, 32–63 gives 18, 64–81
    /// gives 16, 82–88 gives 15, 89–94 gives 14, 95–111 gives 12, 112–191 gives 10, and above 191
    /// the size is left unchanged; e.g. 70 gives 16.
    /// </summary>
    private void UpdateHistoryFontSize()
    {
        if (mCurTextCount <= 31)
            mHistoryText.fontSize = 20;
        else if (31 < mCurTextCount && mCurTextCount <= 63)
            mHistoryText.fontSize = 18;
        else if (63 < mCurTextCount && mCurTextCount <= 81)
            mHistoryText.fontSize = 16;
        else if (81 < mCurTextCount && mCurTextCount <= 88)
            mHistoryText.fontSize = 15;
        else if (88 < mCurTextCount && mCurTextCount <= 94)
            mHistoryText.fontSize = 14;
        else if (94 < mCurTextCount && mCurTextCount <= 111)
            mHistoryText.fontSize = 12;
        else if (111 < mCurTextCount && mCurTextCount <= 191)
            mHistoryText.fontSize = 10;
    }

    private void UpdateHistoryFontSize2()
    {
        if (mCurTextCount <= 31)
            mHistoryText.fontSize = 20;
        else if (31 < mCurTextCount && mCurTextCount <= 63)
            mHistoryText.fontSize = 18;
        else if (63 < mCurTextCount && mCurTextCount <= 81)
            mHistoryText.fontSize = 16;
        else if (81 < mCurTextCount && mCurTextCount <= 88)
            mHistoryText.fontSize = 15;
        else if (88 < mCurTextCount && mCurTextCount <= 94)
            mHistoryText.fontSize = 14;
        else if (94 < mCurTextCount && mCurTextCount <= 111)
            mHistoryText.fontSize = 12;
        else if (111 < mCurTextCount && mCurTextCount <= 191)
            mHistoryText.fontSize = 10;
    }


    /// <summary>
    /// Same behavior as OnClickTextHistoryTips.
    /// </summary>
    void OnClickTextHistoryTipsExtra()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundPath(AudioKey.SevenPoker_CLICK));

        GameObject mHistoryPage = MLPanelMgr.Show(MLPanelMgr.Game30History, new System.Action<IDialogBase>(dialog => { dialog.ToFront(); }));
        MLPanelMgr.Close(MLPanelMgr.BetPage);

        if (mHistoryPage != null)
        {
            UIGame30HistoryPage mComponent = mHistoryPage.GetComponent<UIGame30HistoryPage>();
            if (mComponent != null)
            {
                mComponent.InitPage(mRoomId);
            }
        }
    }

    private void OnClickTextHistoryTips()
    {
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundPath(AudioKey.SevenPoker_CLICK));

        // Show receives a callback that brings the dialog to the front; the returned GameObject
        // may be null, which is checked before InitPage.
        GameObject mHistoryPage = MLPanelMgr.Show(MLPanelMgr.Game30History, new System.Action<IDialogBase>(dialog => { dialog.ToFront(); }));
        // BetPage is closed on every click, whether or not the history panel opened.
        MLPanelMgr.Close(MLPanelMgr.BetPage);

        if (mHistoryPage != null)
        {
            UIGame30HistoryPage mComponent = mHistoryPage.GetComponent<UIGame30HistoryPage>();
            if (mComponent != null)
            {
                // Uses the room id stored by InitItem, so a click before InitItem passes 0.
                mComponent.InitPage(mRoomId);
            }
        }
    }

    public void SetBkgEnabel(bool bEnabel)
    {
        // Toggles only the Image on the "Bkg" child; the GameObject itself stays active.
        Image mImage = transform.Find("Bkg").GetComponent<Image>();
        mImage.enabled = bEnabel;
    }

    // Click up to enter the room
    void OnClickJoinRoomWithExtra()
    {
        print("enter room : " + name);

        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundPath(AudioKey.SevenPoker_CLICK));

        LobbyManager.GetInstance().SendRoomEnter(mGameId.ToString(), mRoomId.ToString(), -1L);
    }


    void OnClickJoinRoom()
    {
        print("enter room : " + name);

        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundPath(AudioKey.SevenPoker_CLICK));

        // Both ids are sent as strings, with -1L as the third argument, and take their values from
        // the last InitItem call.
        LobbyManager.GetInstance().SendRoomEnter(mGameId.ToString(), mRoomId.ToString(), -1L);
    }


    public int[] CardList
    {
        get { return mCards; }
        private set { mCards = value; }
    }

    public void SetBkgEnabel2(bool bEnabel)
    {
        Image mImage = transform.Find("Bkg").GetComponent<Image>();
        mImage.enabled = bEnabel;
    }
}
