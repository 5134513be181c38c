/*
 * Drives the Super Dragon slot machine (game 19) end to end through a Harness built from
 * superdragon.json. Each test logs in, enters the room through EnterSuperDragon, then clicks UI
 * paths and checks both the requests the server received and the texts and sprites shown. Requests
 * are matched by JSON fragments, and the game's own fields travel as an escaped string inside
 * body.privatedata. GameMessage builds that same shape for pushes from the server. Every test
 * makes a fresh harness in its own using block, so nothing carries from one test to the next.
 */
using UnityEngine;
using Xunit;

// Super Dragon from the slot hall: the machine, a spin, holding reels, bet and auto, leaving
public class Game19Tests
{
    /// <summary>
    /// Hall tile path for game 19; its m_TotalPlayerText child shows the room's player count, which
    /// the tests wait on before tapping.
    /// </summary>
    private const string Tile = "UIRoomSlotMachine/m_DragonScroll/Viewport/Content/19";
    private const string Root = "UIGame19Root/";
    private const string Buttons = "UIGame19Root/m_GameButtonScp/";
    /// <summary>
    /// The trailing "  text=" lets a caller append the quoted balance, as in Coin + "\"500,000\"",
    /// to match the shown coin text.
    /// </summary>
    private const string Coin = "UIGame19Root/m_PlayerInfoScp/m_CoinText  text=";

    /// <summary>
    /// Wraps privatedata as a cmd 6 game message for gameid 19. Each double quote is
    /// backslash-escaped so the inner JSON sits inside a string, so {"allPacketJetton":0} becomes
    /// {\"allPacketJetton\":0}.
    /// </summary>
    private static string GameMessage(int subcmd, string privatedata)
    {
        return "{\"cmd\":6,\"subcmd\":" + subcmd + ",\"body\":{\"gameid\":\"19\",\"privatedata\":\"" + privatedata.Replace("\"", "\\\"") + "\"}}";
    }

    /// <summary>
    /// Counts spin requests for game 19 received so far. The comma after "subcmd":1 keeps subcmd
    /// 10, 15, 18 and 20 from matching, because a digit follows the 1 there.
    /// </summary>
    private static int Spins(Harness h)
    {
        return h.Server.Received.FindAll(m => m.Contains("\"subcmd\":1,") && m.Contains("\"gameid\":\"19\"")).Count;
    }

    // the hall from the lobby; the first tap on tile 19 brings it to the centre, the second asks to download the game,
    // then asks for the room
    private static void EnterSuperDragon(Harness h)
    {
        h.LogIn();
        h.Run(0.5f);
        StandIn.Click("mLoopView/17");
        // Waits until the tile shows 3 players, so the taps below land on a loaded hall.
        Assert.True(h.RunUntil(() => h.Shows(Tile + "/m_TotalPlayerText  text=\"3\"")));
        StandIn.Click(Tile);
        h.Run(1f);
        StandIn.Click(Tile);
        // The download prompt must already be up straight after the second tap, with no run in
        // between.
        Assert.True(h.Shows("mContentText  text=\"Super Dragon needs a download first. Download it now?\""));
        StandIn.Click("UIMessageBoxPage/mOkButton");
        // The OK leads to a cmd 10 room request for game 19. The 500,000 balance then marks the
        // room as entered.
        Assert.NotNull(h.Got("{\"cmd\":10,", "\"gameid\":\"19\""));
        Assert.True(h.RunUntil(() => h.Shows(Coin + "\"500,000\"")));
    }

    [Fact]
    public void HallTileOpensTheMachineWithTheRoomsBetOddsAndRules()
    {
        using (Harness h = new Harness("superdragon.json"))
        {
            EnterSuperDragon(h);
            // The server log must hold a successful GET of the game's bundle, which proves the
            // download the prompt asked for took place.
            Assert.True(h.Server.Log.Exists(l => l == "http GET /bundles/SuperDragon/dragons.bundle 200"));
            // A chip text of 1 stands for a bet of 10: the spin test sends iBet 10 while this
            // shows 1.
            Assert.True(h.Shows(Buttons + "m_ChipNowText  text=\"1\""));
            Assert.True(h.Shows(Root + "m_GameTextScp/m_RoomIdText  text=\"Room 1901\""));
            Assert.True(h.Shows(Root + "m_GameTextScp/m_OddsTexts/0  text=\"x50\""));
            StandIn.Click(Buttons + "m_RuleButton");
            h.Run(0.1f);
            Assert.True(h.Shows("UIGame19RulePage/m_OddsTexts/3  text=\"x5\""));
            StandIn.Click("UIGame19RulePage/m_CloseButton");
            h.Run(0.1f);
            // After the close and a short run, the rule page no longer exists at all (Find gives
            // null), which is more than being hidden.
            Assert.Null(StandIn.Find("UIGame19RulePage"));
        }
    }

