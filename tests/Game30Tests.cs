/*
 * Plays the Joker Poker machine through the jokerpoker.json script. AtMachineList logs in and
 * opens the machine list from the lobby centre, AtMachine joins a given room from there, and
 * WinARound plays the scripted winning hand that the gamble tests start from. Push injects a game
 * message from the server side so the tests can see how the client treats refused bets and
 * out-of-order results. The money figures trace from 100,000: a bet of 10 leaves 99,990, and the
 * four-of-a-kind payout of 100 makes 100,090.
 */
using UnityEngine;
using Xunit;

// Joker Poker machine list and jackpot history, deal, hold, draw, gamble the win
public class Game30Tests
{
    // Joker Poker is the lobby's centre game: one click opens its machine list
    private static Harness AtMachineList()
    {
        Harness h = new Harness("jokerpoker.json");
        h.LogIn();
        h.Run(0.2f);
        StandIn.Click("mLoopView/30");
        // The list request must name game 30, and the appearance of machine 9's row means the list
        // has been built.
        Assert.NotNull(h.Got("\"cmd\":6,\"subcmd\":100,", "\"gameid\":\"30\""));
        Assert.True(h.RunUntil(() => h.Shows("mContent/9/mNoText")));
        h.Run(0.1f);
        return h;
    }

    private static Harness AtMachine(string room)
    {
        // Each call builds a new harness through the list, so the caller owns it and disposes it
        // with using.
        Harness h = AtMachineList();
        StandIn.Click("mContent/" + room + "/mJoinButton");
        Assert.NotNull(h.Got("\"cmd\":10,", "\"gameid\":\"30\",\"roomid\":\"" + room + "\""));
        // The money text on the game root marks the machine as loaded; the extra 0.1 s runs the
        // page once more before the first click.
        Assert.True(h.RunUntil(() => h.Shows("UIGame30Root/textMoneyS")));
        h.Run(0.1f);
        return h;
    }

    // deal, hold the first card, draw: four of a kind wins 100
    private static void WinARound(Harness h)
    {
        StandIn.Click("UIGame30Root/dealOrDrwS");
        // Card 3 showing sprite bigCard53 means the scripted deal has arrived; holding only card 0
        // and drawing gives four of a kind.
        Assert.True(h.RunUntil(() => h.Shows("fiveCardS/3  sprite=bigCard53")));
        StandIn.Click("UIGame30Root/fiveHoldS/0");
        StandIn.Click("UIGame30Root/dealOrDrwS");
        Assert.True(h.RunUntil(() => h.Shows("textMoneyS  text=\"100,090\"")));
    }

    private static void Push(Harness h, int sub, string privatedata)
    {
        // The privatedata JSON travels as a string inside the outer message, so its double quotes
        // are escaped first; the 0.3 s run lets the client handle it before the caller checks.
        h.Server.SendToAll("{\"cmd\":6,\"subcmd\":" + sub + ",\"body\":{\"gameid\":\"30\",\"privatedata\":\"" + privatedata.Replace("\"", "\\\"") + "\"}}");
        h.Run(0.3f);
    }

