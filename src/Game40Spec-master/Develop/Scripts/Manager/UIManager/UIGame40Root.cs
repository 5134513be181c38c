/*
 * Runs the lottery room for game "40". Start reads the room-enter body, parses its private JSON
 * into table info, and copies the country, the 4D room type, the digit limit and the room list;
 * the row widgets then get the current room's multiple, discount and odds. Tabs choose which
 * widget group is visible. Keypad digits reach a row of the visible tab only while btnData is bet
 * and a row id is set. 2D number entries live in two index-aligned lists. Send gathers every row
 * with an amount plus the 2D entries into one request, and the response listener clears everything
 * on success or shows the server's message.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 彩票 (游戏 40) 的房间: 四个投注页 (4D/3D 投注行, 2D 大小单双, 号码, 2D 号码), 数字键盘输入当前行的金额,
/// 下注把各行的注一起送出 (子命令 1); 投注记录与开奖详情页; 返回键离开房间
/// </summary>
public class UIGame40Root : GameRoot<UIGame40Root>
{
    /// <summary>
    /// Used for message routing and to leave the room, so it must match the server's game number.
    /// </summary>
    public const string GameId = "40";
    /// <summary>
    /// Subcommand 1 both sends the bet and identifies its response; registration in Start and
    /// removal in OnDestroy must use the same pair.
    /// </summary>
    private const int SUBS_SEND_BET = 1;
    // 2D 号码的投注类型: 前, 中, 后 (4D 房间类型为 2 时另加 20)
    private const int BET_TYPE_2D_FRONT = 3;
    /// <summary>
    /// Looked up in the current room's odds for the tab 2 rows; if no room of that type lists it,
    /// GetCurLimitData gives odds 0.
    /// </summary>
    private const int BET_TYPE_NUMBER = 201;

    /// <summary>
    /// 数字键盘输入的地方: 没有, 当前行的金额框
    /// </summary>
    public enum BtnType
    {
        none,
        /// <summary>
        /// OnNumClick forwards digits only in this state; tab switches and ClearAllBets reset it to
        /// none.
        /// </summary>
        bet,
    }

    /// <summary>
    /// Tab button index i becomes curGameId i; ShowTab has widget groups only for tabs 0 to 3.
    /// </summary>
    [SerializeField]
    private Button[] mGameTabs;

    /// <summary>
    /// Rows for tab 0; each row's array index is also the id it gets in InitItems and the index
    /// OnNumClick uses.
    /// </summary>
    [SerializeField]
    private Game12Item[] mGame12Items;

    [SerializeField]
    private Game11Item[] mGame11Items;

    [SerializeField]
    private Game6Item[] mGame6Items;

    /// <summary>
    /// Button index is the 2D type, added to BET_TYPE_2D_FRONT when a 2D bet is built, and it also
    /// picks which button shows its "Image" highlight.
    /// </summary>
    [SerializeField]
    private Button[] m2DTypeButtons;

    [SerializeField]
    private InputField m2DNumInput;

    [SerializeField]
    private InputField m2DBetInput;

    [SerializeField]
    private Button m2DAddButton;

    [SerializeField]
    private Transform m2DContent;

    [SerializeField]
    private Game4Item m2DItemPrefab;

    /// <summary>
    /// Button i sends digit i; the delete button goes through the same path with -1.
    /// </summary>
    [SerializeField]
    private Button[] mNumButtons;

    [SerializeField]
    private Button mDelButton;

    [SerializeField]
    private Button mClearButton;

    [SerializeField]
    private Button mSendButton;

    [SerializeField]
    private Button mHistoryButton;

    [SerializeField]
    private Button mDetailsButton;

    [SerializeField]
    private Button mBackButton;

    public BtnType btnData = BtnType.none;

    /// <summary>金额最多几位</summary>
    public int betCount;

    /// <summary>
    /// Copied into every 2D bet as its country type.
    /// </summary>
    public int curCountryId;

    /// <summary>当前的投注页</summary>
    public int curGameId;

    /// <summary>4D 的房间类型</summary>
    public int speace4D;

    /// <summary>
    /// Starts empty and stays so when the table's roomList is null, so the room loops run zero
    /// times instead of on null.
    /// </summary>
    private LotteryProto.oneRoom[] mRooms = new LotteryProto.oneRoom[0];
    /// <summary>
    /// -1 means no row is targeted; OnNumClick and OnWriteOdds then do nothing.
    /// </summary>
    private int mCurItemId = -1;
    private int m2DType;
    /// <summary>
    /// Grows by one per added 2D row and is never reset, so ids stay distinct within the room;
    /// On2DClear finds rows by it.
    /// </summary>
    private int m2DNextId;
    /// <summary>
    /// Index-aligned with m2DBets: entry i of both lists is the same 2D row, so they are always
    /// added and removed together.
    /// </summary>
    private List<Game4Item> m2DItems = new List<Game4Item>();
    private List<LotteryProto.oneBet> m2DBets = new List<LotteryProto.oneBet>();

    private void Start()
    {
        ClientProto.SC_CMD_ROOM_ENTER_body room = LobbyManager.GetInstance().GetRoomEnterBody();
        LotteryProto.TableInfo table = JsonUtility.FromJson<LotteryProto.TableInfo>(room.roomInfo.fixRoomPrivate);
        curCountryId = table.countryType;
        speace4D = table.speace4D;
        betCount = table.betCount;
        // A null roomList keeps the empty array.
        mRooms = table.roomList ?? mRooms;
        // Runs while curGameId is still 0, so GetCurRoom picks the room whose type is speace4D;
        // InitItems is not called again on tab changes.
        InitItems();
        for (int i = 0; i < mGameTabs.Length; i++)
        {
            // A copy of the loop variable, so each listener captures its own tab rather than the
            // final value of i.
            int tab = i;
            mGameTabs[i].onClick.AddListener(() => OnTabClick(tab));
        }
        for (int i = 0; i < m2DTypeButtons.Length; i++)
        {
            int type = i;
            m2DTypeButtons[i].onClick.AddListener(() => On2DTypeClick(type));
        }
        for (int i = 0; i < mNumButtons.Length; i++)
        {
            int digit = i;
            mNumButtons[i].onClick.AddListener(() => OnNumClick(digit));
        }
        mDelButton.onClick.AddListener(() => OnNumClick(-1));
        m2DAddButton.onClick.AddListener(On2DAddClick);
        mClearButton.onClick.AddListener(ClearAllBets);
        mSendButton.onClick.AddListener(OnSendClick);
        mHistoryButton.onClick.AddListener(() => MLPanelMgr.Show(MLPanelMgr.Game40HisBetList, false));
        mDetailsButton.onClick.AddListener(() => MLPanelMgr.Show(MLPanelMgr.LotteryDetails, false));
        mBackButton.onClick.AddListener(() => LobbyManager.GetInstance().LeaveNumberGame(GameId));
        // Registered last, after every button is wired; OnSendBet handles the server's answer to
        // OnSendClick.
        WsNetMgr.RegisterLogicTypeResponseListener(GameId, SUBS_SEND_BET, OnSendBet);
        // Selects 2D type 0 so m2DType and the highlighted type button agree from the start.
        On2DTypeClick(0);
        ShowTab();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Removes the same game, subcommand and handler triple registered in Start, so no response
        // reaches a destroyed root.
        WsNetMgr.UnRegisterLogicTypeResponseListener(GameId, SUBS_SEND_BET, OnSendBet);
    }

    /// <summary>
    /// 各行的编号, 倍数, 折扣, 赔率 (当前房间的)
    /// </summary>
    private void InitItems()
    {
        LotteryProto.oneRoom room = GetCurRoom();
        for (int i = 0; i < mGame12Items.Length; i++)
        {
            mGame12Items[i].ChangeCurSet(i);
            mGame12Items[i].SetCurItemMultiple(room.multiple);
            mGame12Items[i].SetCurItemRateMsg(room.disc);
            mGame12Items[i].ChangeCurOddsMsg(room.odds);
            mGame12Items[i].writeOdds = OnWriteOdds;
        }
        for (int i = 0; i < mGame11Items.Length; i++)
        {
            mGame11Items[i].SetItemId(i);
            mGame11Items[i].SetMultiplier(room.multiple);
            mGame11Items[i].SetDiscount(room.disc);
            mGame11Items[i].SetOdds(room.odds);
            mGame11Items[i].writeOdds = OnWriteOdds;
        }
        // Looked up once with the room type chosen above, not with the tab's own type.
        LotteryProto.roomOdds numberOdds = GetCurLimitData(BET_TYPE_NUMBER, room.roomType);
        for (int i = 0; i < mGame6Items.Length; i++)
        {
            mGame6Items[i].SetItemId(i);
            mGame6Items[i].SetMultiplier(room.multiple);
            mGame6Items[i].SetDiscount(room.disc);
            mGame6Items[i].SetOdds(numberOdds.odds);
        }
    }

    /// <summary>
    /// 下注用的房间: 投注页 4 起为它自己的房间类型, 之前的为 4D 的
    /// </summary>
    private LotteryProto.oneRoom GetCurRoom()
    {
        // Tabs 4 and up use their own number as the room type, lower tabs use the 4D type; e.g.
        // curGameId 1 with speace4D 2 looks for room type 2.
        int roomType = curGameId >= 4 ? curGameId : speace4D;
        foreach (LotteryProto.oneRoom room in mRooms)
        {
            if (room.roomType == roomType)
            {
                return room;
            }
        }
        // Without a match it falls back to the first room, or, when there are none, to a new room
        // whose multiple is 0 and whose disc and odds are null.
        return mRooms.Length > 0 ? mRooms[0] : new LotteryProto.oneRoom();
    }

    /// <summary>
    /// 房间类型 roomType 里投注类型 betType 的赔率 (没有为 0)
    /// </summary>
    public LotteryProto.roomOdds GetCurLimitData(int betType, int roomType)
    {
        // Rooms of another type or with null odds are skipped; the first matching bet type wins.
        foreach (LotteryProto.oneRoom room in mRooms)
        {
            if (room.roomType != roomType || room.odds == null)
            {
                continue;
            }
            foreach (LotteryProto.roomOdds odds in room.odds)
            {
                if (odds.betType == betType)
                {
                    return odds;
                }
            }
        }
        // Never returns null: a miss gives a new entry with the asked bet type and odds 0.
        return new LotteryProto.roomOdds() { betType = betType };
    }

    private void OnTabClick(int tab)
    {
        // Focus and the target row are cleared before switching, so keypad input cannot land on a
        // row of the tab being left.
        ClearAllFocus();
        btnData = BtnType.none;
        mCurItemId = -1;
        curGameId = tab;
        ShowTab();
    }

    private void ShowTab()
    {
        ShowWidgets(mGame12Items, curGameId == 0);
        ShowWidgets(mGame11Items, curGameId == 1);
        ShowWidgets(mGame6Items, curGameId == 2);
        ShowWidgets(m2DTypeButtons, curGameId == 3);
        // The 2D inputs are wrapped in an array to reuse ShowWidgets; any tab number outside 0 to
        // 3 hides all of the groups.
        ShowWidgets(new Component[] { m2DNumInput, m2DBetInput, m2DAddButton, m2DContent }, curGameId == 3);
    }

    private static void ShowWidgets(Component[] widgets, bool show)
    {
        foreach (Component widget in widgets)
        {
            widget.gameObject.SetActive(show);
        }
    }

    #region 行的焦点

    /// <summary>
    /// 所有行的金额框失去焦点
    /// </summary>
    public void ClearAllFocus()
    {
        foreach (Game12Item item in mGame12Items)
        {
            item.ClearCurItemMsg();
        }
        foreach (Game11Item item in mGame11Items)
        {
            item.DeselectButton();
        }
        foreach (Game6Item item in mGame6Items)
        {
            item.DeselectButton();
        }
    }

    /// <summary>
    /// 数字键盘输入到这一行
    /// </summary>
    public void SetCurSetBetOption(int itemId)
    {
        mCurItemId = itemId;
    }

    /// <summary>
    /// 焦点在行自己的金额框: 下注键不亮
    /// </summary>
    public void SetSelfBtnElsefocus()
    {
        // The child named "ImageBg" is the send button's highlight; Find depends on that child
        // name in the prefab.
        mSendButton.transform.Find("ImageBg").gameObject.SetActive(false);
    }

    /// <summary>
    /// 选好投注类型: 下注键亮起
    /// </summary>
    public void SetSendSureBtnfocus()
    {
        mSendButton.transform.Find("ImageBg").gameObject.SetActive(true);
    }

    #endregion

    private void OnNumClick(int digit)
    {
        // Digits are ignored unless a row is targeted in bet mode.
        if (btnData != BtnType.bet || mCurItemId < 0)
        {
            return;
        }
        // Tab 3 has no case: 2D amounts and numbers are typed into their own input fields instead.
        switch (curGameId)
        {
            case 0:
                mGame12Items[mCurItemId].ChangeCurItemData(digit);
                break;
            case 1:
                mGame11Items[mCurItemId].InputKey(digit);
                break;
            case 2:
                mGame6Items[mCurItemId].InputKey(digit);
                break;
        }
    }

    /// <summary>
    /// 行的投注类型换了: 按新类型的赔率重算
    /// </summary>
    private void OnWriteOdds()
    {
        // Only the targeted row of tab 0 or tab 1 is recomputed; other tabs or no target do
        // nothing.
        if (curGameId == 0 && mCurItemId >= 0)
        {
            mGame12Items[mCurItemId].ReLeaveTextData();
        }
        else if (curGameId == 1 && mCurItemId >= 0)
        {
            mGame11Items[mCurItemId].UpdateTotals();
        }
    }

    #region 2D 号码

    private void On2DTypeClick(int type)
    {
        m2DType = type;
        for (int i = 0; i < m2DTypeButtons.Length; i++)
        {
            // Exactly one type button shows its highlight, the one at the chosen index.
            m2DTypeButtons[i].transform.Find("Image").gameObject.SetActive(i == type);
        }
    }

    /// <summary>
    /// 两位号码和金额加成一行
    /// </summary>
    private void On2DAddClick()
    {
        string num = m2DNumInput.text;
        long bet;
        // The number must be exactly two characters and the amount a positive whole number; e.g.
        // "07" with "50" is accepted, "7" is rejected.
        if (num.Length != 2 || !long.TryParse(m2DBetInput.text, out bet) || bet <= 0)
        {
            return;
        }
        // On tab 3 curGameId is below 4, so this is the 4D type's room.
        LotteryProto.oneRoom room = GetCurRoom();
        Game4Item item = Instantiate(m2DItemPrefab, m2DContent);
        item.name = m2DNextId.ToString();
        item.gameObject.SetActive(true);
        item.clearD = On2DClear;
        // The row shows the typed amount, while the bet stored below holds that amount multiplied
        // by the room's multiple.
        item.InstanceData2(m2DNextId, bet.ToString(), num, m2DType, room);
        m2DNextId++;

        LotteryProto.oneBet oneBet = new LotteryProto.oneBet();
        oneBet.countryType = curCountryId;
        oneBet.roomType = curGameId >= 4 ? curGameId : speace4D;
        // 4D room type 2 adds 20; e.g. speace4D 2 with type 1 gives 20 + 3 + 1 = 24, and speace4D
        // 1 with type 0 gives 3.
        oneBet.betType = (speace4D == 2 ? 20 : 0) + BET_TYPE_2D_FRONT + m2DType;
        oneBet.betNumber = num;
        // E.g. 50 typed in a room with multiple 10 stores 500; with the empty fallback room the
        // multiple is 0, so the stored bet is 0.
        oneBet.betJetton = bet * room.multiple;
        m2DItems.Add(item);
        m2DBets.Add(oneBet);
        // Both inputs are emptied only after a valid add, so a rejected entry stays in the fields
        // for correction.
        m2DNumInput.text = string.Empty;
        m2DBetInput.text = string.Empty;
    }

    private void On2DClear(int itemId)
    {
        // Finds the row by the id given in InstanceData2; the same index removes its bet because
        // the two lists are aligned.
        int index = m2DItems.FindIndex(item => item.curItemId == itemId);
        if (index >= 0)
        {
            Destroy(m2DItems[index].gameObject);
            m2DItems.RemoveAt(index);
            m2DBets.RemoveAt(index);
        }
    }

    #endregion

    /// <summary>
    /// 清掉所有行的注
    /// </summary>
    private void ClearAllBets()
    {
        // Resets focus and keypad target first, then empties every row group and both 2D lists
        // together.
        ClearAllFocus();
        btnData = BtnType.none;
        mCurItemId = -1;
        foreach (Game12Item item in mGame12Items)
        {
            item.ExchangeBtnPos();
        }
        foreach (Game11Item item in mGame11Items)
        {
            item.ClearItem();
        }
        foreach (Game6Item item in mGame6Items)
        {
            item.ClearItem();
        }
        foreach (Game4Item item in m2DItems)
        {
            Destroy(item.gameObject);
        }
        m2DItems.Clear();
        m2DBets.Clear();
    }

    /// <summary>
    /// 有金额的行各成一注, 一起送出
    /// </summary>
    private void OnSendClick()
    {
        // Collects rows from all four tabs whatever tab is visible, in the order tab 0, 1, 2, then
        // 2D; an empty list is still sent.
        List<LotteryProto.oneBet> bets = new List<LotteryProto.oneBet>();
        foreach (Game12Item item in mGame12Items)
        {
            if (item.GetCurBetNum() > 0)
            {
                bets.Add(item.MsgTotal());
            }
        }
        foreach (Game11Item item in mGame11Items)
        {
            if (item.GetBetAmount() > 0)
            {
                bets.Add(item.BuildBet());
            }
        }
        foreach (Game6Item item in mGame6Items)
        {
            if (item.GetBetAmount() > 0)
            {
                bets.Add(item.BuildBet());
            }
        }
        // The 2D bets stay in their list until a successful response clears them, so after a
        // failure the same entries go out again on the next send.
        bets.AddRange(m2DBets);
        LotteryProto.CS_SUBS_SEND_BET req = new LotteryProto.CS_SUBS_SEND_BET();
        req.betList = bets.ToArray();
        // The request is serialized with JsonUtility and sent on the same game and subcommand as
        // the listener.
        WsNetMgr.SendGameMessage(ProtoIndexes.CMD_GAME_MESSAGE, GameId, SUBS_SEND_BET, JsonUtility.ToJson(req));
    }

    private void OnSendBet(ShadowInfo info)
    {
        ClientProto.SC_CMD_GAME_MESSAGE msg = info.Parse<ClientProto.SC_CMD_GAME_MESSAGE>();
        LotteryProto.SC_SUBS_SEND_BET res = JsonUtility.FromJson<LotteryProto.SC_SUBS_SEND_BET>(msg.body.privatedata);
        // LogicSeq is stored before the result check, so failed responses update it too.
        LogicSeq = res.logicSeq;
        if (!res.result)
        {
            GameManager.ShowMessage(res.errmsg, GameManager.MessageType.enType_Tip);
            return;
        }
        // Only a successful response clears the entered bets; on failure they stay for another
        // try.
        ClearAllBets();
        GameManager.ShowMessage(LocManager.GetInstance().GetString(LocKey.KEY_GAME40_BET_OK), GameManager.MessageType.enType_Tip);
    }
}
