/*
 * Runs Texas Hold'em tables through the texas.json script. AtTable logs in and uses the lobby's
 * quick seat to reach table t1, SitDown buys in at chair 0 so the script deals a hand, and Push
 * injects game messages from the server side. The tests follow a hand through call, check, raise
 * and fold, the turn countdown, leaving and a re-entry at login. They also cover the chat and the
 * move history, checking both the messages the client sends and what the seats show.
 */
using UnityEngine;
using Xunit;

// Texas Hold'em: sit down, play a hand, leave; chat and move history (script texas.json)
public class Game4Tests
{
    /// <summary>
    /// This is chair 0's in-game view; seats not in the hand show a separate watch view, as for
    /// bob.
    /// </summary>
    private const string Seat0 = "UIGame4Root/mGame4PlayerArray/0/mUIGame4PlayerPokerGame/";
    private const string TurnBar = "UIGame4Root/mTurnBar/";

    // logs in and finds a table through the lobby's quick seat; bob sits at chair 1, cid at chair 3
    private static Harness AtTable(string account = "alice")
    {
        Harness h = new Harness("texas.json");
        // The account picks the script's answers; poor is the one used for a player below the room
        // minimum.
        h.LogIn(account, "pw");
        StandIn.Click("mTexasQuickSeatButton");
        Assert.True(h.RunUntil(() => h.Shows("UIQuickSeatPage/mSearchBtn")));
        StandIn.Click("UIQuickSeatPage/mSearchBtn");
        // Bob's name at chair 1 marks the table as loaded.
        Assert.True(h.RunUntil(() => h.Shows("mGame4PlayerArray/1/mUIGame4PlayerPokerWatch/mNickName  text=\"bob\"")));
        return h;
    }

    // buys in at chair 0 (the seat in front): the script deals a hand and it is my turn to call 100
    private static void SitDown(Harness h)
    {
        StandIn.Click("UIGame4Root/mGame4PlayerArray/0/mSitdownButton");
        // The buy-in page shows the room's range of 2K to 50K, and the buy sends the maximum
        // 50,000 for chair 0 of room t1.
        Assert.True(h.RunUntil(() => h.Shows("UIGame42TakeCoinPage/mMinMaxText  text=\"Min/Max: 2K/50K\"")));
        h.Run(0.1f);
        StandIn.Click("UIGame42TakeCoinPage/mBuyBtn");
        Assert.NotNull(h.Got("{\"cmd\":72,", "\"chair\":0,", "\"roomid\":\"t1\"", "\"takeInJetton\":50000"));
        // Both the call amount of 100 and the second hole card must show before the caller acts.
        Assert.True(h.RunUntil(() => h.Shows(TurnBar + "mCallText  text=\"100\"") && h.Shows(Seat0 + "mUnOpenPokerArray/1  sprite=card_17")));
    }

    private static void Push(Harness h, int subcmd, string privatedata)
    {
        // Unlike the sender in the machine tests, this does not run the harness after sending, so
        // callers run or wait themselves.
        h.Server.SendToAll("{\"cmd\":6,\"subcmd\":" + subcmd + ",\"body\":{\"gameid\":\"4\",\"privatedata\":\"" + privatedata.Replace("\"", "\\\"") + "\"}}");
    }

