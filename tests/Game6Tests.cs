/*
 * Exercises Seven Poker machines: the machine list with its tabs, sorting and search, entering a
 * machine, coin-in and coin-out between cash and credit, betting and the win flow, folding, the
 * FUL choice, history and leaving. AtList, InMachine and CoinIn build on each other. Each test
 * therefore starts from a logged-in list, a chosen machine, or a machine holding 1,000 credit.
 * Pushes made inside a test use cmd 6 with gameid 6, and they carry the logicSeq read from
 * UIGame6Root at that moment.
 */
using UnityEngine;
using Xunit;

// Seven Poker machine list, play a round, coins and credits, FUL, machine history
public class Game6Tests
{
    // logs in and opens Seven Poker from the lobby; the lobby word of the list comes in a message box
    private static Harness AtList()
    {
        // Unlike the other suites, this one logs in with both an account and a password.
        Harness h = new Harness("seven.json");
        h.LogIn("alice", "pw");
        h.Run(0.2f);
        StandIn.Click("mLoopView/6");
        // Clicking Seven Poker sends cmd 93 and then the list request with roomType -8 for the
        // first tab.
        Assert.NotNull(h.Got("{\"cmd\":93}"));
        Assert.NotNull(h.Got("\"subcmd\":100,", "\"gameid\":\"6\"", "roomType\\\":-8"));
        Assert.True(h.RunUntil(() => h.Shows("mItemCatch/103/mRoomNameText  text=\"Star\"")));
        // The lobby notice is dismissed here, so callers start with only the machine list in
        // front.
        Assert.True(h.Shows("UIMessageBoxPage/mContentText  text=\"Royal Flush on machine 101 yesterday!\""));
        StandIn.Click("UIMessageBoxPage/mOkButton");
        return h;
    }

    private static Harness InMachine(string room)
    {
        Harness h = AtList();
        // Entering sends cmd 10 for the room. The machine title and CASH: 100,000 confirm the
        // starting state before any coin-in.
        StandIn.Click("UIRoomSevenPage/mItemCatch/" + room + "/mEnterButton");
        Assert.NotNull(h.Got("{\"cmd\":10,", "\"gameid\":\"6\",\"roomid\":\"" + room + "\""));
        Assert.True(h.RunUntil(() => h.Shows("UIGame6Root/mRoomIdText  text=\"Machine " + room + "\"")));
        Assert.True(h.Shows("mGameChips/mCashText  text=\"CASH: 100,000\""));
        return h;
    }

    private static void CoinIn(Harness h)
    {
        StandIn.Click("mUserBar/mCoinInButton");
        // callCoinCount 1 moves 1,000 from cash to credit: credit reads 1,000 and cash drops from
        // 100,000 to 99,000.
        Assert.NotNull(h.Got("\"subcmd\":1,", "callCoinCount\\\":1"));
        Assert.True(h.RunUntil(() => h.Shows("mTFCrditText/Value  text=\"1,000\"") && h.Shows("mCashText  text=\"CASH: 99,000\"")));
    }

    [Fact]
    public void MachineListShowsTheReplyAndItsTabsSortAndSearchChangeIt()
    {
        using (Harness h = AtList())
        {
            // Machine 101's row shows its Royal payout and today's history from the first tab's
            // reply.
            Assert.True(h.Shows("mItemCatch/101/mRoyalText  text=\"500,000\""));
            Assert.True(h.Shows("mItemCatch/101/mTodayHistoryText  text=\"ROYAL m4K\""));
            Assert.True(h.Shows("mSortButton/2/child0  text=\"Royal\""));
            // the second tab asks for its machines
            StandIn.Click("mRoomTypeButton/1");
            // The second tab asks with roomType 3 and replaces the rows, so 101 disappears;
            // returning to tab 0 brings it back.
            Assert.NotNull(h.Got("\"subcmd\":100,", "roomType\\\":3"));
            Assert.True(h.RunUntil(() => h.Shows("mItemCatch/201/mRoyalText  text=\"2,500,000\"")));
            Assert.False(h.Shows("mItemCatch/101"));
            StandIn.Click("mRoomTypeButton/0");
            Assert.True(h.RunUntil(() => h.Shows("mItemCatch/101")));
            // Royal, highest first
            StandIn.Click("mSortButton/2");
            h.Run(0.1f);
            // Rows are read from the screen dump in the order shown. Each machine id is the three
            // characters after mItemCatch/, which is 11 characters long. Sorting by 800,000,
            // 500,000 and 300,000 therefore yields 102, 101, 103.
            string[] rows = StandIn.Screen().FindAll(l => l.EndsWith("/mRoyalText  text=\"800,000\"") || l.EndsWith("/mRoyalText  text=\"500,000\"") || l.EndsWith("/mRoyalText  text=\"300,000\"")).ConvertAll(l => l.Substring(l.IndexOf("mItemCatch/") + 11, 3)).ToArray();
            Assert.Equal(new[] { "102", "101", "103" }, rows);
            // Typing 3 into the search keeps 103 and hides 101.
            StandIn.Type("UIRoomSevenPage/mSearchInput", "3");
            h.Run(0.1f);
            Assert.True(h.Shows("mItemCatch/103"));
            Assert.False(h.Shows("mItemCatch/101"));
        }
    }

