/*
 * Checks the 3D domino table of game 4, room 101, against replies from domino.json. InVipRoom logs
 * in and enters the room through Game5Tests.EnterRoom. It waits for bob at seat 1. SitDown then
 * takes a seat in two steps: a cmd 87 seat request, then a cmd 72 buy-in from the take-coin page.
 * Tests then push game messages through Game5Tests.Game5Message and read the seats, cards, chips,
 * chat and jackpot marks. Seat indexes are positions on screen and chairs are numbers in requests.
 * The two differ once the table turns, so the player sits in front.
 */
using UnityEngine;
using Xunit;

// the 3D domino table (PointGame) and its chat, buying the table jackpot
public class PointGameTests
{
    /// <summary>
    /// The "poor" account is passed here by the jackpot test for its too-few-chips case.
    /// </summary>
    private static Harness InVipRoom(string account = "alice")
    {
        Harness h = new Harness("domino.json");
        h.LogIn(account);
        h.Run(0.3f);
        Game5Tests.EnterRoom(h, 4, "101");
        Assert.True(h.RunUntil(() => h.Shows("m_PlayerInfoItems/1/m_NameText  text=\"bob\"")));
        return h;
    }

    private static void SitDown(Harness h, int seat = 0, int chair = 0)
    {
        // The seat index picks the on-screen slot, while the chair number is what cmd 87 and cmd
        // 72 must carry.
        StandIn.Click("m_PlayerInfoItems/" + seat + "/m_ClickInUIRootGo");
        Assert.NotNull(h.Got("{\"cmd\":87,", "\"sitNum\":" + chair));
        h.Run(0.1f);
        StandIn.Click("UIGame42TakeCoinPage/mBuyBtn");
        Assert.NotNull(h.Got("{\"cmd\":72,", "\"chair\":" + chair + ",", "\"roomid\":\"101\""));
        // The call button showing is the sign that the buy-in took effect and the turn is the
        // player's.
        Assert.True(h.RunUntil(() => h.Shows("mUserBar/mCallButton")));
    }

    [Fact]
    public void TableShowsTheReplyTakesASeatBetsAndShowsTheCardTypes()
    {
        using (Harness h = InVipRoom())
        {
            Assert.True(MLPanelMgr.IsOpen(MLPanelMgr.PointGame));
            Assert.True(h.Shows("m_PlayerChipsItems/1/m_CountText  text=\"20,000\""));
            Assert.True(h.Shows("m_PlayerInfoItems/3/m_ChipText  text=\"35,000\""));
            // Before sitting, seat 3 shows its third card slot but not its fourth.
            Assert.True(h.Shows("m_CardItems/3/m_Cards/2"));
            Assert.False(h.Shows("m_CardItems/3/m_Cards/3"));
            Assert.True(h.Shows("m_PlayerInfoItems/0/m_SitdownGo"));

            SitDown(h);
            // The player's own third card reads "5|6", and the fourth slot stays empty until it is
            // asked for.
            Assert.True(h.Shows("m_CardItems/0/m_CardTexts/2  text=\"5|6\""));
            Assert.True(h.Shows("m_CardItems/0/m_CardTexts/3  text=\"\""));
            Assert.True(h.Shows("mUserBar/mBetNoticeText  text=\"Call 1000\""));
            // With only a call due, neither check nor all-in is offered.
            Assert.False(h.Shows("mUserBar/mCheckButton"));
            Assert.False(h.Shows("mUserBar/mAllinButton"));
            Assert.True(h.Shows("m_PlayerInfoItems/0/m_HeadMaskScp"));

            // the turn moves to bob: his ring runs down and goes
            h.Server.SendToAll(Game5Tests.Game5Message(3, "{'logicSeq':3,'iCharId':1,'leftTime':2000,'totalTime':2000}"));
            Assert.True(h.RunUntil(() => h.Shows("m_PlayerInfoItems/1/m_HeadMaskScp")));
            Assert.False(h.Shows("m_PlayerInfoItems/0/m_HeadMaskScp"));
            Assert.False(h.Shows("mUserBar/mCallButton"));
            // The 2000 ms turn must run out and its ring go within the 3 s wait.
            Assert.True(h.RunUntil(() => !h.Shows("m_PlayerInfoItems/1/m_HeadMaskScp"), 3f));

            // a double tap on my cards asks for the last card (sub 16), which shows
            StandIn.Click("m_CardItems/0/m_CardClick");
            StandIn.Click("m_CardItems/0/m_CardClick");
            // Two taps in a row are needed, and the request carries game id 5.
            Assert.NotNull(h.Got("\"cmd\":6,\"subcmd\":16,", "\"gameid\":\"5\""));
            Assert.True(h.RunUntil(() => h.Shows("m_CardItems/0/m_CardTexts/3  text=\"4|5\"")));
            Assert.True(h.Shows("PlayerInfo_0 (0)/mUIGame4PlayerPokerGame/mCardImages/3  sprite=domino_4_5"));

            // Here the reply carries iAllInVal 19000, and the notice shows the all-in amount in
            // place of the 1000 call.
            h.Server.SendToAll(Game5Tests.Game5Message(3, "{'logicSeq':3,'iCharId':0,'leftTime':9000,'totalTime':9000,'callValue':1000,'iAllInVal':19000}"));
            Assert.True(h.RunUntil(() => h.Shows("mUserBar/mBetNoticeText  text=\"All in 19000\"")));
            StandIn.Click("mUserBar/mCallButton");
            // The bet fields sit inside an escaped JSON string, hence the backslash-quote in these
            // fragments. A call goes out as betType 4 for the 1000 call value.
            Assert.NotNull(h.Got("\"cmd\":6,\"subcmd\":4,", "betType\\\":4,", "betJetton\\\":1000"));
            // The pool total is shown zero-padded in three groups of three digits.
            Assert.True(h.RunUntil(() => h.Shows("m_TableChipPoolCountText  text=\"000,003,000\"")));
            Assert.True(h.Shows("PlayerInfo_0 (0)/mUIGame4PlayerPokerGame/mBetText  text=\"1,000\""));
            Assert.True(h.RunUntil(() => h.Shows("PlayerInfo_0 (0)/mUIGame4PlayerPokerGame/mCardTypeText  text=\"Twin Series\"")));
            Assert.True(h.Shows("PlayerInfo_0 (1)/mUIGame4PlayerPokerGame/mCardTypeText  text=\"Normal\""));
            Assert.True(h.Shows("m_CardItems/1/m_CardTexts/3  text=\"6|6\""));
            Assert.True(h.RunUntil(() => h.Shows("PlayerInfo_0 (0)/mUIGame4PlayerPokerGame/mResultText  text=\"+2,000\"")));
            // After the +2,000 result, the account info is expected to hold 82000 coin.
            Assert.Equal(82000, LoginManager.GetInstance().GetAccountBaseInfo().coin);
        }
    }

