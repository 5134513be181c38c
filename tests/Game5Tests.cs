/*
 * Drives the domino table from start to finish: log in, open the room list, enter a room, sit down
 * with a buy-in, peek at the hidden tile, bet, receive round results and leave. Game5Message
 * builds server pushes by turning a single-quoted body into the escaped privatedata string inside
 * a cmd 6, gameid 5 message. EnterRoom is the shared path from the lobby to a chosen room row, and
 * it checks the entry request on the way. After a tap, each test usually checks the outgoing
 * request by its command and a few fragments. It then waits with RunUntil until the screen shows
 * the expected text, sprite or panel.
 */
using UnityEngine;
using Xunit;

// domino (2D table): room list, a chat at its seat, sit down, dealt dominoes, peek, bets, meld and pot results, leaving
public class Game5Tests
{
    /// <summary>A game-5 message as the server pushes it; ' stands for " in the privatedata.</summary>
    public static string Game5Message(int subcmd, string privatedata)
    {
        // Single quotes let callers write the body without escaping. After the swap, serializing
        // the body as a string escapes every inner quote, so {'logicSeq':2} arrives in body as a
        // quoted string whose quotes are backslash-escaped, which is how the real pushes carry
        // privatedata.
        return "{\"cmd\":6,\"subcmd\":" + subcmd + ",\"body\":{\"gameid\":\"5\",\"privatedata\":"
            + System.Text.Json.JsonSerializer.Serialize(privatedata.Replace('\'', '"')) + "}}";
    }

    /// <summary>Logged in, the lobby's Domino opens the room list; the tab (room type) is picked and a row tapped.</summary>
    public static void EnterRoom(Harness h, int tab, string roomId)
    {
        // The lobby item is clicked, then clicked again half a second later, before the list is
        // expected; the first test opens the list the same way.
        StandIn.Click("mLoopView/5");
        h.Run(0.5f);
        StandIn.Click("mLoopView/5");
        // Row 1's index 001 showing means the list reply has been drawn, so picking a tab before
        // this could act on an empty list.
        Assert.True(h.RunUntil(() => h.Shows("mRoomListRoot/1/mIndexText  text=\"001\"")));
        StandIn.Click("mRoomTypeTabs/" + tab);
        // Waiting for the chosen row guards against tapping before the tab's reply has filled the
        // list.
        Assert.True(h.RunUntil(() => h.Shows("mRoomListRoot/" + roomId + "/")));
        StandIn.Click("mRoomListRoot/" + roomId + "/mRoomPageItemButton");
        // The entry request names gameid 5 and the room, and carries chair -1; a seat is picked
        // later with cmd 87 and the buy-in.
        Assert.NotNull(h.Got("{\"cmd\":121,", "\"gameid\":\"5\"", "\"roomid\":\"" + roomId + "\"", "\"chair\":-1"));
    }