    [Fact]
    public void TheTableShowsTheRoomAndBuyingInAtAnEmptySeatSitsDownAndDeals()
    {
        using (Harness h = AtTable())
        {
            Assert.True(h.Shows("UIGame4Root/mTypeText  text=\"Smallest\""));
            Assert.True(h.Shows("UIGame4Root/mChipsText  text=\"100/200\""));
            Assert.True(h.Shows("UIGame4Root/mBgImage  sprite=m_HuanpiBgTexas"));
            Assert.True(h.Shows("mGame4PlayerArray/4/mUIGame4PlayerPokerWatch/mChipsText  text=\"12,000\""));
            Assert.True(h.Shows("UIGame4Root/mGame4PlayerArray/0/mSitdownRootObj"));
            SitDown(h);
            // A cmd 87 message naming sitNum 0 must go out. Chair 0 then shows 50,000 less its
            // blind of 100, that is 49,900, and chair 1 shows the blind of 200.
            Assert.NotNull(h.Got("{\"cmd\":87,", "\"gameid\":\"4\"", "\"sitNum\":0"));
            Assert.True(h.Shows(Seat0 + "mNickName  text=\"alice\""));
            Assert.True(h.Shows(Seat0 + "mUnOpenPokerArray/0  sprite=card_1"));
            Assert.True(h.Shows(Seat0 + "mChipsText  text=\"49,900\""));
            Assert.True(h.Shows(Seat0 + "mPlayerChip/mValueText  text=\"100\""));
            Assert.True(h.Shows("mGame4PlayerArray/1/mUIGame4PlayerPokerGame/mPlayerChip/mValueText  text=\"200\""));
            Assert.True(h.Shows("mGame4PlayerArray/4/mUIGame4PlayerPokerGame/mZhangJiaImage"));
        }
    }

    [Fact]
    public void MyBetsGoToTheServerAndTheHandEndsWithTheWinnerCardTypeAndChipsWon()
    {
        using (Harness h = AtTable())
        {
            SitDown(h);
            StandIn.Click(TurnBar + "mCallButton");
            // Call goes out as subcmd 3 with betType 4 and the 100 owed, inside the escaped
            // privatedata.
            Assert.NotNull(h.Got("{\"cmd\":6,\"subcmd\":3,", "betType\\\":4,\\\"betJetton\\\":100"));
            Assert.True(h.RunUntil(() => h.Shows("UIGame4Root/mGame4ChipsText  text=\"600\"")));
            Assert.True(h.RunUntil(() => h.Shows("UIGame4Root/mTablePokerArray/2  sprite=card_5")));
            Assert.True(h.RunUntil(() => h.Shows(Seat0 + "mCardTypeAndFee  text=\"Three of a Kind\"")));
            // a game message already handled (its logicSeq) changes nothing
            Push(h, 12, "{\"logicSeq\":9,\"potList\":[999]}");
            h.Run(0.3f);
            // logicSeq 9 is stale, so the pot stays at 600 and never shows 999.
            Assert.True(h.Shows("UIGame4Root/mGame4ChipsText  text=\"600\""));
            StandIn.Click(TurnBar + "mCheckButton");
            // Check is betType 2; the scripted hand then ends with alice winning on a full house
            // and chair 4's cards shown.
            Assert.NotNull(h.Got("{\"cmd\":6,\"subcmd\":3,", "betType\\\":2,"));
            Assert.True(h.RunUntil(() => h.Shows(Seat0 + "mPlayerResult/mWinText  text=\"Win\"")));
            Assert.True(h.Shows(Seat0 + "mCardTypeAndFee  text=\"Full House\""));
            Assert.True(h.Shows("mGame4PlayerArray/4/mUIGame4PlayerPokerGame/mUnOpenPokerArray/0  sprite=card_12"));
            // The final stack of 50,370 arrives after the result shows, so the test waits for it.
            Assert.True(h.RunUntil(() => h.Shows(Seat0 + "mChipsText  text=\"50,370\"")));
        }
    }