    [Fact]
    public void SpinStopsOnTheServersSymbolsFlickersTheWinUpdatesTheBalanceAndABigWinLightsUp()
    {
        using (Harness h = new Harness("superdragon.json"))
        {
            EnterSuperDragon(h);
            StandIn.Click(Root + "m_SpinButton");
            // The spin request carries the bet and the auto flag inside privatedata, hence the
            // escaped quotes.
            Assert.NotNull(h.Got("\"subcmd\":1,", "{\\\"iBet\\\":10,\\\"bIsAuto\\\":false}"));
            // The stake comes off before the reels stop: 500,000 minus the shown bet of 1 is
            // 499,999.
            Assert.True(h.RunUntil(() => h.Shows(Coin + "\"499,999\"")));
            Assert.True(h.RunUntil(() => h.Shows("m_NewAniForScroll2/m_SymbolImages/7  sprite=enDragon_RED")));
            Assert.True(h.Shows("m_NewAniForScroll2/m_SymbolImages/8  sprite=enDragon_BLUE"));
            Assert.True(h.RunUntil(() => h.Shows(Root + "m_FrameAniScp/m_FireRoots/3")));
            // The win of 10 shows first. The balance then reaches 500,009, that is 499,999 plus
            // 10.
            Assert.True(h.RunUntil(() => h.Shows(Root + "m_ScrollWhirlScp/m_WinText  text=\"10\"")));
            Assert.True(h.RunUntil(() => h.Shows(Coin + "\"500,009\"")));
            Assert.True(h.Shows(Root + "m_GameTextScp/m_WinScoreText  text=\"10\""));
            // a bet of 10 wins the blue dragons: the big win lights up
            StandIn.Click(Buttons + "m_ChipNowButton");
            StandIn.Click(Buttons + "m_ChipRoot/3");
            // Chip entry 3 sends bet 100 and the chip text becomes 10, the same tenfold ratio as 1
            // to 10.
            Assert.NotNull(h.Got("\"subcmd\":10,", "{\\\"bet\\\":100}"));
            Assert.True(h.RunUntil(() => h.Shows(Buttons + "m_ChipNowText  text=\"10\"")));
            h.Run(1f);
            StandIn.Click(Root + "m_SpinButton");
            Assert.True(h.RunUntil(() => h.Shows(Root + "m_FrameAniScp/m_BigWinLight")));
            // Over this second spin the balance rises from 500,009 to 500,490.
            Assert.True(h.RunUntil(() => h.Shows(Coin + "\"500,490\"")));
        }
    }

    [Fact]
    public void HoldingAReelSendsTheHoldAndTheServersHeldReelsStopFirst()
    {
        using (Harness h = new Harness("superdragon.json"))
        {
            EnterSuperDragon(h);
            StandIn.Click(Root + "m_SpinButton");
            // a press while the spin waits for its answer is refused: let go while the reels turn, it holds none
            StandIn.Press(Root + "m_SpinButton");
            Assert.True(h.RunUntil(() => h.Shows(Root + "m_SpinButton/m_TopDesText  text=\"STOP\"")));
            StandIn.Release(Root + "m_SpinButton");
            h.Run(0.2f);
            // No hold request (subcmd 20) was sent: neither the refused press nor the release
            // during turning held a reel.
            Assert.Empty(h.Server.Received.FindAll(m => m.Contains("\"subcmd\":20,")));
            StandIn.Click(Buttons + "m_ReelButtons/1");
            // Clicking reel button 1 sends the hold for reel 1.
            Assert.NotNull(h.Got("\"subcmd\":20,", "{\\\"reel\\\":1}"));
            // The frozen marks follow the server's answer: reels 0 and 1 show held although only
            // reel 1 was clicked, and reel 2 shows none.
            Assert.True(h.RunUntil(() => h.Shows(Buttons + "m_FrozenMarks/1")));
            Assert.True(h.Shows(Buttons + "m_FrozenMarks/0"));
            Assert.False(h.Shows(Buttons + "m_FrozenMarks/2"));
            // Symbol 4 stops on the red dragon while symbol 7 still has no sprite, so the held
            // reels settle before the free one.
            Assert.True(h.RunUntil(() => h.Shows("m_NewAniForScroll2/m_SymbolImages/4  sprite=enDragon_RED")));
            Assert.False(h.Shows("m_NewAniForScroll2/m_SymbolImages/7  sprite="));
            // three seconds on, the reel still turning is held too
            Assert.NotNull(h.Got("\"subcmd\":20,", "{\\\"reel\\\":2}"));
            // The final balance, 500,009, matches the plain spin test's result.
            Assert.True(h.RunUntil(() => h.Shows(Coin + "\"500,009\"")));
        }
    }