    [Fact]
    public void RoomRowSeatsDealtDominoesPeekAndCompareResultsShowAtEachSeat()
    {
        using (Harness h = new Harness("domino.json"))
        {
            h.LogIn();
            h.Run(0.3f);
            StandIn.Click("mLoopView/5");
            h.Run(0.5f);
            StandIn.Click("mLoopView/5");
            // The roomType sits inside the escaped privatedata string, hence the backslashes
            // before its closing quote.
            Assert.NotNull(h.Got("\"cmd\":6,\"subcmd\":100,", "\"gameid\":\"5\"", "roomType\\\":2"));
            // Waiting on row 12 makes sure the whole reply is drawn before the other rows are
            // read; row 12 also carries the fast mark.
            Assert.True(h.RunUntil(() => h.Shows("mRoomListRoot/12/mTableMemberCountText  text=\"6/7\"")));
            Assert.True(h.Shows("mRoomListRoot/1/mMinMaxText  text=\"Min/Max:1,000/50,000\""));
            Assert.True(h.Shows("mRoomListRoot/12/mFastImg"));
            Assert.True(h.Shows("mRoomTypeTabs/4/Text  text=\"VIP\""));
            EnterRoom(h, 0, "1");
            // Seat objects PlayerInfo_0 (n) go by chair: bob at 1, a 35,000 stack at 3, and chair
            // 0 empty with the jiantou arrow, which the poor-account test expects to be missing.
            Assert.True(h.RunUntil(() => h.Shows("PlayerInfo_0 (1)/mUIGame4PlayerPokerWatch/mNameText  text=\"bob\"")));
            Assert.True(h.Shows("PlayerInfo_0 (3)/mUIGame4PlayerPokerWatch/mCoinText  text=\"35,000\""));
            Assert.True(h.Shows("PlayerInfo_0 (0)/mSitdownRootObj/jiantou"));
            // bob's chat shows at his seat
            h.Server.SendToAll("{\"cmd\":110,\"body\":{\"playerId\":\"20001\",\"content\":{\"type\":1,\"tent\":\"Hi all\"}}}");
            // The cmd 110 chat from playerId 20001 lands on bob's chair 1, so the text shows in
            // that seat's talk bubble and nowhere else.
            Assert.True(h.RunUntil(() => h.Shows("PlayerInfo_0 (1)/mTalk/mTalkText  text=\"Hi all\"")));

            // an empty seat opens the buy-in; buying sits down and the server deals
            StandIn.Click("PlayerInfo_0 (0)/mSitdownButton");
            // The seat tap sends cmd 87 with sitNum 0 before the buy-in page opens; buying then
            // sends cmd 72 for chair 0 of room 1 with 50000.
            Assert.NotNull(h.Got("{\"cmd\":87,", "\"sitNum\":0"));
            h.Run(0.1f);
            StandIn.Click("UIGame42TakeCoinPage/mBuyBtn");
            Assert.NotNull(h.Got("{\"cmd\":72,", "\"chair\":0,", "\"roomid\":\"1\"", "\"takeInJetton\":50000"));
            string mine = "PlayerInfo_0 (0)/mUIGame4PlayerPokerGame/";
            // After the deal, tile 2 shows its face (domino_5_6) and tile 3 stays domino_back
            // until peeked; bob's tiles show only backs.
            Assert.True(h.RunUntil(() => h.Shows(mine + "mCardImages/2  sprite=domino_5_6")));
            Assert.True(h.Shows(mine + "mNameText  text=\"alice\""));
            Assert.True(h.Shows(mine + "mCardImages/3  sprite=domino_back"));
            Assert.True(h.Shows("PlayerInfo_0 (1)/mUIGame4PlayerPokerGame/mCardImages/0  sprite=domino_back"));

            // the hidden one: dragged it slides off, tapped it shows
            h.Run(0.1f);
            // The cover's anchored position is saved first so the drag can be shown to move it.
            RectTransform cover = StandIn.Find(mine + "mDragCard/mCardGo").GetComponent<RectTransform>();
            Vector2 start = cover.anchoredPosition;
            // A drag of (-80, 80) only slides the cover. The tap after it reveals tile 3 as
            // domino_0_5 and removes the drag cover.
            StandIn.Drag(mine + "mDragCard", -80, 80);
            Assert.NotEqual(start, cover.anchoredPosition);
            StandIn.Click(mine + "mDragCard");
            Assert.True(h.Shows(mine + "mCardImages/3  sprite=domino_0_5"));
            Assert.False(h.Shows(mine + "mDragCard"));

            // CharId picks the seat and winJetton becomes its signed result text. cardList index 3
            // is the tile drawn at mCardImages/3, so 33 in bob's list becomes domino_3_3. cardType
            // 3 reads Big Series and cardType 0 reads Normal.
            h.Server.SendToAll(Game5Message(5, "{'logicSeq':2,'GameResult':[{'winNoticeType':1,'CmpPlayerList':[{'CharId':0,'winJetton':900},{'CharId':1,'winJetton':-900}]}],"
                + "'AllPlayerCmpRes':[{'CharId':0,'cardList':[12,34,56,5],'cardType':3,'allPacketJetton':80900},{'CharId':1,'cardList':[0,11,22,33],'cardType':0}]}"));
            Assert.True(h.RunUntil(() => h.Shows(mine + "mResultText  text=\"+900\"")));
            Assert.True(h.Shows(mine + "mCardTypeText  text=\"Big Series\""));
            Assert.True(h.Shows("PlayerInfo_0 (1)/mUIGame4PlayerPokerGame/mResultText  text=\"-900\""));
            Assert.True(h.Shows("PlayerInfo_0 (1)/mUIGame4PlayerPokerGame/mCardTypeText  text=\"Normal\""));
            Assert.True(h.Shows("PlayerInfo_0 (1)/mUIGame4PlayerPokerGame/mCardImages/3  sprite=domino_3_3"));
            // allPacketJetton for my chair, 80900, becomes the account coin, and the push's
            // logicSeq 2 is kept on the root.
            Assert.Equal(80900, LoginManager.GetInstance().GetAccountBaseInfo().coin);
            Assert.Equal(2, UIGame5Root.GetInstance().LogicSeq);
        }
    }

