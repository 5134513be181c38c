/*
 * Checks the roulette flow: the table cards in the lobby, records and bank, entering a table,
 * placing, doubling, confirming, repeating and undoing bets, the round's states and result, and
 * the bet history. Tables and Table give each test either the lobby with the table cards or a
 * table already entered. Push wraps a single-quoted body as a cmd 6, gameid 7 message. Bets are
 * checked as sub 1 requests whose betType, betStart and betCount follow from the button tapped and
 * the chip chosen.
 */
using UnityEngine;
using Xunit;

// roulette tables, bets and result, bet history
public class Game7Tests
{
    // logs in and opens the roulette tables from the lobby (the game in the centre opens on one click)
    private static Harness Tables()
    {
        Harness h = new Harness("roulette.json");
        h.LogIn();
        h.Run(0.5f);
        StandIn.Click("mLoopView/7");
        // One click opens roulette and sends the list request; the 24-ball card's 1K-500K range
        // shows the reply has been drawn.
        Assert.NotNull(h.Got("\"cmd\":6,\"subcmd\":100,", "\"gameid\":\"7\""));
        Assert.True(h.RunUntil(() => h.Shows("mTable24Item/mPriceRangeText  text=\"1K-500K\"")));
        return h;
    }

    // opens a table card's list and takes the first table
    private static Harness Table()
    {
        Harness h = Tables();
        // The 24-ball card opens its table list, and mTable1Btn enters the first table.
        StandIn.Click("mTable24Item/mButton");
        StandIn.Click("mTable1Btn");
        Assert.True(h.RunUntil(() => h.Shows("mTextInfoScp/mTitleText  text=\"24-Ball Roulette\"")));
        return h;
    }

    // a game message the server pushes to the table
    private static void Push(Harness h, int subcmd, string privatedata)
    {
        // Wrapped as in Game5Message: quotes swapped, then serialized into an escaped string.
        string data = System.Text.Json.JsonSerializer.Serialize(privatedata.Replace('\'', '"'));
        h.Server.SendToAll("{\"cmd\":6,\"subcmd\":" + subcmd + ",\"body\":{\"gameid\":\"7\",\"privatedata\":" + data + "}}");
    }

    [Fact]
    public void TablesListTheirKindsAndOneIsEntered()
    {
        using (Harness h = Tables())
        {
            Assert.True(h.Shows("mTable24Item/mPlayerCountText  text=\"15\""));
            Assert.True(h.Shows("mTable24Item/mBallRecordText  text=\"7 12 3 18 21\""));
            Assert.True(h.Shows("mTable36Item/mPriceRangeText  text=\"1K-100K\""));
            Assert.True(h.Shows("mTable50Item/mBallRecordText  text=\"50 33 41 8 17\""));
            StandIn.Click("mTable24Item/mButton");
            Assert.True(h.Shows("mTitleText  text=\"24-Ball Roulette\""));
            // Table 2 of the 24-ball card is room 202, and its 1K-100K limit shows only once the
            // state is CStateGame.
            Assert.True(h.Shows("mTableIDRText/1  text=\"5K-500K\""));
            StandIn.Click("mTable2Btn");
            Assert.NotNull(h.Got("{\"cmd\":10,", "\"gameid\":\"7\",\"roomid\":\"202\""));
            Assert.True(h.RunUntil(() => h.State == "CStateGame" && h.Shows("mTextInfoScp/mLimitInfoTextH  text=\"1K-100K\"")));
        }
    }

    [Fact]
    public void TablesOpenTheRecordsAndTheBankAndGoHome()
    {
        using (Harness h = Tables())
        {
            // Records go out as cmd 60 page 3 with isLobby false. A row's detail asks cmd 88 for
            // that row's day.
            StandIn.Click("mTransformBtn");
            Assert.NotNull(h.Got("{\"cmd\":60,", "\"page\":3,", "\"isLobby\":false"));
            Assert.True(h.RunUntil(() => h.Shows("mRecordItemContent/0/depositWithdraw  text=\"Roulette\"")));
            StandIn.Click("mRecordItemContent/0/detail");
            Assert.NotNull(h.Got("{\"cmd\":88,", "\"date\":\"2026-01-14\""));
            Assert.True(h.RunUntil(() => h.Shows("mDetailItemContent/1/depositWithdraw  text=\"Win 24-Ball\"")));
            StandIn.Click("UIBankRecordPage/mCloseButton");
            StandIn.Click("mCashierBtn");
            Assert.NotNull(h.Got("{\"cmd\":98,"));
            Assert.True(MLPanelMgr.IsOpen(MLPanelMgr.Bank));
            // still at a table: the server keeps the player in the tables
            h.Server.SendToAll("{\"cmd\":91,\"isOk\":false,\"inGameId\":\"7\",\"inRoomId\":201,\"roomType\":2,\"blindMin\":1000,\"blindMax\":100000}");
            Assert.True(h.RunUntil(() => h.Shows("Roulette : you are still at table 201 (24-Ball Roulette, 1K-100K).")));
            // Home sends cmd 91, closes the roulette page and returns to the lobby panel.
            StandIn.Click("mHomeBtn");
            Assert.NotNull(h.Got("{\"cmd\":91}"));
            Assert.True(h.RunUntil(() => !MLPanelMgr.IsOpen(MLPanelMgr.RoulettePage) && MLPanelMgr.IsOpen(MLPanelMgr.Lobby)));
        }
    }