    [Fact]
    public void SittingAtAnotherChairPutsMeInTheFrontSeatOfThe3DTable()
    {
        using (Harness h = InVipRoom())
        {
            // the empty seat 4 is chair 3; once I sit there the table turns: I am in front, bob's chair 1 is seat 4
            SitDown(h, 4, 3);
            // After sitting at chair 3, the player is drawn at seat 0 and bob is drawn at seat 4.
            Assert.True(h.Shows("m_PlayerInfoItems/0/m_NameText  text=\"alice\""));
            Assert.True(h.Shows("m_PlayerInfoItems/4/m_NameText  text=\"bob\""));
            Assert.True(h.Shows("m_CardItems/0/m_CardTexts/2  text=\"5|6\""));
            StandIn.Click("m_CardItems/0/m_CardClick");
            StandIn.Click("m_CardItems/0/m_CardClick");
            Assert.NotNull(h.Got("\"cmd\":6,\"subcmd\":16,"));
            h.Server.SendToAll(Game5Tests.Game5Message(3, "{'logicSeq':3,'iCharId':1,'leftTime':2000,'totalTime':2000}"));
            // The turn for iCharId 1 now lights seat 4, not seat 1, so the turn follows the turned
            // table.
            Assert.True(h.RunUntil(() => h.Shows("m_PlayerInfoItems/4/m_HeadMaskScp")));
        }
    }

    [Fact]
    public void AChatFromTheServerShowsAtTheSendersSeat()
    {
        using (Harness h = InVipRoom())
        {
            // cid's phrase and bob's emoji, each at the sender's seat
            h.Server.SendToAll("{\"cmd\":110,\"body\":{\"playerId\":\"20002\",\"content\":{\"type\":1,\"tent\":\"Nice hand!\"}}}");
            // The chat reaches seat 2 by the sender's player id, not by any seat number in the
            // message.
            Assert.True(h.RunUntil(() => h.Shows("PlayerInfo_0 (2)/mTalk/mTalkText  text=\"Nice hand!\"")));
            Assert.True(h.Shows("PlayerInfo_0 (2)/mUIGame4PlayerPokerWatch/mNameText  text=\"cid\""));
            h.Server.SendToAll("{\"cmd\":110,\"body\":{\"playerId\":\"20001\",\"content\":{\"type\":3,\"tent\":\"emoj_smile\"}}}");
            // A type 3 chat shows an emoji image and no talk text.
            Assert.True(h.RunUntil(() => h.Shows("PlayerInfo_0 (1)/mTalk/mEmojImage")));
            Assert.False(h.Shows("PlayerInfo_0 (1)/mTalk/mTalkText"));
        }
    }