    [Fact]
    public void MachineListCashierOpensTheBankAndHomeReturnsToTheLobby()
    {
        using (Harness h = AtList())
        {
            // Cashier sends cmd 98 and opens the bank. After it is closed, home closes the machine
            // list and shows the lobby's Seven Poker item.
            StandIn.Click("UIRoomSevenPage/mCashierButton");
            Assert.NotNull(h.Got("{\"cmd\":98,"));
            Assert.True(MLPanelMgr.IsOpen(MLPanelMgr.Bank));
            MLPanelMgr.Close(MLPanelMgr.Bank);
            StandIn.Click("UIRoomSevenPage/mHomeButton");
            h.Run(0.1f);
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.RoomSeven));
            Assert.True(h.Shows("mLoopView/6/mNameText  text=\"Seven Poker\""));
        }
    }

    // bet, cards, the winning cards lit, the Full House win, save, the credit, stop-win; a bet without credit is refused
    [Fact]
    public void BetShowsTheCardsAndTheWinThenSaveAndStopWinSendTheirs()
    {
        using (Harness h = InMachine("101"))
        {
            // Without credit the bet is stopped on the client: a tip shows and no sub 4 goes out.
            StandIn.Click("mUserBar/mBetButton");
            Assert.True(h.Shows("mTipsText  text=\"Not enough credit, please coin in.\""));
            Assert.Null(h.Server.Received.Find(m => m.Contains("\"subcmd\":4,")));
            CoinIn(h);
            StandIn.Click("mUserBar/mBetButton");
            // betType 5 starts a hand. Credit going from 1,000 to 990 once the cards show means 10
            // was staked.
            Assert.NotNull(h.Got("\"subcmd\":4,", "betType\\\":5"));
            Assert.True(h.RunUntil(() => h.Shows("mCardPoker/mCardImages/6  sprite=13C") && h.Shows("mTFCrditText/Value  text=\"990\"")));
            // mSelectObjs 5 lit and 3 unlit marks which cards form the winning hand.
            Assert.True(h.RunUntil(() => h.Shows("mCardPoker/mSelectObjs/5")));
            Assert.False(h.Shows("mCardPoker/mSelectObjs/3"));
            // Full House pays 300, then the bet button saves
            Assert.True(h.RunUntil(() => h.Shows("mJackPotRoot/4/Value  text=\"300\"") && h.Shows("mBetButton/Text  text=\"SAVE\"")));
            // Saving sends sub 8 and adds the 300 Full House win: 990 + 300 = 1,290, after which
            // stop-win appears.
            StandIn.Click("mUserBar/mBetButton");
            Assert.NotNull(h.Got("\"subcmd\":8,"));
            Assert.True(h.RunUntil(() => h.Shows("mTFCrditText/Value  text=\"1,290\"") && h.Shows("UIGame6Root/mStopWinButoon")));
            // Stop-win sends sub 14; the button goes back to BET and stop-win hides.
            StandIn.Click("UIGame6Root/mStopWinButoon");
            Assert.NotNull(h.Got("\"subcmd\":14,"));
            Assert.True(h.RunUntil(() => h.Shows("mBetButton/Text  text=\"BET\"") && !h.Shows("UIGame6Root/mStopWinButoon")));
        }
    }

    // a result with Jappy, Full and Murni wins: the win images light, the Full bonus shows, the Jappy ends on its column, the bet button saves
    [Fact]
    public void JappyFullAndMurniWinsShowAsTheResultSays()
    {
        using (Harness h = InMachine("101"))
        {
            CoinIn(h);
            // The current logicSeq is copied into both pushes so they match the machine's round.
            string seq = UIGame6Root.GetInstance().LogicSeq.ToString();
            // Sub 6 deals the cards, and 1.5 s passes before sub 7 brings the result.
            h.Server.SendToAll("{\"cmd\":6,\"subcmd\":6,\"body\":{\"gameid\":\"6\",\"privatedata\":\"{\\\"logicSeq\\\":" + seq + ",\\\"cardList\\\":[1,2,3,4,5,33,49]}\"}}");
            h.Run(1.5f);
            // jpWin 5000 plus winJetton 50 is what jackpot column 2 ends on, 5,050. fullWin 200
            // becomes the bonus count.
            h.Server.SendToAll("{\"cmd\":6,\"subcmd\":7,\"body\":{\"gameid\":\"6\",\"privatedata\":\"{\\\"logicSeq\\\":" + seq + ",\\\"cardList\\\":[1,2,3,4,5,33,49],\\\"ShowKeyCard\\\":[1,2,3,4,5],\\\"cardType\\\":8,\\\"jPCardType\\\":9,"
                + "\\\"nowPlayer\\\":{\\\"playerid\\\":\\\"10001\\\",\\\"totalJetton\\\":1000,\\\"jpWin\\\":5000,\\\"fullWin\\\":200,\\\"murniWin\\\":100,\\\"winJetton\\\":50}}\"}}");
            // Generous timeouts, 5 s and then 15 s, leave room for the win animations before the
            // values settle.
            Assert.True(h.RunUntil(() => h.Shows("mCardPoker/mWinImgObj") && h.Shows("mCardPoker/mFulWinObj") && h.Shows("mGameChips/mBonusCountText  text=\"200\""), 5f));
            Assert.True(h.RunUntil(() => h.Shows("mJackPotRoot/2/Value  text=\"5,050\"") && h.Shows("mBetButton/Text  text=\"SAVE\""), 15f));
        }
    }

    [Fact]
    public void FoldAfterTheFirstCardsSendsItsBetType()
    {
        using (Harness h = InMachine("103"))
        {
            CoinIn(h);
            // The seq is read after coin-in, so the four-card deal is tied to the present round.
            int seq = UIGame6Root.GetInstance().LogicSeq;
            h.Server.SendToAll("{\"cmd\":6,\"subcmd\":6,\"body\":{\"gameid\":\"6\",\"privatedata\":\"{\\\"logicSeq\\\":" + seq + ",\\\"cardList\\\":[5,22,40,61]}\"}}");
            Assert.True(h.RunUntil(() => h.Shows("mCardPoker/mCardImages/3  sprite=13S")));
            // fold comes back a second after the cards
            h.Run(1.2f);
            // Fold sends sub 4 with betType 1, and the dealt cards are cleared.
            StandIn.Click("mUserBar/mFoldButton");
            Assert.NotNull(h.Got("\"subcmd\":4,", "betType\\\":1"));
            Assert.True(h.RunUntil(() => !h.Shows("mCardPoker/mCardImages/0")));
            // a new round with no player on the machine shows the no-player note
            h.Run(0.5f);
            // The seq is read again after the fold so the next push uses the current value.
            seq = UIGame6Root.GetInstance().LogicSeq;
            // Sub 9 with an empty nowPlayer and no murni wins brings up mTishiText.
            h.Server.SendToAll("{\"cmd\":6,\"subcmd\":9,\"body\":{\"gameid\":\"6\",\"privatedata\":\"{\\\"logicSeq\\\":" + seq + ",\\\"gameStatus\\\":0,\\\"nowPlayer\\\":{},\\\"murniWinGet\\\":[]}\"}}");
            Assert.True(h.RunUntil(() => h.Shows("UIGame6Root/mTishiText")));
        }
    }

    [Fact]
    public void ExitAsksThenLeavesToTheMachineList()
    {
        using (Harness h = InMachine("102"))
        {
            // Exit asks first. OK sends cmd 32 and returns to CStateHome with machine 102 listed
            // and the game root closed.
            StandIn.Click("UIGame6Root/mExitButton");
            Assert.True(h.Shows("UIMessageBoxPage/mContentText  text=\"Do you want to leave this table?\""));
            StandIn.Click("UIMessageBoxPage/mOkButton");
            Assert.NotNull(h.Got("{\"cmd\":32}"));
            Assert.True(h.RunUntil(() => h.State == "CStateHome" && h.Shows("mItemCatch/102/mEnterButton")));
            Assert.True(h.Shows("mPlayerInfo/mChipsText  text=\"100,990\""));
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Game6Root));
        }
    }

    // coin-in and coin-out convert, refresh asks for the balance
    [Fact]
    public void CoinInAndOutConvertAndRefreshAsksForTheBalance()
    {
        using (Harness h = InMachine("101"))
        {
            CoinIn(h);
            StandIn.Click("mUserBar/mCoinOutButton");
            // Coin-out sends the whole credit as nowCoin 1000, giving credit 0 and cash 100,000
            // again.
            Assert.NotNull(h.Got("\"subcmd\":2,", "nowCoin\\\":1000"));
            Assert.True(h.RunUntil(() => h.Shows("mTFCrditText/Value  text=\"0\"") && h.Shows("mCashText  text=\"CASH: 100,000\"")));
            StandIn.Click("mUserBar/mCashRefreshButton");
            // Refresh sends sub 15; the 120,000 that follows is the balance in the reply, not a
            // sum of earlier steps.
            Assert.NotNull(h.Got("\"subcmd\":15,"));
            Assert.True(h.RunUntil(() => h.Shows("mCashText  text=\"CASH: 120,000\"")));
        }
    }

    // the full-house button opens the FUL page with the card marked; confirming sends the choice and the reply shows it
    [Fact]
    public void FulPageSendsTheChosenCardAndTheReplyUpdatesThePayTable()
    {
        using (Harness h = InMachine("101"))
        {
            // FUL A is the starting choice and is marked on button 1. Choosing button 12 sends
            // card 12, the reply reads FUL Q, and reopening the page marks 12.
            Assert.True(h.Shows("mGameChips/mTFFULText  text=\"FUL A\""));
            StandIn.Click("mUserBar/mFullHouseBtn");
            Assert.True(MLPanelMgr.IsOpen(MLPanelMgr.Game6EditFul));
            h.Run(0.1f);
            Assert.True(h.Shows("UIGame6EditFULPage/mSelectButton/1  sprite=mSelectSp"));
            StandIn.Click("UIGame6EditFULPage/mSelectButton/12");
            StandIn.Click("UIGame6EditFULPage/mConfirmButton");
            Assert.NotNull(h.Got("\"subcmd\":3,", "card\\\":12"));
            Assert.True(h.RunUntil(() => h.Shows("mGameChips/mTFFULText  text=\"FUL Q\"")));
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Game6EditFul));
            StandIn.Click("mUserBar/mFullHouseBtn");
            h.Run(0.1f);
            Assert.True(h.Shows("UIGame6EditFULPage/mSelectButton/12  sprite=mSelectSp"));
        }
    }

    // the machine's history with the hands of the reply; closing returns to the machine
    [Fact]
    public void HistoryShowsTheHandsOfTheReplyAndClosesBackToTheMachine()
    {
        using (Harness h = InMachine("103"))
        {
            // History asks cmd 94 with roomid 103 as a number rather than a string; the reply
            // fills player, id and score.
            StandIn.Click("UIGame6Root/mHistoryButton");
            Assert.NotNull(h.Got("{\"cmd\":94,\"gameid\":\"6\",\"roomid\":103}"));
            Assert.True(h.RunUntil(() => h.Shows("UIGame6HistoryPage/mPlayerText  text=\"bob\"")));
            Assert.True(h.Shows("mLeftButtonArray/1/Text  text=\"FUL\""));
            Assert.True(h.Shows("UIGame6HistoryPage/mHistoryIdText  text=\"103\""));
            Assert.True(h.Shows("UIGame6HistoryPage/mScoreText  text=\"Score: 250,000\""));
            // Left button 1 is the FUL entry, and choosing it shows its type and its seven cards.
            StandIn.Click("mLeftButtonArray/1");
            Assert.True(h.Shows("UIGame6HistoryPage/mTypeText  text=\"Type: FUL\""));
            Assert.True(h.Shows("UIGame6HistoryPage/mCardImage/6  sprite=13C"));
            // Closing the history leaves the machine panel showing as before.
            StandIn.Click("UIGame6HistoryPage/mCloseButton");
            h.Run(0.1f);
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Game6History));
            Assert.True(h.Shows("UIGame6Root/mRoomIdText  text=\"Machine 103\""));
        }
    }
}