    [Fact]
    public void ARaiseBeyondMyChipsIsRefusedAndFoldingLetsTheOthersWin()
    {
        using (Harness h = AtTable())
        {
            SitDown(h);
            StandIn.Type(TurnBar + "mRaiseInput", "60000");
            StandIn.Click(TurnBar + "mRaiseButton");
            // 60,000 is more than the 49,900 on the table, so the client refuses it with a tip,
            // sends no bet and keeps the raise button.
            Assert.True(h.RunUntil(() => h.Shows("You cannot bet more than the chips you have on the table.")));
            Assert.Null(h.Server.Received.Find(m => m.StartsWith("{\"cmd\":6,\"subcmd\":3,")));
            Assert.True(h.Shows(TurnBar + "mRaiseButton"));
            StandIn.Click(TurnBar + "mFoldButton");
            // Fold is betType 1; bob at chair 1 then wins and the turn bar goes away.
            Assert.NotNull(h.Got("{\"cmd\":6,\"subcmd\":3,", "betType\\\":1,"));
            Assert.True(h.RunUntil(() => h.Shows("mGame4PlayerArray/1/mUIGame4PlayerPokerGame/mPlayerResult/mWinText  text=\"Win\"")));
            Assert.False(h.Shows(TurnBar));
        }
    }

    [Fact]
    public void TheSeatWhoseTurnItIsCountsDownUntilItBets()
    {
        using (Harness h = AtTable())
        {
            const string Cid = "mGame4PlayerArray/4/mUIGame4PlayerPokerWatch/";
            // A turn for chair 3 with 20 s left starts cid's countdown, which must tick to 19
            // within 2 s; cid's check through subcmd 3 then hides it.
            Push(h, 4, "{\"logicSeq\":1,\"chair\":3,\"bShowCheck\":true,\"leftTime\":20,\"totalTime\":20}");
            Assert.True(h.RunUntil(() => h.Shows(Cid + "mTimeCutdown/mTimeText  text=\"20\"")));
            Assert.True(h.RunUntil(() => h.Shows(Cid + "mTimeCutdown/mTimeText  text=\"19\""), 2f));
            Push(h, 3, "{\"logicSeq\":2,\"chair\":3,\"nickName\":\"cid\",\"betType\":2,\"leftJetton\":12000}");
            Assert.True(h.RunUntil(() => !h.Shows(Cid + "mTimeCutdown")));
        }
    }