    [Fact]
    public void SeatInfoHistoryAndBackPagesOpenAndBackGoesToTheLobby()
    {
        using (Harness h = InVipRoom())
        {
            StandIn.Click("m_PlayerInfoItems/1/m_ClickInUIRootGo");
            // Tapping bob's seat opens his details with his chip count.
            Assert.True(h.RunUntil(() => h.Shows("InfoDetailForPointGame/mChipsText  text=\"20,000\"")));
            StandIn.Click("InfoDetailForPointGame/mCloseButton");

            StandIn.Click("RootForPointGame/mHistoryButton");
            Assert.NotNull(h.Got("\"cmd\":6,\"subcmd\":18,"));
            // Each history row lists the name, the signed result and four cards.
            Assert.True(h.RunUntil(() => h.Shows("UIPointHistoryPage/mListRoot/2  text=\"bob  -2,000  0|0 1|1 2|3 6|6\"")));
            Assert.True(h.Shows("UIPointHistoryPage/mListRoot/1  text=\"dora  4,000  1|2 3|4 5|6 4|5\""));
            // The busy panel must be gone once the history reply is shown.
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Busy));
            StandIn.Click("UIPointHistoryPage/mCloseButton");
            h.Run(0.1f);
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.PointHistory));

            StandIn.Click("RootForPointGame/mBackButton");
            Assert.True(h.RunUntil(() => h.Shows("UIPointBackPage/mBackLobbyButton")));
            StandIn.Click("UIPointBackPage/mBackLobbyButton");
            // Leaving the room sends a bare cmd 32, and the home state must follow with the lobby
            // list filled.
            Assert.NotNull(h.Got("{\"cmd\":32}"));
            Assert.True(h.RunUntil(() => h.State == "CStateHome" && h.Shows("mLoopView/5/mNameText")));
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.PointGame));
        }
    }

    [Fact]
    public void AMessageOutOfTurnAsksTheServerForTheTableAgain()
    {
        using (Harness h = InVipRoom())
        {
            // Logic sequence 9 does not follow the table's current sequence. The client asks for
            // the table again with cmd 8 and does not draw the bet.
            h.Server.SendToAll(Game5Tests.Game5Message(4, "{'logicSeq':9,'iCharId':1,'betType':4,'betJetton':1000}"));
            Assert.NotNull(h.Got("{\"cmd\":8"));
            Assert.True(h.RunUntil(() => h.Shows("m_PlayerInfoItems/0/m_NameText  text=\"alice\"")));
            Assert.False(h.Shows("PlayerInfo_0 (1)/mUIGame4PlayerPokerWatch/mBetText  text=\"1,000\""));
        }
    }

    [Fact]
    public void BuyingTheJackpotMarksTheAmountAndAFailureOrTooFewChipsShowsATip()
    {
        using (Harness h = InVipRoom())
        {
            Assert.True(h.Shows("mBuyJackpot/m2000Text  text=\"2,000\""));
            Assert.False(h.Shows("mBuyJackpot/m1000CheckImg"));
            StandIn.Click("mBuyJackpot/m1000Button");
            // A jackpot purchase is subcmd 17, with the amount inside the escaped body.
            Assert.NotNull(h.Got("\"cmd\":6,\"subcmd\":17,", "jackpotVal\\\":1000"));
            Assert.True(h.RunUntil(() => h.Shows("You buy the jackpot for 1000 each round.")));
            Assert.True(h.Shows("mBuyJackpot/m1000CheckImg"));
            StandIn.Click("mBuyJackpot/m2000Button");
            // A failed 2000 purchase leaves the earlier 1000 mark in place and does not mark 2000.
            Assert.True(h.RunUntil(() => h.Shows("Buying the jackpot for 2000 failed.")));
            Assert.True(h.Shows("mBuyJackpot/m1000CheckImg"));
            Assert.False(h.Shows("mBuyJackpot/m2000CheckImg"));
        }
        using (Harness h = InVipRoom("poor"))
        {
            StandIn.Click("mBuyJackpot/m1000Button");
            // With too few chips the tip appears, and no subcmd 17 request may reach the server.
            Assert.True(h.RunUntil(() => h.Shows("You do not have enough chips to buy the jackpot.")));
            h.Run(0.3f);
            Assert.Null(h.Server.Received.Find(m => m.Contains("\"subcmd\":17,")));
        }
    }
}