    [Fact]
    public void BetsAreConfirmedTheBallWinsAndTheTableIsLeft()
    {
        using (Harness h = Table())
        {
            Assert.True(h.Shows("mDaojishiInfoTextH  text=\"Place your bets\""));
            // The video texture is the table's stream address, and the harness log records the GET
            // for /table/24.
            Assert.True(h.RunUntil(() => h.Shows("m_LiveStream/mVideoImage  texture=rtmp://live.roulette/table/24")));
            Assert.Contains(h.Server.Log, l => l.StartsWith("stream GET /table/24 "));
            // Number button 16 is ball 17, because betStart is the index plus one; the default
            // 1,000 chip and betType 0 go with it.
            StandIn.Click("mTableChipsItem24/mNumberButtons/16");
            Assert.NotNull(h.Got("\"subcmd\":1,", "\\\"betType\\\":0,\\\"betStart\\\":17,\\\"betCount\\\":1000"));
            // Chip 1 is 5,000 and extern 0 is betType 1, start 1. The total 6,000 is 1,000 +
            // 5,000.
            StandIn.Click("mChipsButtons/1");
            StandIn.Click("mTableChipsItem24/mExternButtons/0");
            Assert.NotNull(h.Got("\"subcmd\":1,", "\\\"betType\\\":1,\\\"betStart\\\":1,\\\"betCount\\\":5000"));
            Assert.True(h.RunUntil(() => h.Shows("mExternButtons/0/chips/num  text=\"5K\"") && h.Shows("mTotalChipsTextH  text=\"6,000\"")));
            // 2X sends sub 6 and doubles ball 17's chips to 2K.
            StandIn.Click("m2XButton");
            Assert.NotNull(h.Got("\"subcmd\":6,"));
            Assert.True(h.RunUntil(() => h.Shows("mNumberButtons/16/chips/num  text=\"2K\"")));
            // Confirm sends sub 2. The confirmed amount and the button's total that follow come
            // from the reply.
            StandIn.Click("mConfirmButton");
            Assert.NotNull(h.Got("\"subcmd\":2,"));
            Assert.True(h.RunUntil(() => h.Shows("mConfirmBetTextH  text=\"1,000\"") && h.Shows("mNumberButtons/16/total  text=\"1K\"")));

            // Status 2 and status 3 pushes drive the stop text, first No more bets and then
            // Dealing.
            Push(h, 9, "{'logicSeq':1,'gameStatus':2,'gameUniqueId':'240106'}");
            Assert.True(h.RunUntil(() => h.Shows("mDaojishiStopTextH  text=\"No more bets\"")));
            Push(h, 10, "{'logicSeq':1,'gameStatus':3,'gameUniqueId':'240106'}");
            Assert.True(h.RunUntil(() => h.Shows("mDaojishiStopTextH  text=\"Dealing\"")));
            // Ball 17 wins: 499,000 plus the 23,000 win gives 522,000, and winLose 22,000 is that
            // win less the 1,000 stake. Button 16 and extern 10 light up.
            Push(h, 7, "{'logicSeq':1,'ball':17,'nowPlayer':{'playerid':'10001','nickName':'alice','bet':1000,'confirmBet':1000,'totalJetton':499000,'winLose':22000},"
                + "'winBet':[{'betType':0,'winJetton':23000}],'bigBallList':{'balls':[17,7],'evenLists':[1,1],'bigLists':[1,1]}}");
            Assert.True(h.RunUntil(() => h.Shows("mResultScp/mResultText  text=\"You win\"") && h.Shows("mResultScp/mWinLoseText  text=\"+22,000\"")
                && h.Shows("mNumberButtons/16/mHighLightGo(Clone)") && h.Shows("mExternButtons/10/mHighLightGo(Clone)")
                && h.Shows("mPlayerNumbTextH  text=\"522,000\"")));
            // The next round clears the result and highlights, shows the new period id, and counts
            // down from waitTime 30000 until 28 is read.
            Push(h, 8, "{'logicSeq':1,'gameUniqueId':'240107','waitTime':30000,'vedioAddress':'rtmp://live.roulette/table/24'}");
            Assert.True(h.RunUntil(() => h.Shows("mPeriodeTextH  text=\"240107\"") && !h.Shows("mResultScp") && !h.Shows("mHighLightGo(Clone)")));
            Assert.True(h.Shows("mDaojishiInfoTextH  text=\"Place your bets\"") && h.RunUntil(() => h.Shows("mDaojishiNumTextH  text=\"28\"")));

            // Leave asks in mBoxInfoScp; OK sends cmd 32 and home shows the 522,000 balance.
            StandIn.Click("mLeaveButton");
            StandIn.Click("mBoxInfoScp/mOkButton");
            Assert.NotNull(h.Got("{\"cmd\":32}"));
            Assert.True(h.RunUntil(() => h.State == "CStateHome" && h.Shows("mPlayerInfo/mChipsText  text=\"522,000\"")));
        }
    }