    [Fact]
    public void MachineListShowsTheMachinesAndAHistoryAndViewsOne()
    {
        using (Harness h = AtMachineList())
        {
            // A free machine's button reads Play, while machine 5, held by dora, reads View.
            Assert.True(h.Shows("mContent/3/mJoinButton/Text  text=\"Play\""));
            Assert.True(h.Shows("mContent/3/mMoneyText  text=\"120,000\""));
            Assert.True(h.Shows("mContent/3/mHistoryText  text=\"4K <color=#FF0000FF>ROYAL </color> / <color=#FF0000FF>5K </color>\""));
            Assert.True(h.Shows("mContent/5/mNameText  text=\"dora\""));
            Assert.True(h.Shows("mContent/5/mJoinButton/Text  text=\"View\""));
            StandIn.Click("mContent/3/mHistoryText");
            Assert.True(h.Shows("UIGame30HistoryPage/mRoomText  text=\"3\""));
            Assert.True(h.Shows("mOtherContent/mRecordPrefab(Clone)  text=\"Four of a Kind\""));
            Assert.True(h.Shows("mOtherContent/mRecordPrefab(Clone)[1]  text=\"Royal Flush\""));
            Assert.True(h.Shows("mOwnContent/mRecordPrefab(Clone)  text=\"Five of a Kind\""));
            StandIn.Click("UIGame30HistoryPage/mCloseButton");
            StandIn.Click("mContent/5/mJoinButton");
            Assert.NotNull(h.Got("\"cmd\":10,", "\"roomid\":\"5\""));
            Assert.True(h.RunUntil(() => h.Shows("UIGame30Root/textMoneyS  text=\"54,000\"")));
            Assert.Equal("CStateGame", h.State);
            // Entering a machine must close the machine list panel.
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.RoomFive));
        }
    }

    [Fact]
    public void DealHoldAndDrawLightTheWinInThePayTableAndRaiseTheScore()
    {
        using (Harness h = AtMachine("3"))
        {
            Assert.True(h.Shows("cardTypeOddsS/7/name  text=\"Four of a Kind\""));
            Assert.True(h.Shows("cardTypeOddsS/7/num  text=\"100\""));
            Assert.False(h.Shows("btnGmableS"));
            StandIn.Click("UIGame30Root/dealOrDrwS");
            // The deal sends the bet of 10 inside the escaped privatedata, and the money drops by
            // it at once: 100,000 - 10 = 99,990.
            Assert.NotNull(h.Got("\"subcmd\":1,", "{\\\"iBet\\\":10}"));
            Assert.True(h.RunUntil(() => h.Shows("fiveCardS/0  sprite=bigCard1")));
            Assert.True(h.Shows("fiveCardS/3  sprite=bigCard53"));
            Assert.True(h.Shows("textMoneyS  text=\"99,990\""));
            StandIn.Click("UIGame30Root/fiveHoldS/0");
            StandIn.Click("UIGame30Root/fiveHoldBtnS/3");
            Assert.True(h.Shows("fiveHoldS/0/ImageC"));
            Assert.True(h.Shows("fiveHoldS/3/ImageC"));
            // Tapping a held card again releases it, so only card 0 is in the hold list sent with
            // the draw.
            StandIn.Click("UIGame30Root/fiveHoldS/3");
            Assert.False(h.Shows("fiveHoldS/3/ImageC"));
            StandIn.Click("UIGame30Root/dealOrDrwS");
            Assert.NotNull(h.Got("\"subcmd\":2,", "{\\\"holdCardIndexList\\\":[0]}"));
            // Row 7 of the pay table lights for four of a kind while row 6 stays dark; the payout
            // gives 99,990 + 100 = 100,090.
            Assert.True(h.RunUntil(() => h.Shows("cardTypeOddsS/7/Image")));
            Assert.False(h.Shows("cardTypeOddsS/6/Image"));
            Assert.True(h.Shows("winCardTypeS/WIN  sprite=txtType8"));
            Assert.True(h.Shows("fiveCardS/1  sprite=bigCard14"));
            Assert.True(h.RunUntil(() => h.Shows("textMoneyS  text=\"100,090\"")));
            Assert.True(h.Shows("btnGmableS"));
        }
    }

    [Fact]
    public void JokerpotRefreshCashierAndLeavingBackToTheList()
    {
        using (Harness h = AtMachine("3"))
        {
            // asked every 10 s
            Assert.True(h.RunUntil(() => h.Shows("JokerpotBounS/mOnlineText  text=\"880,000\""), 11f));
            Assert.NotNull(h.Got("\"subcmd\":19,"));
            Assert.True(h.Shows("JokerpotBounS/mLocalText  text=\"12,500\""));
            // Refresh sends subcmd 18 and replaces the balance with the server's 123,456 without
            // leaving the loading panel open.
            StandIn.Click("UIGame30Root/refreshCoinS");
            Assert.NotNull(h.Got("\"subcmd\":18,"));
            Assert.True(h.RunUntil(() => h.Shows("textMoneyS  text=\"123,456\"")));
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Loading));
            StandIn.Click("UIGame30Root/cashierS");
            Assert.True(MLPanelMgr.IsOpen(MLPanelMgr.Bank));
            Assert.NotNull(h.Got("{\"cmd\":98,"));
            // Leaving needs a confirmation; after cmd 32 the client goes home to the machine list,
            // with machine 9 shown and the lobby panel open.
            StandIn.Click("UIGame30Root/lobbyS");
            Assert.True(h.Shows("mContentText  text=\"Are you sure you want to leave?\""));
            StandIn.Click("UIMessageBoxPage/mOkButton");
            Assert.NotNull(h.Got("{\"cmd\":32}"));
            Assert.True(h.RunUntil(() => h.State == "CStateHome" && h.Shows("mContent/9/mNoText")));
            Assert.True(MLPanelMgr.IsOpen(MLPanelMgr.Lobby));
        }
    }

    [Fact]
    public void GambleDoublesOnABigPickAndTakeReturnsToTheMachine()
    {
        using (Harness h = AtMachine("3"))
        {
            WinARound(h);
            StandIn.Click("UIGame30Root/btnGmableS");
            // Gamble stakes the whole 100 just won, sent as iBet, and the panel shows that amount.
            Assert.NotNull(h.Got("\"subcmd\":14,", "{\\\"iBet\\\":100}"));
            Assert.True(h.RunUntil(() => h.Shows("mGamble/txtGambleAmountS  text=\"100\"")));
            Assert.True(h.Shows("mGamble/txtNameS  text=\"alice\""));
            Assert.True(h.Shows("mGamble/imgHisCardS/0  sprite=imgCard52"));
            // Half bet halves the stake to 50 and marks the next pick with gambleBetType 1.
            StandIn.Click("mGamble/btnHalfBetS");
            Assert.True(h.Shows("mGamble/txtGambleAmountS  text=\"50\""));
            StandIn.Click("mGamble/btnBigS");
            Assert.NotNull(h.Got("\"subcmd\":13,", "{\\\"IsBig\\\":true,\\\"gambleBetType\\\":1}"));
            Assert.True(h.RunUntil(() => h.Shows("mGamble/myCardS/0  sprite=bigCard39")));
            // After the Big pick wins, both the cumulative and the stake read 200.
            Assert.True(h.Shows("mGamble/txtCumulativeS  text=\"200\""));
            Assert.True(h.Shows("mGamble/txtGambleAmountS  text=\"200\""));
            // after the win the whole amount is at stake again
            StandIn.Click("mGamble/btnBigS");
            Assert.NotNull(h.Got("\"subcmd\":13,", "{\\\"IsBig\\\":true,\\\"gambleBetType\\\":0}"));
            h.Run(0.5f);
            StandIn.Click("mGamble/btnBackS");
            // Take sends subcmd 15 with the 200, leaving 99,990 + 200 = 100,190 once the panel
            // closes.
            Assert.NotNull(h.Got("\"subcmd\":15,", "{\\\"iBet\\\":200}"));
            Assert.True(h.RunUntil(() => !h.Shows("UIGame30Root/mGamble")));
            Assert.True(h.Shows("textMoneyS  text=\"100,190\""));
        }
    }

    [Fact]
    public void ALostGambleGoesBackToTheMachineByItself()
    {
        using (Harness h = AtMachine("3"))
        {
            WinARound(h);
            StandIn.Click("UIGame30Root/btnGmableS");
            Assert.True(h.RunUntil(() => h.Shows("mGamble/btnSmallS")));
            StandIn.Click("mGamble/btnSmallS");
            // A wrong Small pick is followed by subcmd 15 with iBet 0 and no further click; the
            // panel closes and the money stays at 99,990, the stake lost.
            Assert.NotNull(h.Got("\"subcmd\":13,", "{\\\"IsBig\\\":false,\\\"gambleBetType\\\":0}"));
            Assert.NotNull(h.Got("\"subcmd\":15,", "{\\\"iBet\\\":0}"));
            Assert.True(h.RunUntil(() => !h.Shows("UIGame30Root/mGamble")));
            Assert.True(h.Shows("textMoneyS  text=\"99,990\""));
            // a win that allows only a half bet: the half button lets Big be picked
            h.Run(1f);
            StandIn.Click("UIGame30Root/dealOrDrwS");
            Assert.True(h.RunUntil(() => h.Shows("fiveCardS/1  sprite=bigCard15")));
            // This pushed draw, carrying an empty gambleButton list, stands in place of the
            // script's own result for the round.
            Push(h, 2, "{\"cardList\":[1,17,33,66,13],\"cardType\":8,\"winCoin\":100,\"allJetton\":100090,\"gambleButton\":[]}");
            StandIn.Click("UIGame30Root/btnGmableS");
            Assert.True(h.RunUntil(() => h.Shows("mGamble/txtGambleAmountS  text=\"100\"")));
            StandIn.Click("mGamble/btnHalfBetS");
            StandIn.Click("mGamble/btnBigS");
            Assert.NotNull(h.Got("\"subcmd\":13,", "{\\\"IsBig\\\":true,\\\"gambleBetType\\\":1}"));
        }
    }

    [Fact]
    public void RefusedBetsAndStaleMessagesChangeNothing()
    {
        using (Harness h = AtMachine("9"))
        {
            // 5 on the machine, the bet is 10
            StandIn.Click("UIGame30Root/dealOrDrwS");
            // The balance check runs on the client: the tip shows, no subcmd 1 bet goes out, and
            // the tip panel closes by itself.
            Assert.True(h.Shows("mTipsText  text=\"Your balance is not enough for this bet.\""));
            h.Run(0.5f);
            Assert.Null(h.Server.Received.Find(m => m.Contains("\"subcmd\":1,")));
            Assert.True(h.RunUntil(() => !MLPanelMgr.IsOpen(MLPanelMgr.Tips)));
            // the server refuses a bet
            Push(h, 17, "{}");
            // Subcmd 17 from the server shows the same tip as the local check.
            Assert.True(h.Shows("mTipsText  text=\"Your balance is not enough for this bet.\""));
            // a draw older than the deal is dropped
            Push(h, 1, "{\"logicSeq\":5,\"cardList\":[2,3,4,5,6],\"allJetton\":5}");
            // logicSeq 4 is below the deal's 5, so the draw is dropped: the cards, the unlit pay
            // table and the money of 5 stay as the deal left them.
            Push(h, 2, "{\"logicSeq\":4,\"cardList\":[1,17,33,66,13],\"cardType\":8,\"winCoin\":100,\"allJetton\":105}");
            Assert.True(h.Shows("fiveCardS/0  sprite=bigCard2"));
            Assert.False(h.Shows("cardTypeOddsS/7/Image"));
            Assert.True(h.Shows("textMoneyS  text=\"5\""));
        }
    }
}