    [Fact]
    public void EscapeAsksAndLeavingReturnsToTheLobby()
    {
        using (Harness h = AtTable())
        {
            // Escape asks first. Cancel keeps the table, and only OK sends cmd 32 and returns
            // home, closing the table panel.
            StandIn.Key(KeyCode.Escape);
            Assert.True(h.RunUntil(() => h.Shows("UIMessageBoxPage/mContentText  text=\"Do you want to leave this table?\"")));
            StandIn.Click("UIMessageBoxPage/mCancelButton");
            h.Run(0.2f);
            Assert.Equal("CStateGame", h.State);
            StandIn.Key(KeyCode.Escape);
            Assert.True(h.RunUntil(() => h.Shows("UIMessageBoxPage/mOkButton")));
            StandIn.Click("UIMessageBoxPage/mOkButton");
            Assert.NotNull(h.Got("{\"cmd\":32}"));
            Assert.True(h.RunUntil(() => h.State == "CStateHome" && h.Shows("mTexasQuickSeatButton")));
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Game4Root));
        }
    }

    [Fact]
    public void APlayerWithoutTheRoomsMinimumCannotSitAndHasNoChatTab()
    {
        using (Harness h = AtTable("poor"))
        {
            StandIn.Click("UIGame4Root/mGame4PlayerArray/0/mSitdownButton");
            // Without the minimum the buy-in page never opens, and the chat page opens on the move
            // tab with no chat tab.
            Assert.True(h.RunUntil(() => h.Shows("You do not have enough chips to sit at this table.")));
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.TakeCoin));
            StandIn.Click("UIGame4Root/mChatButton");
            Assert.True(h.RunUntil(() => h.Shows("UIGame4Chat/UIGame4ChatPageH/mTapBarGameMove  toggle=on")));
            Assert.False(h.Shows("UIGame4Chat/UIGame4ChatPageH/mTapBarChat"));
        }
    }

    [Fact]
    public void LoggingInWhileInATexasRoomOpensTheTableAtOnce()
    {
        using (Harness h = new Harness("texas.json"))
        {
            h.LogIn("alice", "pw");
            // Cmd 46 saying the player is in room t1 makes the client join it with cmd 10 straight
            // away, seated at chair 0 with 50,000.
            h.Server.SendToAll("{\"cmd\":46,\"body\":{\"isInRoom\":true,\"gameid\":\"4\",\"roomid\":\"t1\"}}");
            Assert.NotNull(h.Got("{\"cmd\":10,", "\"gameid\":\"4\"", "\"roomid\":\"t1\""));
            Assert.True(h.RunUntil(() => h.Shows(Seat0 + "mNickName  text=\"alice\"")));
            Assert.True(h.Shows(Seat0 + "mChipsText  text=\"50,000\""));
        }
    }

    [Fact]
    public void ChatSendsTheChosenLineShowsBubblesAtTheSendersSeatAndTheHistoryListsTheMoves()
    {
        using (Harness h = AtTable())
        {
            SitDown(h);
            StandIn.Click("UIGame4Root/mChatButton");
            Assert.True(h.RunUntil(() => h.Shows("mShorMsgPrefabObj(Clone)[1]/mItemText  text=\"Good luck!\"")));
            Assert.True(h.Shows("UIGame4Chat/UIGame4ChatPageH/mEmotionRootObj/mEmotionPrefabObj(Clone)[7]/mItemButton"));
            StandIn.Click("UIGame4Chat/UIGame4ChatPageH/mShorMsgRootObj/mShorMsgPrefabObj(Clone)[1]/mItemButton");
            // A short phrase is sent as type 1 with its text, and an emoji as type 3 with its
            // name. The bubble appears at the sender's seat and the chat page closes.
            Assert.NotNull(h.Got("{\"cmd\":110,", "\"type\":1,\"tent\":\"Good luck!\""));
            Assert.True(h.RunUntil(() => h.Shows("mGame4PlayerArray/0/mTalk/mTalkText  text=\"Good luck!\"")));
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Game4Chat));
            // an emoji from bob (chair 1)
            h.Server.SendToAll("{\"cmd\":110,\"body\":{\"playerId\":\"20001\",\"content\":{\"type\":3,\"tent\":\"emoj_cool\"}}}");
            Assert.True(h.RunUntil(() => h.Shows("mGame4PlayerArray/1/mTalk/mEmojImage")));
            // Bob's emoji shows as an image only, with no text bubble.
            Assert.False(h.Shows("mGame4PlayerArray/1/mTalk/mTalkText"));
            StandIn.Click("UIGame4Root/mChatButton");
            Assert.True(h.RunUntil(() => h.Shows("UIGame4Chat/UIGame4ChatPageH/mEmotionRootObj/mEmotionPrefabObj(Clone)[2]/mItemButton")));
            StandIn.Click("UIGame4Chat/UIGame4ChatPageH/mEmotionRootObj/mEmotionPrefabObj(Clone)[2]/mItemButton");
            Assert.NotNull(h.Got("{\"cmd\":110,", "\"type\":3,\"tent\":\"emoj_cool\""));
            StandIn.Click("UIGame4Root/mHistoryButton");
            // The move history lists the hand so far, one line per move, each ending with a
            // newline.
            Assert.True(h.RunUntil(() => h.Shows("mGameMoveText  text=\"alice sits down.\\nHand 1 starts.\\nalice puts in the blind of 100.\\nbob puts in the blind of 200.\\n\"")));
            // the chat tab: the page tells its twin of the pair (horizontal, vertical) too
            StandIn.Click("UIGame4Chat/UIGame4ChatPageH/mTapBarChat");
            Assert.True(h.Shows("UIGame4ChatPageH/mChatTransFather"));
            // After the tab change the log must hold no line about a missing receiver.
            Assert.DoesNotContain(StandIn.LogLines, l => l.Contains("has no receiver"));
        }
    }
}