    [Fact]
    public void OnMyTurnTheBarSendsTheBetEachBetShowsAtItsSeatAndTheBackPageLeavesForTheLobby()
    {
        using (Harness h = new Harness("domino.json"))
        {
            h.LogIn();
            h.Run(0.3f);
            EnterRoom(h, 0, "1");
            // Waiting for the sit-down root before tapping makes sure the room view is built.
            Assert.True(h.RunUntil(() => h.Shows("PlayerInfo_0 (0)/mSitdownRootObj")));
            StandIn.Click("PlayerInfo_0 (0)/mSitdownButton");
            h.Run(0.1f);
            StandIn.Click("UIGame42TakeCoinPage/mBuyBtn");
            // after the deal it is my turn: my seat marked, the bar holds what the notice allows
            string mine = "PlayerInfo_0 (0)/mUIGame4PlayerPokerGame/";
            // The raise button appearing is the sign that the turn has come; mCheckButton stays
            // hidden.
            Assert.True(h.RunUntil(() => h.Shows("UIGame5Root/mUserBar/mRaiseButton")));
            Assert.True(h.Shows(mine + "mTipText"));
            Assert.False(h.Shows("mUserBar/mCheckButton"));
            // A push with betType 1 and betJetton 0 for chair 3 shows that seat's fold marker.
            h.Server.SendToAll(Game5Message(4, "{'logicSeq':3,'iCharId':3,'betType':1,'betJetton':0,'leftJetton':35000}"));
            Assert.True(h.RunUntil(() => h.Shows("PlayerInfo_0 (3)/mUIGame4PlayerPokerGame/mFoldObj")));

            // raising sends sub 4 as the 3D table does; my bet and chips left show, the round's end closes the bar
            StandIn.Click("mUserBar/mRaiseButton");
            // The raise goes out as sub 4 with betType 8 and 2000 chips, both inside the escaped
            // privatedata.
            Assert.NotNull(h.Got("\"cmd\":6,\"subcmd\":4,", "betType\\\":8,", "betJetton\\\":2000"));
            Assert.True(h.RunUntil(() => h.Shows(mine + "mCardTypeText  text=\"Twin Series\"")));
            Assert.True(h.Shows(mine + "mBetText  text=\"2,000\""));
            Assert.True(h.Shows(mine + "mCoinText  text=\"19,000\""));
            Assert.False(h.Shows("mUserBar") || h.Shows(mine + "mTipText"));

            // Back opens UIPointBackPage first. Only its lobby button sends cmd 32, returns to
            // CStateHome and closes the Game5 panel.
            StandIn.Click("UIGame5Root/mBackButton");
            Assert.True(h.RunUntil(() => h.Shows("UIPointBackPage/mBackLobbyButton")));
            StandIn.Click("UIPointBackPage/mBackLobbyButton");
            Assert.NotNull(h.Got("{\"cmd\":32}"));
            Assert.True(h.RunUntil(() => h.State == "CStateHome" && h.Shows("mLoopView/5/mNameText")));
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Game5));
        }
    }

    [Fact]
    public void TooFewChipsForTheRoomShowsATipInsteadOfTheBuyIn()
    {
        using (Harness h = new Harness("domino.json"))
        {
            h.LogIn("poor");
            h.Run(0.3f);
            // The poor account enters room 12, and its empty seat shows no jiantou arrow.
            EnterRoom(h, 0, "12");
            Assert.True(h.RunUntil(() => h.Shows("PlayerInfo_0 (0)/mSitdownRootObj")));
            Assert.False(h.Shows("PlayerInfo_0 (0)/mSitdownRootObj/jiantou"));
            StandIn.Click("PlayerInfo_0 (0)/mSitdownButton");
            // The tip takes the place of the buy-in page, so TakeCoin stays closed and, a further
            // 0.3 s later, no cmd 87 sit request has gone out.
            Assert.True(h.RunUntil(() => h.Shows("You do not have enough chips to sit down.")));
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.TakeCoin));
            h.Run(0.3f);
            Assert.Null(h.Server.Received.Find(m => m.StartsWith("{\"cmd\":87,")));
        }
    }
}
