/*
 * Covers Gaple (game 42): the table list with sorting, search, tabs, timed refresh and bank
 * buttons, quick seat, buying in at a chosen seat, a dealt round where tiles are dragged onto the
 * chain, the result page, the table menu, the rules pager, profiles and chat. TableList, Table and
 * Seated build on each other. They reach the list, table 103 as a watcher, and chair 0 bought in
 * with the first turn come. Hand addresses my tiles by number under m_CardDragAry, and Dark checks
 * the marker a tile carries when it cannot be played. Plays are checked as sub 4203 requests
 * carrying side, card and connectType.
 */
using UnityEngine;
using Xunit;

// Gaple (42): table list, quick seat and buy-in, a round, result, menu and rules, chat and profile
public class GapleTests
{
    /// <summary>
    /// Each tile in my row is a child named by its number, so Hand + "66" is tile 66.
    /// </summary>
    private const string Hand = "m_Players/0/m_CardScpH/m_CardDragAry/";

    // logged in, the lobby's Gaple item clicked: the table list with the smallest tables, by number
    private static Harness TableList(string account = "alice")
    {
        // The account defaults to alice; poor is passed in for the too-few-chips test.
        Harness h = new Harness("gaple.json");
        h.LogIn(account);
        h.Run(0.5f);
        StandIn.Click("mLoopView/42");
        // Row 0 reading 101 means the list arrived and is ordered by ascending table number.
        Assert.True(h.RunUntil(() => h.Shows("UIRoomGaplePage/m_DataItems/0/m_RoomIDTxt  text=\"101\"")));
        h.Run(0.1f);
        return h;
    }

    // at table 103 (budi and sari seated), not seated yet
    private static Harness Table(string account = "alice")
    {
        Harness h = TableList(account);
        // Row 2 is table 103. takeInJetton -1 enters before any buy-in, so the player starts
        // unseated.
        StandIn.Click("UIRoomGaplePage/m_DataItems/2/m_PlayButton");
        Assert.NotNull(h.Got("{\"cmd\":10,", "\"roomid\":\"103\"", "\"takeInJetton\":-1"));
        Assert.True(h.RunUntil(() => h.Shows("m_Players/1/m_UIScpH/m_NicknameTxt  text=\"budi\"")));
        h.Run(0.1f);
        return h;
    }

    // seated on chair 0 with the whole buy-in: the deal and my first turn follow
    private static Harness Seated()
    {
        Harness h = Table();
        StandIn.Click("m_Players/0/m_UIScpH/m_NoSeatBtn");
        h.Run(0.1f);
        StandIn.Click("UIGame42TakeCoinPage/mBuyBtn");
        // The buy-in defaults to the maximum, 200000. Tile 45 showing its face marks the deal as
        // done, and the extra 0.5 s gives the first turn time to come.
        Assert.NotNull(h.Got("{\"cmd\":72,", "\"chair\":0,", "\"roomid\":\"103\"", "\"takeInJetton\":200000"));
        Assert.True(h.RunUntil(() => h.Shows(Hand + "45/child1/child1  sprite=m_CardPoint4")));
        h.Run(0.5f);
        return h;
    }

    private static bool Dark(Harness h, int card)
    {
        // child2 on a hand tile is the darkening given to a tile that fits neither end of the
        // chain.
        return h.Shows(Hand + card + "/child2");
    }