    [Fact]
    public void SameUndoClearAndTheChecksOfABet()
    {
        using (Harness h = Table())
        {
            // Same sends sub 5 and repeats the previous bets: 1K on 16 and 5K on extern 0.
            StandIn.Click("mSameButton");
            Assert.NotNull(h.Got("\"subcmd\":5,"));
            Assert.True(h.RunUntil(() => h.Shows("mNumberButtons/16/chips/num  text=\"1K\"") && h.Shows("mExternButtons/0/chips/num  text=\"5K\"")));
            // Undo sub 3 removes every chips marker. A single 1K then placed on button 5 is
            // cleared by sub 4.
            StandIn.Click("mUndoButton");
            Assert.NotNull(h.Got("\"subcmd\":3,"));
            Assert.True(h.RunUntil(() => !h.Shows("/chips")));
            StandIn.Click("mTableChipsItem24/mNumberButtons/5");
            Assert.True(h.RunUntil(() => h.Shows("mNumberButtons/5/chips/num  text=\"1K\"")));
            StandIn.Click("mClearButton");
            Assert.NotNull(h.Got("\"subcmd\":4,"));
            Assert.True(h.RunUntil(() => !h.Shows("/chips")));

            // the server refuses a bet; the table's limit and an empty keypad are checked before sending
            StandIn.Click("mChipsButtons/3");
            // Chip 3 on extern 4 is sent, and the server's refusal shows as the round-limit tip.
            StandIn.Click("mTableChipsItem24/mExternButtons/4");
            Assert.True(h.RunUntil(() => h.Shows("mTableTipsScp/mText  text=\"The table limit for this round has been reached.\"")));
            // Chip 4 on a number breaks the 1K-50K rule and is stopped before sending, so no
            // betCount 100000 ever reaches the server.
            StandIn.Click("mChipsButtons/4");
            StandIn.Click("mTableChipsItem24/mNumberButtons/3");
            Assert.True(h.Shows("mTableTipsScp/mText  text=\"Each bet here must be between 1K and 50K.\""));
            // OK on an empty keypad is refused. Keys 2, 5, 0, 0 then make 2500, placed on button 3
            // as betStart 4.
            StandIn.Click("mInputChipsButton");
            StandIn.Click("mInputChips/mOkBtn");
            Assert.True(h.Shows("mTableTipsScp/mText  text=\"Please enter an amount.\""));
            StandIn.Click("mInputChips/mNumberButton/2");
            StandIn.Click("mInputChips/mNumberButton/5");
            StandIn.Click("mInputChips/mNumberButton/0");
            StandIn.Click("mInputChips/mNumberButton/0");
            StandIn.Click("mInputChips/mOkBtn");
            StandIn.Click("mTableChipsItem24/mNumberButtons/3");
            Assert.NotNull(h.Got("\"subcmd\":1,", "\\\"betStart\\\":4,\\\"betCount\\\":2500"));
            Assert.Null(h.Server.Received.Find(m => m.Contains("\\\"betCount\\\":100000")));

            // a game message out of step with the table asks the server to send the table again
            Push(h, 9, "{'logicSeq':9,'gameStatus':2,'gameUniqueId':'240106'}");
            Assert.NotNull(h.Got("{\"cmd\":8}"));
        }
    }

    [Fact]
    public void HistoryListsTheBetsAndARowShowsItsDetail()
    {
        using (Harness h = Table())
        {
            // History sub 14 lists rows keyed by historyUniqueId. Tapping 9002 asks sub 15 for it
            // and shows its bets, period and ball.
            StandIn.Click("mHistoryButton");
            Assert.NotNull(h.Got("\"subcmd\":14,"));
            Assert.True(h.RunUntil(() => h.Shows("mContentV/9002/text_game  text=\"50-Ball Roulette\"")));
            Assert.True(h.Shows("mContentV/9001/text_balance  text=\"522,000\""));
            StandIn.Click("mContentV/9002");
            Assert.NotNull(h.Got("\"subcmd\":15,", "\\\"historyUniqueId\\\":9002"));
            Assert.True(h.RunUntil(() => h.Shows("mHistoryDetail/mItemContent/0  text=\"Head 30: 5,000\"")));
            Assert.True(h.Shows("mHistoryDetail/mPeriodeText  text=\"500104\""));
            Assert.True(h.Shows("mHistoryDetail/mBallText  text=\"Ball: 33\""));
        }
    }
}
