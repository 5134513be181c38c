/*
 * Drives the Birds Party slot machine (game 21) end to end through a Harness built from
 * birdsparty.json. Each test enters the room through EnterBirdsParty, then checks the requests the
 * server received alongside the texts and sprites shown. Spins counts received requests of one
 * subcommand: 1 for normal spins, 2 for free-game spins, and 10 for bet changes. Each test runs on
 * a fresh harness, so counts and balances start from the same room state every time.
 */
using UnityEngine;
using Xunit;

// Birds Party from the slot hall: a spin's drops and explosions, long-press auto, bet, free game, leaving
public class Game21Tests
{
    private const string Tile = "UIRoomSlotMachine/m_DragonScroll/Viewport/Content/21";
    private const string Root = "UIGame21Root/";
    private const string UI = "UIGame21Root/m_UIScp/";
    private const string Coin = "UIGame21Root/m_PlayerInfoScp/m_CoinText  text=";

    private static int Spins(Harness h, int subcmd)
    {
        // Counts received game-21 requests of one subcommand. The comma after the number keeps
        // subcmd 1 from matching 10 or 15.
        return h.Server.Received.FindAll(m => m.Contains("\"subcmd\":" + subcmd + ",") && m.Contains("\"gameid\":\"21\"")).Count;
    }

    // the hall from the lobby; the first tap on tile 21 brings it to the centre, the second asks to download the game,
    // then asks for the room
    private static void EnterBirdsParty(Harness h)
    {
        h.LogIn();
        h.Run(0.5f);
        StandIn.Click("mLoopView/17");
        // Waits for the tile to show 5 players before tapping, so the taps land on a loaded hall.
        Assert.True(h.RunUntil(() => h.Shows(Tile + "/m_TotalPlayerText  text=\"5\"")));
        StandIn.Click(Tile);
        h.Run(1f);
        StandIn.Click(Tile);
        Assert.True(h.Shows("mContentText  text=\"This game needs a download first. Download it now?\""));
        StandIn.Click("UIMessageBoxPage/mOkButton");
        // The room request is cmd 10 for gameid 21. A balance of 500,000 marks the room as
        // entered.
        Assert.NotNull(h.Got("{\"cmd\":10,", "\"gameid\":\"21\""));
        Assert.True(h.RunUntil(() => h.Shows(Coin + "\"500,000\"")));
    }

    [Fact]
    public void HallTileOpensTheMachineAndASpinDropsAndExplodesTheServersSymbols()
    {
        using (Harness h = new Harness("birdsparty.json"))
        {
            EnterBirdsParty(h);
            Assert.True(h.Shows(UI + "m_BetText  text=\"10\""));
            Assert.True(h.Shows(UI + "m_LevelCountText  text=\"3/15\""));
            Assert.True(h.Shows(UI + "m_RoomIdText  text=\"Room 2101\""));
            StandIn.Click(Root + "m_SpinButtonScp");
            // Besides the bet and the auto flag, the spin request carries LineCount 0.
            Assert.NotNull(h.Got("\"subcmd\":1,", "{\\\"LineCount\\\":0,\\\"iBet\\\":10,\\\"bIsAuto\\\":false}"));
            Assert.True(h.RunUntil(() => h.Shows("m_MidSpriteScp/m_Symbols/3  sprite=Symbol3")));
            Assert.True(h.Shows("m_MidSpriteScp/m_Symbols/0  sprite=Symbol2"));
            // the player's win waits for the birds to explode, as the balance does
            Assert.True(h.Shows("UIGame21Root/m_PlayerInfoScp/m_WinTotalText  text=\"\""));
            Assert.True(h.RunUntil(() => h.Shows("m_MidSpriteScp/m_Symbols/0  sprite=Explode")));
            // On the explosion the win shows 60, and the level count moves from 3/15 to 9/15, one
            // step for each of the six birds.
            Assert.True(h.Shows(UI + "m_WinText  text=\"60\""));
            Assert.True(h.Shows(UI + "m_LevelCountText  text=\"9/15\""));
            // the bet cannot change while the symbols fall
            StandIn.Click(UI + "m_BetAddButton");
            // the six birds gone, those above fall in
            Assert.True(h.RunUntil(() => h.Shows("m_MidSpriteScp/m_Symbols/0  sprite=Symbol1")));
            Assert.True(h.Shows("m_MidSpriteScp/m_Symbols/3  sprite=Symbol1"));
            // 500,050 is 500,000 less the bet of 10 plus the win of 60. The win total shows 60
            // only now.
            Assert.True(h.RunUntil(() => h.Shows(Coin + "\"500,050\"")));
            Assert.True(h.Shows("UIGame21Root/m_PlayerInfoScp/m_WinTotalText  text=\"60\""));
            // No bet request was sent, so the plus click during the fall had no effect.
            Assert.Equal(0, Spins(h, 10));
        }
    }