    [Fact]
    public void TableListShowsTheTablesRefreshesAndItsButtonsWork()
    {
        using (Harness h = TableList())
        {
            Assert.True(h.Shows("UIMessageBoxPage/mContentText  text=\"Gaple: play a table or take a quick seat.\""));
            Assert.True(h.Shows("UIRoomGaplePage/m_PlayerChipsText  text=\"500,000\""));
            Assert.True(h.Shows("m_DataItems/2/m_MinBetTxt  text=\"1,000\""));
            Assert.True(h.Shows("m_DataItems/2/m_SeatNameAry/1  text=\"sari\""));
            Assert.True(h.Shows("m_DataItems/2/m_SeatHeadAry/1  sprite=head_5"));
            // m_FastGo marks a fast table. Row 3 is full, so it shows m_FullGo and hides its play
            // marker.
            Assert.True(h.Shows("m_DataItems/0/m_FastGo"));
            Assert.True(h.Shows("m_DataItems/3/m_FullGo"));
            Assert.False(h.Shows("m_DataItems/3/m_PlayGo"));

            // sort by table number (down, then up), search by its start
            StandIn.Click("UIRoomGaplePage/m_SortTableButton");
            // The first tap sorts descending (105 first) and the second ascending; search then
            // keeps only 105.
            Assert.True(h.Shows("UIRoomGaplePage/m_DataItems/0/m_RoomIDTxt  text=\"105\""));
            StandIn.Click("UIRoomGaplePage/m_SortTableButton");
            Assert.True(h.Shows("UIRoomGaplePage/m_DataItems/0/m_RoomIDTxt  text=\"101\""));
            StandIn.Type("UIRoomGaplePage/m_TableIdSearchInputField", "105");
            Assert.True(h.Shows("UIRoomGaplePage/m_DataItems/0/m_RoomIDTxt  text=\"105\""));
            Assert.False(h.Shows("UIRoomGaplePage/m_DataItems/1/m_RoomIDTxt"));

            // the second tab lists the next table size; the list asks again on its timer
            StandIn.Click("UIRoomGaplePage/m_RoomTypeButtonAry/1");
            // Tab 1 asks with roomType 3 and its list holds 202.
            Assert.NotNull(h.Got("\"subcmd\":100,", "roomType\\\":3"));
            Assert.True(h.RunUntil(() => h.Shows("UIRoomGaplePage/m_DataItems/1/m_RoomIDTxt  text=\"202\"")));
            // The count of list requests before the wait is compared after 10.5 s. It must rise,
            // which proves the timer asked again without any tap.
            int asked = h.Server.Received.FindAll(m => m.Contains("\"subcmd\":100,")).Count;
            h.Run(10.5f);
            Assert.True(h.Server.Received.FindAll(m => m.Contains("\"subcmd\":100,") && m.Contains("roomType\\\":3")).Count > asked - 1);
            Assert.True(h.Server.Received.FindAll(m => m.Contains("\"subcmd\":100,")).Count > asked);

            // m_TranButton opens records with cmd 60 page 3, and m_BankButton opens the bank with
            // cmd 98. Both are closed before home so only the list panel is judged.
            StandIn.Click("UIRoomGaplePage/m_TranButton");
            Assert.NotNull(h.Got("{\"cmd\":60,", "\"page\":3,"));
            Assert.True(MLPanelMgr.IsOpen(MLPanelMgr.BankRecord));
            StandIn.Click("UIRoomGaplePage/m_BankButton");
            Assert.NotNull(h.Got("{\"cmd\":98,"));
            Assert.True(MLPanelMgr.IsOpen(MLPanelMgr.Bank));
            MLPanelMgr.Close(MLPanelMgr.Bank);
            MLPanelMgr.Close(MLPanelMgr.BankRecord);

            // Home closes the Gaple list and shows the lobby item.
            StandIn.Click("UIRoomGaplePage/m_HomeButton");
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.GapleRoomList));
            Assert.True(h.Shows("mLoopView/42/mNameText  text=\"Gaple\""));
        }
    }

    [Fact]
    public void QuickSeatShowsTheServersOptionsAndSearches()
    {
        using (Harness h = TableList())
        {
            // cmd 13 asks for the quick-seat options, and the page is inspected once LobbyManager
            // holds them.
            StandIn.Click("UIRoomGaplePage/m_QuickSeatButton");
            Assert.NotNull(h.Got("{\"cmd\":13,", "\"gameid\":\"42\""));
            Assert.True(h.RunUntil(() => LobbyManager.GetInstance().GetQuickSeatInfo() != null));
            Assert.True(h.Shows("m_SpeedLimitTapBarH/1/Text"));
            // the second table size has no fast tables
            StandIn.Click("UIGame42QuickSeatPage/m_TableLimitTapBarH/1");
            Assert.True(h.Shows("m_TableLimitTapBarH/1/Image"));
            Assert.False(h.Shows("m_SpeedLimitTapBarH/1/Text"));
            // Search sends the chosen size as roomType 3, maxPlayer 4 and isFast 0, and puts the
            // player straight into a table in CStateGame.
            StandIn.Click("UIGame42QuickSeatPage/m_SearchBtnH");
            Assert.NotNull(h.Got("{\"cmd\":14,", "\"gameid\":\"42\"", "\"roomType\":3,", "\"maxPlayer\":4,", "\"isFast\":0"));
            Assert.True(h.RunUntil(() => h.Shows("m_ForUI/m_RoomIdTxtH  text=\"Smallest 0q7\"")));
            Assert.Equal("CStateGame", h.State);
        }
    }

    [Fact]
    public void AnEmptySeatBuysInAndSitsDownATakenSeatIsRefused()
    {
        using (Harness h = Table())
        {
            // Title, bind and sari's 120,000 come from the entry reply for table 103.
            Assert.True(h.Shows("m_ForUI/m_RoomIdTxtH  text=\"Smallest 103\""));
            Assert.True(h.Shows("m_ForUI/m_BindTxtH  text=\"<color=#ECABFFFF>Bind: </color>1,000\""));
            Assert.True(h.Shows("m_Players/2/m_UIScpH/m_ChipsTxt  text=\"120,000\""));

            // budi's seat: the buy-in page finds it taken
            StandIn.Click("m_Players/1/m_UIScpH/m_NoSeatBtn");
            // sitNum 1 goes out on the tap, but buying finds budi there: the tip shows, the page
            // closes, and no cmd 72 for chair 1 ever follows.
            Assert.NotNull(h.Got("{\"cmd\":87,", "\"sitNum\":1"));
            h.Run(0.1f);
            StandIn.Click("UIGame42TakeCoinPage/mBuyBtn");
            Assert.True(h.Shows("text=\"This seat is taken.\""));
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.TakeCoin));
            h.Run(0.1f);

            StandIn.Click("m_Players/3/m_UIScpH/m_NoSeatBtn");
            h.Run(0.1f);
            // One tap of mSubBtn lowers the default 200,000 by 1,000, hence the 199000 sent for
            // chair 3.
            Assert.True(h.Shows("mMinMaxText  text=\"Min/Max: 20K/200K\""));
            StandIn.Click("UIGame42TakeCoinPage/mSubBtn");
            StandIn.Click("UIGame42TakeCoinPage/mBuyBtn");
            Assert.NotNull(h.Got("{\"cmd\":72,", "\"chair\":3,", "\"takeInJetton\":199000"));
            Assert.Null(h.Server.Received.Find(m => m.Contains("\"chair\":1,")));
        }
    }

    [Fact]
    public void TooFewChipsForTheBuyInOpenTheBankAndNoChatLeavesTheChatPageTheMovesOnly()
    {
        using (Harness h = Table("poor"))
        {
            // For poor the Buy button opens the bank instead of sending cmd 72.
            StandIn.Click("m_Players/0/m_UIScpH/m_NoSeatBtn");
            h.Run(0.1f);
            Assert.True(h.Shows("mBuyBtnText  text=\"Buy\""));
            StandIn.Click("UIGame42TakeCoinPage/mBuyBtn");
            Assert.True(MLPanelMgr.IsOpen(MLPanelMgr.Bank));
            Assert.Null(h.Server.Received.Find(m => m.StartsWith("{\"cmd\":72,")));

            // this account may not chat: the page shows only the move history
            StandIn.Click("m_ForUI/m_ChatBtnH");
            Assert.True(h.RunUntil(() => h.Shows(Chat + "mOnlyChatText")));
            Assert.True(h.Shows(Chat + "mGameMoveTransFather"));
            Assert.False(h.Shows(Chat + "mTapBarChat"));
            Assert.False(h.Shows(Chat + "mChatTransFather"));
        }
    }

    [Fact]
    public void ARoundDealsMarksThePlayableTilesAndPlaysThemOntoTheChain()
    {
        using (Harness h = Seated())
        {
            // my seven tiles face up, the others' counts, my countdown, every tile playable on the first turn
            foreach (int card in new[] { 66, 12, 34, 5, 16, 23, 45 })
            {
                Assert.True(h.Shows(Hand + card + "/child1"));
                Assert.False(Dark(h, card));
            }
            Assert.True(h.Shows("m_Players/1/m_CardScpH/m_HandCardCntTxt  text=\"7\""));
            Assert.True(h.Shows("m_Players/0/m_UIScpH/m_CountdownRootGo"));
            Assert.True(h.Shows("m_Players/1/m_UIScpH/m_DRoot"));
            Assert.True(h.Shows("m_ForUI/m_PeriodeTxtH  text=\"P : 7\""));

            // Dragging up (0, 300) plays 66 as side 2. The pushes that follow place budi's 56,
            // drop his count to 6 and mark sari's pass and robot.
            StandIn.Drag(Hand + "66", 0, 300);
            Assert.NotNull(h.Got("\"subcmd\":4203,", "side\\\":2,", "card\\\":66,"));
            // mine in the middle, budi's 5|6 on the left, sari passes (no 5, no 6) and goes to the robot
            Assert.True(h.RunUntil(() => h.Shows("m_CardTable/m_ContentH/56/child1/child0  sprite=m_CardPoint4")));
            Assert.True(h.Shows("m_CardTable/m_ContentH/66/child1"));
            Assert.False(h.Shows(Hand + "66"));
            Assert.True(h.Shows("m_Players/1/m_CardScpH/m_HandCardCntTxt  text=\"6\""));
            Assert.True(h.Shows("m_Players/2/m_UIScpH/m_PassRoot"));
            Assert.True(h.Shows("m_Players/2/m_UIScpH/m_RobotRootForWatch"));
            Assert.True(h.Shows("m_Players/2/m_LackScpH/m_LackImgAry/1  sprite=m_LackPoint6"));
            Assert.True(h.RunUntil(() => h.Shows("m_DeckTrackerUIRoot/child6/child1/child0  text=\"4\"")));

            // my turn again with ends 5 and 6: 12, 34 and 23 fit neither; the heartbeat carries the table's sequence
            Assert.NotNull(h.Got("{\"cmd\":3,\"logicSeq\":17,\"isInRoom\":1}"));
            // With ends 5 and 6, tiles 5, 16 and 45 each hold a 5 or a 6 and stay lit, while 12,
            // 34 and 23 hold neither and are dark.
            Assert.True(Dark(h, 12) && Dark(h, 34) && Dark(h, 23));
            Assert.False(Dark(h, 5) || Dark(h, 16) || Dark(h, 45));
            // A dark tile dragged out comes back within 1 s, still dark, and nothing is sent for
            // it.
            StandIn.Drag(Hand + "12", -300, 300);
            h.Run(1f);
            Assert.True(h.Shows(Hand + "12/child2"));
            Assert.Null(h.Server.Received.Find(m => m.Contains("card\\\":12,")));

            // Dragging left (-300, 300) plays tile 5 on side 1 with connectType 1.
            StandIn.Drag(Hand + "5", -300, 300);
            Assert.NotNull(h.Got("\"subcmd\":4203,", "side\\\":1,", "card\\\":5,", "connectType\\\":1,"));
            Assert.True(h.RunUntil(() => h.Shows("m_CardTable/m_ContentH/5/child1")));
        }
    }

    [Fact]
    public void ARefusedTileGoesBackIntoTheRowAndTheNextLegalTileIsPlayed()
    {
        using (Harness h = Seated())
        {
            StandIn.Drag(Hand + "66", 0, 300);
            Assert.True(h.RunUntil(() => h.Shows("m_CardTable/m_ContentH/56/child1")));
            h.Run(0.5f);
            // 12 and 34 fit neither end 5 nor 6: each goes back to the end of the row
            StandIn.Drag(Hand + "12", -300, 300);
            h.Run(1f);
            StandIn.Drag(Hand + "34", 300, 300);
            h.Run(1f);
            // Refused tiles move to the row's end, 70 apart from 40. So 5 sits at 40, while 12 and
            // 34, fifth and sixth of six tiles, sit at 40 + 4×70 = 320 and 390.
            Assert.True(h.Shows(Hand + "5  pos=(40, 0)"));
            Assert.True(h.Shows(Hand + "12  pos=(320, 0)"));
            Assert.True(h.Shows(Hand + "34  pos=(390, 0)"));
            StandIn.Drag(Hand + "5", -300, 300);
            Assert.NotNull(h.Got("side\\\":1,", "card\\\":5,"));
        }
    }

    [Fact]
    public void TheResultListsEverySeatCarryOnStaysStandUpLeaves()
    {
        using (Harness h = Seated())
        {
            // Tile 16 dragged right goes as side 3. After it the result page lists every seat.
            StandIn.Drag(Hand + "66", 0, 300);
            Assert.True(h.RunUntil(() => h.Shows("m_CardTable/m_ContentH/56/child1")));
            h.Run(0.5f);
            StandIn.Drag(Hand + "16", 300, 300);
            Assert.NotNull(h.Got("side\\\":3,", "card\\\":16,"));
            Assert.True(h.RunUntil(() => h.Shows("UIGame42ResultPage/m_Item/2/txt_name  text=\"sari\"")));
            // Row 0 shows +4,000 with the win mark, and row 1 shows budi's -2,000 with his
            // remaining tile 24 face up.
            Assert.True(h.Shows("UIGame42ResultPage/m_Item/0/txt_winlose  text=\"+4,000\""));
            Assert.True(h.Shows("UIGame42ResultPage/m_Item/0/img_win"));
            Assert.True(h.Shows("UIGame42ResultPage/m_Item/1/txt_winlose  text=\"-2,000\""));
            Assert.True(h.Shows("UIGame42ResultPage/m_Item/1/head  sprite=head_3"));
            Assert.True(h.Shows("UIGame42ResultPage/m_Item/1/card/24/child1/child1  sprite=m_CardPoint3"));
            Assert.False(h.Shows("UIGame42ResultPage/m_Item/0/card/5"));
            Assert.True(h.Shows("m_Players/0/m_UIScpH/m_ChipsWinTxt  text=\"+4,000\""));
            Assert.True(h.Shows("m_Players/1/m_CardScpH/m_CardDisplayAry/24/child1"));
            // After 3 s budi's seat chips read 78,000.
            h.Run(3f);
            Assert.True(h.Shows("m_Players/1/m_UIScpH/m_ChipsTxt  text=\"78,000\""));
            // Carry on closes the result page and keeps the player at the table.
            StandIn.Click("UIGame42ResultPage/m_CarryOnBtn");
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Game42Result));
            Assert.Equal("CStateGame", h.State);

            // ResultAgain reopens the result page. Stand up there sends cmd 32 and goes home with
            // 520,000, without reopening the Gaple list.
            h.Server.SendToAll(ResultAgain);
            Assert.True(h.RunUntil(() => MLPanelMgr.IsOpen(MLPanelMgr.Game42Result)));
            h.Run(0.1f);
            StandIn.Click("UIGame42ResultPage/m_StandUpBtn");
            Assert.NotNull(h.Got("{\"cmd\":32}"));
            Assert.True(h.RunUntil(() => h.State == "CStateHome"));
            Assert.True(h.RunUntil(() => h.Shows("mPlayerInfo/mChipsText  text=\"520,000\"")));
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.GapleRoomList));
        }
    }

    /// <summary>
    /// A second result push with winChair 1 and only alice and budi listed. It is sent to bring the
    /// result page back.
    /// </summary>
    private const string ResultAgain = "{\"cmd\":6,\"subcmd\":4205,\"body\":{\"gameid\":\"42\",\"privatedata\":\"{\\\"winChair\\\":1,\\\"winJetton\\\":1000,\\\"loseJetton\\\":500,\\\"winMultiple\\\":2,\\\"stepNeedTime\\\":5000,\\\"AllPlayerCmpRes\\\":[{\\\"CharId\\\":0,\\\"playerid\\\":\\\"10001\\\",\\\"nickName\\\":\\\"alice\\\"},{\\\"CharId\\\":1,\\\"playerid\\\":\\\"20002\\\",\\\"nickName\\\":\\\"budi\\\"}]}\"}}";

    [Fact]
    public void TheMenuSitsStandsChangesTableAndLeavesToTheTableList()
    {
        using (Harness h = Table())
        {
            StandIn.Click("m_ForUI/m_BackBtnH");
            // Unseated, the menu offers Sit Down, which sends cmd 87 sitNum 0. After buying, the
            // seat root shows and the menu closes.
            Assert.True(h.Shows("UIGame42BackPage/mStandOprText  text=\"Sit Down\""));
            StandIn.Click("UIGame42BackPage/mStandOprButton");
            Assert.NotNull(h.Got("{\"cmd\":87,", "\"sitNum\":0"));
            StandIn.Click("UIGame42TakeCoinPage/mBuyBtn");
            Assert.True(h.RunUntil(() => h.Shows("m_Players/0/m_UIScpH/m_SitdownRoot")));
            h.Run(1f);
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Game42Back));

            StandIn.Click("m_ForUI/m_BackBtnH");
            Assert.True(h.Shows("UIGame42BackPage/mStandOprText  text=\"Stand Up\""));
            StandIn.Click("UIGame42BackPage/mStandOprButton");
            // Now seated, the same menu button stands up with sub 4208.
            Assert.NotNull(h.Got("\"subcmd\":4208,"));
            Assert.True(h.RunUntil(() => h.Shows("m_Players/0/m_UIScpH/m_NoSitdownRoot")));
            h.Run(1f);

            StandIn.Click("m_ForUI/m_BackBtnH");
            StandIn.Click("UIGame42BackPage/mQuickSeatButton");
            // Quick seat from the menu sends roomType 2 and maxPlayer -1 and moves to another
            // table.
            Assert.NotNull(h.Got("{\"cmd\":14,", "\"roomType\":2,", "\"maxPlayer\":-1,"));
            Assert.True(h.RunUntil(() => h.Shows("m_ForUI/m_RoomIdTxtH  text=\"Smallest 0q7\"")));

            // back to the table list: cancel stays, OK leaves
            StandIn.Click("UIGame42BackPage/mBackToRoomButton");
            Assert.True(h.Shows("UIMessageBoxPage/mContentText  text=\"Are you sure you want to leave?\""));
            StandIn.Click("UIMessageBoxPage/mCancelButton");
            // Cancel keeps the player: 0.5 s later still no cmd 32 has been sent.
            h.Run(0.5f);
            Assert.Null(h.Server.Received.Find(m => m.StartsWith("{\"cmd\":32}")));
            StandIn.Click("UIGame42BackPage/mBackToRoomButton");
            StandIn.Click("UIMessageBoxPage/mOkButton");
            Assert.NotNull(h.Got("{\"cmd\":32}"));
            // OK leaves to CStateHome with the Gaple list open again at its first row.
            Assert.True(h.RunUntil(() => h.State == "CStateHome" && MLPanelMgr.IsOpen(MLPanelMgr.GapleRoomList)));
            Assert.True(h.RunUntil(() => h.Shows("UIRoomGaplePage/m_DataItems/0/m_RoomIDTxt  text=\"101\"")));
        }
    }

    [Fact]
    public void TheMenusRulesButtonOpensTheRulesPagedByArrowsAndDotsAndCloseSlidesThemOut()
    {
        using (Harness h = Table())
        {
            const string Pager = "UIGame42RulePage/m_ViewForDragon/";
            StandIn.Click("m_ForUI/m_BackBtnH");
            StandIn.Click("UIGame42BackPage/m_RulePageButton");
            h.Run(1f);
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Game42Back));
            // Opening the rules closes the menu. One right-arrow step moves the content to x -100,
            // and dot 2 moves it to -200.
            Assert.True(h.Shows(Pager + "Viewport/Content/Page3"));
            StandIn.Click(Pager + "m_RightPageButton");
            Assert.True(h.RunUntil(() => h.Shows(Pager + "Viewport/Content  pos=(-100, 400)")));
            StandIn.Click(Pager + "2");
            Assert.True(h.RunUntil(() => h.Shows(Pager + "Viewport/Content  pos=(-200, 400)")));
            StandIn.Click("UIGame42RulePage/m_RuleCloseButton");
            // Close first slides m_Root to y -666, and only then does the panel close.
            Assert.True(h.RunUntil(() => h.Shows("UIGame42RulePage/m_Root  pos=(0, -666)")));
            Assert.True(h.RunUntil(() => !MLPanelMgr.IsOpen(MLPanelMgr.Game42Rule)));
        }
    }

    [Fact]
    public void TappingAHeadShowsThePlayersProfile()
    {
        using (Harness h = Table())
        {
            // Sari's head opens her profile with chips and head sprite, and the total-chips block
            // stays hidden.
            StandIn.Click("m_Players/2/m_UIScpH/m_HeadBtn");
            Assert.True(h.Shows("UIGame42ProfilePage/m_PlayerNameTxtH  text=\"sari\""));
            Assert.True(h.Shows("UIGame42ProfilePage/m_CurChipsTxtH  text=\"120,000\""));
            Assert.True(h.Shows("UIGame42ProfilePage/m_HeadImgH  sprite=head_5"));
            Assert.False(h.Shows("UIGame42ProfilePage/m_TotalChipsRootH"));
            StandIn.Click("UIGame42ProfilePage/m_CloseBtnH");
            h.Run(1f);
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Game42Profile));
        }
    }

    private const string Chat = "UIGame42Chat/Gaple/UIGame42ChatPageH/";

    [Fact]
    public void TheChatButtonListsEmojisPhrasesAndMovesSendsTheChoiceAndAChatShowsAtItsSeat()
    {
        using (Harness h = Seated())
        {
            StandIn.Click("m_ForUI/m_ChatBtnH");
            // Phrase 1 is Good luck!, and the move history already lists the sit-down and the game
            // start.
            Assert.True(h.RunUntil(() => h.Shows(Chat + "mShorMsgRootObj/mShorMsgPrefabObj(Clone)[1]/mItemText  text=\"Good luck!\"")));
            Assert.True(h.Shows(Chat + "mEmotionRootObj/mEmotionPrefabObj(Clone)[7]/mItemButton"));
            Assert.True(h.Shows(Chat + "mGameMoveText  text=\"alice sat down.\\n\\nGame 7 starts.\\n\\n\""));
            // Choosing a phrase sends cmd 110 type 1, shows it at my seat and closes the chat
            // page.
            StandIn.Click(Chat + "mShorMsgRootObj/mShorMsgPrefabObj(Clone)[1]/mItemButton");
            Assert.NotNull(h.Got("{\"cmd\":110,", "\"type\":1,\"tent\":\"Good luck!\""));
            Assert.True(h.RunUntil(() => h.Shows("m_Players/0/m_TalkScpH/mTalkText  text=\"Good luck!\"")));
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Game42Chat));

            // sari (chair 2) sends an emoji
            h.Server.SendToAll("{\"cmd\":110,\"body\":{\"playerId\":\"20003\",\"content\":{\"type\":3,\"tent\":\"emoj_wink\"}}}");
            // playerId 20003 is sari at chair 2. Type 3 shows an image instead of text, and budi's
            // bubble stays hidden.
            Assert.True(h.RunUntil(() => h.Shows("m_Players/2/m_TalkScpH/mEmojImage")));
            Assert.False(h.Shows("m_Players/2/m_TalkScpH/mTalkText"));
            Assert.False(h.Shows("m_Players/1/m_TalkScpH"));

            // over the result page: an emoji, then the move history's tab
            h.Server.SendToAll(ResultAgain);
            Assert.True(h.RunUntil(() => MLPanelMgr.IsOpen(MLPanelMgr.Game42Result)));
            StandIn.Click("m_ForUI/m_ChatBtnH");
            Assert.True(h.RunUntil(() => h.Shows(Chat + "mEmotionRootObj/mEmotionPrefabObj(Clone)[2]/mItemButton")));
            // mTapBarChat toggles: the first tap shows moves only, and the second returns to chat,
            // where emoji 2 sends type 3 emoj_cool.
            StandIn.Click(Chat + "mTapBarChat");
            Assert.True(h.Shows(Chat + "mGameMoveTransFather"));
            Assert.False(h.Shows(Chat + "mChatTransFather"));
            StandIn.Click(Chat + "mTapBarChat");
            StandIn.Click(Chat + "mEmotionRootObj/mEmotionPrefabObj(Clone)[2]/mItemButton");
            Assert.NotNull(h.Got("{\"cmd\":110,", "\"type\":3,\"tent\":\"emoj_cool\""));

            // a long table: with 190 moves the oldest gives way and the page still opens
            Assert.True(h.RunUntil(() => !MLPanelMgr.IsOpen(MLPanelMgr.Game42Chat)));
            // 185 pass pushes for chair 2 add to the earlier moves. The history drops its oldest
            // lines, so its text now begins with the game start rather than the sit-down.
            for (int i = 0; i < 185; i++)
            {
                h.Server.SendToAll("{\"cmd\":6,\"subcmd\":4204,\"body\":{\"gameid\":\"42\",\"privatedata\":\"{\\\"chair\\\":2,\\\"notHaveDice\\\":[]}\"}}");
            }
            h.Run(1f);
            StandIn.Click("m_ForUI/m_ChatBtnH");
            Assert.True(h.RunUntil(() => h.Shows(Chat + "mEmotionRootObj/mEmotionPrefabObj(Clone)[2]/mItemButton")));
            Assert.True(h.Shows(Chat + "mGameMoveText  text=\"\\nGame 7 starts.\\n\\n"));
        }
    }
}