    [Fact]
    public void BetAutoAndRefreshSendTheirsAndTooFewCoinsRefuseTheSpin()
    {
        using (Harness h = new Harness("superdragon.json"))
        {
            EnterSuperDragon(h);
            StandIn.Click(Buttons + "m_BetAddButton");
            // Plus sends bet 20, shown as a total bet of 2. Minus then sends 10, and the chip text
            // returns to 1.
            Assert.NotNull(h.Got("\"subcmd\":10,", "{\\\"bet\\\":20}"));
            Assert.True(h.RunUntil(() => h.Shows(Root + "m_GameTextScp/m_TotalBetText  text=\"2\"")));
            StandIn.Click(Buttons + "m_BetMinusButton");
            Assert.NotNull(h.Got("\"subcmd\":10,", "{\\\"bet\\\":10}"));
            Assert.True(h.RunUntil(() => h.Shows(Buttons + "m_ChipNowText  text=\"1\"")));
            // auto: the spins go on by themselves, with the server's count, until stopped
            StandIn.Click(Buttons + "m_AutoButtons/0");
            // The first auto choice asks for 10 auto spins.
            Assert.NotNull(h.Got("\"subcmd\":15,", "{\\\"autoTimes\\\":10}"));
            // No spin came before auto, so both counted requests are auto spins, and the check
            // below finds bIsAuto true among them.
            Assert.True(h.RunUntil(() => Spins(h) == 2, 20f));
            Assert.NotNull(h.Got("\"subcmd\":1,", "{\\\"iBet\\\":10,\\\"bIsAuto\\\":true}"));
            Assert.True(h.RunUntil(() => h.Shows(Buttons + "m_AutoText  text=\"9\"")));
            StandIn.Click(Buttons + "m_StopAutoButton");
            // Stopping sends autoTimes 0. The button going back to SPIN shows that the running
            // spin has ended.
            Assert.NotNull(h.Got("\"subcmd\":15,", "{\\\"autoTimes\\\":0}"));
            Assert.True(h.RunUntil(() => h.Shows(Root + "m_SpinButton/m_TopDesText  text=\"SPIN\""), 15f));
            // Snapshot of the spin count. No spin request may follow it: not in the 3 s here, and
            // not after the refresh or the refused spin below.
            int spins = Spins(h);
            h.Run(3f);
            Assert.Equal(spins, Spins(h));
            StandIn.Click(Buttons + "m_RefreshButton");
            // Refresh sends subcmd 18, and the server's answer sets the balance to 512,345.
            Assert.NotNull(h.Got("\"subcmd\":18,"));
            Assert.True(h.RunUntil(() => h.Shows(Coin + "\"512,345\"")));
            // the balance pushed to 0: the spin is refused with a tip
            h.Server.SendToAll(GameMessage(18, "{\"allPacketJetton\":0}"));
            Assert.True(h.RunUntil(() => h.Shows(Coin + "\"0\"")));
            StandIn.Click(Root + "m_SpinButton");
            // The tip shows at once on the click, and after one more second the count still equals
            // the snapshot.
            Assert.True(h.Shows("mTipsText  text=\"You do not have enough coins.\""));
            h.Run(1f);
            Assert.Equal(spins, Spins(h));
        }
    }

    [Fact]
    public void LeavingAsksSendsTheLeaveRequestAndReturnsToTheHallAndTheServerCanSendThePlayerOut()
    {
        using (Harness h = new Harness("superdragon.json"))
        {
            EnterSuperDragon(h);
            // Escape raises the same leave question as the back button. Cancelling removes the box
            // entirely.
            StandIn.Key(KeyCode.Escape);
            h.Run(0.1f);
            Assert.True(h.Shows("mContentText  text=\"Are you sure you want to leave?\""));
            StandIn.Click("UIMessageBoxPage/mCancelButton");
            h.Run(0.1f);
            Assert.Null(StandIn.Find("UIMessageBoxPage"));
            StandIn.Click(Buttons + "m_BackButton");
            StandIn.Click("UIMessageBoxPage/mOkButton");
            // OK sends the leave request, cmd 32, with no body.
            Assert.NotNull(h.Got("{\"cmd\":32}"));
            // Back home, the tile again shows 3 players.
            Assert.True(h.RunUntil(() => h.State == "CStateHome" && h.Shows(Tile + "/m_TotalPlayerText  text=\"3\"")));
            h.Run(1f);
            // The game root is gone. Only one room request exists in total, so leaving sent none
            // of its own.
            Assert.Null(StandIn.Find("UIGame19Root"));
            Assert.Single(h.Server.Received.FindAll(m => m.StartsWith("{\"cmd\":10,")));
            // in again (downloaded already), then sent out by the server: back in the hall with its reason
            StandIn.Click(Tile);
            h.Run(1f);
            StandIn.Click(Tile);
            // No download prompt this time: two taps go straight to the room and its 500,000
            // balance.
            Assert.True(h.RunUntil(() => h.Shows(Coin + "\"500,000\"")));
            // A subcmd 8 push with bMustOut true sends the client home. Its reason then shows as a
            // tip.
            h.Server.SendToAll(GameMessage(8, "{\"levelPlayerId\":\"10001\",\"result\":true,\"jetton\":500000,\"reason\":\"The machine is closed.\",\"bMustOut\":true}"));
            Assert.True(h.RunUntil(() => h.State == "CStateHome" && h.Shows("mTipsText  text=\"The machine is closed.\"")));
        }
    }
}