    [Fact]
    public void LongPressSpinsOnUntilPressedAgainAndTheBetButtonsSendTheBet()
    {
        using (Harness h = new Harness("birdsparty.json"))
        {
            EnterBirdsParty(h);
            StandIn.Press(Root + "m_SpinButtonScp");
            // A press held 1.2 s starts auto, and the lower text then offers a hold to cancel it.
            h.Run(1.2f);
            StandIn.Release(Root + "m_SpinButtonScp");
            Assert.True(h.Shows(Root + "m_SpinButtonScp/m_BotDesText  text=\"HOLD TO CANCEL AUTO SPIN\""));
            // Auto keeps spinning until three spin requests have been made.
            Assert.True(h.RunUntil(() => Spins(h, 1) == 3, 20f));
            StandIn.Press(Root + "m_SpinButtonScp");
            h.Run(1.2f);
            StandIn.Release(Root + "m_SpinButtonScp");
            h.Run(5f);
            // The second long press stops auto. After 5 s for the running spin to end, the count
            // stays the same over 3 more seconds.
            int spins = Spins(h, 1);
            h.Run(3f);
            Assert.Equal(spins, Spins(h, 1));
            StandIn.Click(UI + "m_BetAddButton");
            // Plus steps the bet from 10 to 20.
            Assert.NotNull(h.Got("\"subcmd\":10,", "{\\\"bet\\\":20}"));
            Assert.True(h.RunUntil(() => h.Shows(UI + "m_BetText  text=\"20\"")));
            StandIn.Click(UI + "m_BetMenuButton");
            StandIn.Click(UI + "m_BetMenuRoot/4");
            // Menu entry 4 sends bet 200, and the next spin carries iBet 200.
            Assert.NotNull(h.Got("\"subcmd\":10,", "{\\\"bet\\\":200}"));
            Assert.True(h.RunUntil(() => h.Shows(UI + "m_BetText  text=\"200\"")));
            StandIn.Click(Root + "m_SpinButtonScp");
            Assert.NotNull(h.Got("\"subcmd\":1,", "\\\"iBet\\\":200,"));
        }
    }

    // auto stopped in the pause between two auto spins leaves Spin clickable
    [Fact]
    public void AutoStoppedBetweenTwoSpinsLeavesSpinClickable()
    {
        using (Harness h = new Harness("birdsparty.json"))
        {
            EnterBirdsParty(h);
            StandIn.Press(Root + "m_SpinButtonScp");
            h.Run(1.2f);
            StandIn.Release(Root + "m_SpinButtonScp");
            Assert.True(h.RunUntil(() => Spins(h, 1) == 2, 20f));
            // the spin takes about 1.9 s; the long press, 1 s after the press, falls in the pause that follows
            h.Run(1.3f);
            StandIn.Press(Root + "m_SpinButtonScp");
            h.Run(1.2f);
            StandIn.Release(Root + "m_SpinButtonScp");
            h.Run(2f);
            // Only the two auto spins were sent: the long press stopped auto without starting a
            // spin.
            Assert.Equal(2, Spins(h, 1));
            StandIn.Click(Root + "m_SpinButtonScp");
            // A plain click still starts a third spin, so Spin was left clickable.
            Assert.True(h.RunUntil(() => Spins(h, 1) == 3));
        }
    }

    [Fact]
    public void FreeGamePlaysItsSpinsShowsItsWinAndCannotBeLeft()
    {
        using (Harness h = new Harness("birdsparty.json"))
        {
            EnterBirdsParty(h);
            StandIn.Click(UI + "m_BetMenuButton");
            // Menu entry 2 sets the bet to 50, and the spin at this bet leads into a free game.
            StandIn.Click(UI + "m_BetMenuRoot/2");
            Assert.True(h.RunUntil(() => h.Shows(UI + "m_BetText  text=\"50\"")));
            StandIn.Click(Root + "m_SpinButtonScp");
            Assert.True(h.RunUntil(() => h.Shows(UI + "m_FreeGameRoot"), 15f));
            // The free-game counter starts at 0 of 10.
            Assert.True(h.Shows(UI + "m_FreeGameText  text=\"0/10\""));
            StandIn.Click(UI + "m_EscButton");
            // Esc during free games gives a tip instead of the leave question.
            Assert.True(h.Shows("mTipsText  text=\"You cannot leave during the free games.\""));
            // The free game is played through a subcmd 2 request, after which the counter reads
            // 1/1.
            Assert.NotNull(h.Got("\"subcmd\":2,", "\"gameid\":\"21\""));
            Assert.True(h.RunUntil(() => h.Shows(UI + "m_FreeGameText  text=\"1/1\"")));
            Assert.True(h.RunUntil(() => h.Shows(UI + "m_WinTotalText  text=\"120\""), 15f));
            // Once the free-game total of 120 has shown, the free-game view closes. The balance
            // ends at 500,170, which is 170 above the entry balance.
            Assert.True(h.RunUntil(() => !h.Shows(UI + "m_FreeGameRoot"), 15f));
            Assert.True(h.RunUntil(() => h.Shows(Coin + "\"500,170\"")));
            // Exactly one free-game request was sent.
            Assert.Equal(1, Spins(h, 2));
        }
    }

    [Fact]
    public void EscAsksThenLeavingSendsTheLeaveRequestAndReturnsToTheHall()
    {
        using (Harness h = new Harness("birdsparty.json"))
        {
            EnterBirdsParty(h);
            StandIn.Click(UI + "m_EscButton");
            // The Esc button asks before leaving.
            Assert.True(h.Shows("mContentText  text=\"Are you sure you want to leave?\""));
            StandIn.Click("UIMessageBoxPage/mOkButton");
            Assert.NotNull(h.Got("{\"cmd\":32}"));
            // After OK sends cmd 32, the client returns home, where the tile shows 5 players
            // again.
            Assert.True(h.RunUntil(() => h.State == "CStateHome" && h.Shows(Tile + "/m_TotalPlayerText  text=\"5\"")));
            h.Run(1f);
            Assert.Null(StandIn.Find("UIGame21Root"));
            // The game root is destroyed, and the single room request shows that leaving made
            // none.
            Assert.Single(h.Server.Received.FindAll(m => m.StartsWith("{\"cmd\":10,")));
        }
    }
}
