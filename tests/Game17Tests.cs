/*
 * Drives the slot hall and both Five Dragons tables from fivedragons.json. OpenHall logs in and
 * opens the hall from the lobby. EnterFiveDragons goes on through the download prompt into the
 * room. EnterFiveDragonsNew sets the config flag first, so the same tile opens the new table.
 * Server pushes are built with GameMessage and Trigger, whose private data chooses between the
 * free game and the jackpot pick. The assertions check both the requests sent by subcmd and the
 * texts that the reels, coin and win fields show.
 */
using UnityEngine;
using Xunit;

// slot hall and download, Five Dragons spin/bet/auto/leave, choose a dragon and the jackpot pick, gamble, Five Dragons New
public class Game17Tests
{
    /// <summary>
    /// Path of the Five Dragons tile in the hall's scroll, used both for clicking and for reading
    /// the tile's texts.
    /// </summary>
    private const string Tile = "UIRoomSlotMachine/m_DragonScroll/Viewport/Content/17";
    private const string Buttons = "UIGame17Root/m_GameButtonScp/";
    private const string NewButtons = "UIGame17NewRoot/m_GameButtonScp/";

    private static string GameMessage(int subcmd, string privatedata)
    {
        // Embeds the private data as a JSON string inside a cmd 6 game message, so its quotes are
        // escaped: {"bet":1} becomes the string value {\"bet\":1}.
        return "{\"cmd\":6,\"subcmd\":" + subcmd + ",\"body\":{\"gameid\":\"17\",\"privatedata\":\"" + privatedata.Replace("\"", "\\\"") + "\"}}";
    }

    // a spin result that triggers the free game (choose twice) or the jackpot pick
    private static string Trigger(bool freeGame)
    {
        // Exactly one of bHaveSmallGame and bHaveJackPot is true. rmaindSelectDragonTimes 2 is the
        // count the choice page starts from.
        return GameMessage(1, "{\"logicSeq\":1,\"iLineBolck\":[5,5,5,1,2,3,0,1,2,3,4,0,1,2,3],\"iTotalWinScore\":0,\"curJetton\":499970,"
            + "\"bHaveSmallGame\":" + (freeGame ? "true" : "false") + ",\"bHaveJackPot\":" + (freeGame ? "false" : "true") + ",\"rmaindSelectDragonTimes\":2}");
    }

    // logs in and opens the slot hall from the lobby's Five Dragons item
    private static void OpenHall(Harness h)
    {
        h.LogIn();
        // Five Dragons is the centre game: once the carousel stops, a click opens it
        h.Run(0.5f);
        StandIn.Click("mLoopView/17");
        // The hall is ready once the tile shows its 12 players.
        Assert.True(h.RunUntil(() => h.Shows(Tile + "/m_TotalPlayerText  text=\"12\"")));
    }

    // the first tap pages to the tile, the second opens it: the download is asked for once, then the room is entered
    private static void EnterFiveDragons(Harness h)
    {
        OpenHall(h);
        StandIn.Click(Tile);
        StandIn.Click(Tile);
        // The first open asks to download. OK starts the download, the progress text passes 33%,
        // and the room is entered with cmd 10 for game 17 at a 500,000 balance.
        Assert.True(h.Shows("mContentText  text=\"Five Dragons needs a download first. Download it now?\""));
        StandIn.Click("UIMessageBoxPage/mOkButton");
        Assert.True(h.RunUntil(() => h.Shows("m_ProcessTxtH  text=\"33% loading...\"")));
        Assert.NotNull(h.Got("{\"cmd\":10,", "\"gameid\":\"17\""));
        Assert.True(h.RunUntil(() => h.Shows("m_PlayerInfoScp/m_CoinText  text=\"500,000\"")));
    }

    private static void Spin(Harness h)
    {
        StandIn.Click(Buttons + "m_SpinButton");
        // Every spin in these tests waits for the total win of 150 from the server's result.
        Assert.True(h.RunUntil(() => h.Shows("UIGame17Root/m_GameTextScp/m_GameTotalWinText  text=\"150\"")));
    }

    [Fact]
    public void HallShowsTheReplysTilesAndDownloadsFiveDragonsBeforeTheTableOpens()
    {
        using (Harness h = new Harness("fivedragons.json"))
        {
            EnterFiveDragons(h);
            // The bundle download is checked in the server's log as a successful HTTP GET.
            Assert.True(h.Server.Log.Exists(l => l == "http GET /bundles/FiveDragon/effects.bundle 200"));
            // The room's data fills in the total bet of 30, the grand jackpot and the room number.
            Assert.True(h.Shows("m_GameTextScp/m_GameTotalBetText  text=\"30\""));
            Assert.True(h.Shows("m_GameTextScp/m_JackpotGrandImageText  text=\"8888888\""));
            Assert.True(h.Shows("m_GameTextScp/m_GameRoomIDText  text=\"Room 517\""));
        }
    }

    [Fact]
    public void HallPagesItsTilesAndItsButtonsOpenTheBankTheRecordsAndTheLobby()
    {
        using (Harness h = new Harness("fivedragons.json"))
        {
            OpenHall(h);
            // game 19 is not among the login's games: its tile stays empty
            Assert.True(h.Shows("Content/19/m_NoGameAndHideRoot"));
            // The tile's jackpot first shows the hall data's value.
            Assert.True(h.RunUntil(() => h.Shows(Tile + "/m_TopImgText  text=\"8888888\"")));
            // a jackpot beyond a float's precision shows exactly
            h.Server.SendToAll("{\"cmd\":170,\"body\":{\"soltList\":[{\"gameId\":\"17\",\"playerCnt\":12,\"privateData\":\"{\\\"grandJackpot\\\":123456789}\"}]}}");
            // 123,456,789 needs more than a float's 24-bit mantissa: stored as a float, it would
            // read 123,456,792.
            Assert.True(h.RunUntil(() => h.Shows(Tile + "/m_TopImgText  text=\"123456789\"")));
            // from the fourth tile a drag back over one and a half tiles pages back two
            StandIn.Click("UIRoomSlotMachine/m_DragonScroll/m_RightPageButton");
            StandIn.Click("UIRoomSlotMachine/m_DragonScroll/m_RightPageButton");
            // Two right pages reach the fourth tile. The drag of 150 along x then leaves the
            // content at x -100.
            h.Run(1.5f);
            StandIn.Drag("UIRoomSlotMachine/m_DragonScroll", 150, 0);
            h.Run(1.5f);
            Assert.True(h.Shows("m_DragonScroll/Viewport/Content  pos=(-100, 400)"));
            StandIn.Click("UIRoomSlotMachine/m_DragonScroll/m_LeftPageButton");
            h.Run(1f);
            // After paging left, the tile asks for the download again, and Cancel keeps the hall
            // open.
            StandIn.Click(Tile);
            Assert.True(h.Shows("mContentText  text=\"Five Dragons needs a download first. Download it now?\""));
            StandIn.Click("UIMessageBoxPage/mCancelButton");
            // Records ask with cmd 60 for page 3, and a row's detail asks with cmd 67 for that
            // row's date.
            StandIn.Click("UIRoomSlotMachine/m_RecordButton");
            Assert.NotNull(h.Got("{\"cmd\":60,", "\"page\":3,"));
            Assert.True(h.RunUntil(() => h.Shows("mRecordItemContent/1/time  text=\"2026-01-13 18:05:00\"")));
            StandIn.Click("mRecordItemContent/1/detail");
            Assert.NotNull(h.Got("{\"cmd\":67,", "\"date\":\"2026-01-13\""));
            StandIn.Click("UIBankRecordPage/mCloseButton");
            // The bank button sends cmd 98. Back closes the bank, and close returns from the hall
            // to the lobby.
            StandIn.Click("UIRoomSlotMachine/m_BankButton");
            Assert.NotNull(h.Got("{\"cmd\":98,"));
            StandIn.Click("m_BackButtonH");
            StandIn.Click("UIRoomSlotMachine/m_CloseButton");
            h.Run(0.1f);
            Assert.Null(StandIn.Find("UIRoomSlotMachine"));
            Assert.NotNull(StandIn.Find("UILobbyForVerticalReal"));
        }
    }

    [Fact]
    public void SpinShowsTheServersSymbolsAndWinAndTheBetButtonsSendTheNewBet()
    {
        using (Harness h = new Harness("fivedragons.json"))
        {
            EnterFiveDragons(h);
            Spin(h);
            // The spin sends subcmd 3, and afterwards 500,000 − 30 + 150 = 500,120 coins show.
            Assert.NotNull(h.Got("\"subcmd\":3,", "\"gameid\":\"17\""));
            Assert.True(h.Shows("UIGame17Root/m_ScrollWhirlScp/m_SymbolTexts/0  text=\"Dragon\""));
            Assert.True(h.Shows("UIGame17Root/m_ScrollWhirlScp/m_WinLineText  text=\"Line 1: Dragon x1 5\""));
            Assert.True(h.Shows("UIGame17Root/m_PlayerInfoScp/m_CoinText  text=\"500,120\""));
            // Raising the bet sends 20, which goes with a total bet of 60. The fourth menu item
            // sends 100, which goes with a one-line bet of 10.
            StandIn.Click(Buttons + "m_BetAddButton");
            Assert.NotNull(h.Got("\"subcmd\":10,", "{\\\"bet\\\":20}"));
            Assert.True(h.RunUntil(() => h.Shows("m_GameTextScp/m_GameTotalBetText  text=\"60\"")));
            StandIn.Click(Buttons + "m_BetMenuButton");
            StandIn.Click(Buttons + "m_BetMenuRoot/3");
            Assert.NotNull(h.Got("\"subcmd\":10,", "{\\\"bet\\\":100}"));
            Assert.True(h.RunUntil(() => h.Shows("m_GameTextScp/m_GameOneBetText  text=\"10\"")));
        }
    }

    // the player's win shows when the reels have stopped, as the game's total win does
    [Fact]
    public void PlayersWinShowsWhenTheReelsHaveStopped()
    {
        using (Harness h = new Harness("fivedragons.json"))
        {
            EnterFiveDragons(h);
            StandIn.Click(Buttons + "m_SpinButton");
            // the answer is in (the bet is off the balance) and the reels turn
            Assert.True(h.RunUntil(() => h.Shows("UIGame17Root/m_PlayerInfoScp/m_CoinText  text=\"499,970\"")));
            // While the reels turn, the symbols and the player's win are blank, but the bet is
            // already off: 500,000 − 30 = 499,970.
            Assert.True(h.Shows("UIGame17Root/m_ScrollWhirlScp/m_SymbolTexts/0  text=\"\""));
            Assert.True(h.Shows("UIGame17Root/m_PlayerInfoScp/m_TotalWinText  text=\"\""));
            Assert.True(h.RunUntil(() => h.Shows("UIGame17Root/m_GameTextScp/m_GameTotalWinText  text=\"150\"")));
            // Both win fields show 150 only once the reels have stopped.
            Assert.True(h.Shows("UIGame17Root/m_PlayerInfoScp/m_TotalWinText  text=\"150\""));
        }
    }

    [Fact]
    public void AutoAndHoldingSpinKeepSpinningUntilStopped()
    {
        using (Harness h = new Harness("fivedragons.json"))
        {
            EnterFiveDragons(h);
            // Auto 50 sends autoTimes 50 and spins on its own. After the second spin request, the
            // counter reads 49.
            StandIn.Click(Buttons + "m_Auto50Button");
            Assert.NotNull(h.Got("\"subcmd\":15,", "{\\\"autoTimes\\\":50}"));
            Assert.True(h.RunUntil(() => h.Server.Received.FindAll(m => m.Contains("\"subcmd\":3,")).Count == 2));
            Assert.True(h.Shows(Buttons + "m_SpinButton/text_auto  text=\"49\""));
            // Stop sends autoTimes 0. After four seconds for a spin in progress, no spin is sent
            // in the following three.
            StandIn.Click(Buttons + "m_AutoStopButton");
            Assert.NotNull(h.Got("\"subcmd\":15,", "{\\\"autoTimes\\\":0}"));
            h.Run(4f);
            int spins = h.Server.Received.FindAll(m => m.Contains("\"subcmd\":3,")).Count;
            h.Run(3f);
            Assert.Equal(spins, h.Server.Received.FindAll(m => m.Contains("\"subcmd\":3,")).Count);
            // holding the spin button spins on and on, holding it again stops
            StandIn.Press("UIGame17Root/m_SpinButton");
            // Holding for 1.2 s starts auto spin. The bottom text then says how to cancel, and two
            // more spins are sent.
            h.Run(1.2f);
            StandIn.Release("UIGame17Root/m_SpinButton");
            Assert.True(h.Shows("m_BotDesText  text=\"HOLD TO CANCEL AUTO SPIN\""));
            Assert.True(h.RunUntil(() => h.Server.Received.FindAll(m => m.Contains("\"subcmd\":3,")).Count == spins + 2));
        }
    }

    [Fact]
    public void LeavingSendsTheLeaveRequestAndTheHallOpensTheGameAgainWithoutDownload()
    {
        using (Harness h = new Harness("fivedragons.json"))
        {
            EnterFiveDragons(h);
            // Leaving asks for confirmation. OK sends cmd 32 and returns to the home state with
            // the hall and its tile.
            StandIn.Click(Buttons + "m_LeaveButton");
            Assert.True(h.Shows("mContentText  text=\"Are you sure you want to leave?\""));
            StandIn.Click("UIMessageBoxPage/mOkButton");
            Assert.NotNull(h.Got("{\"cmd\":32}"));
            Assert.True(h.RunUntil(() => h.State == "CStateHome" && h.Shows(Tile + "/m_TotalPlayerText  text=\"12\"")));
            Assert.Null(StandIn.Find("UIGame17Root"));
            // Opening again skips the download prompt: two clicks lead straight to a second cmd 10
            // and the game's coin field.
            StandIn.Click(Tile);
            StandIn.Click(Tile);
            Assert.True(h.RunUntil(() => h.Server.Received.FindAll(m => m.StartsWith("{\"cmd\":10,")).Count == 2));
            Assert.True(h.RunUntil(() => h.Shows("UIGame17Root/m_PlayerInfoScp/m_CoinText")));
        }
    }

    [Fact]
    public void FreeGameOpensTheChoicePageWhosePicksCountDownThenThePaidFreeGame()
    {
        using (Harness h = new Harness("fivedragons.json"))
        {
            EnterFiveDragons(h);
            // A free-game trigger opens the choice page with 2 picks left.
            h.Server.SendToAll(Trigger(true));
            Assert.True(h.RunUntil(() => h.Shows("UIGame17ChoiceDragonPage/m_FreeGameAllowTimeAtSelectText  text=\"2\"")));
            h.Run(0.1f);
            // Button 0 sends white and the counter drops to 1. Button 1 sends red, after which
            // subcmd 2 starts the free games.
            StandIn.Click("UIGame17ChoiceDragonPage/m_ChoiceDragonButton/0");
            Assert.NotNull(h.Got("\"subcmd\":6,", "{\\\"SelectWildName\\\":\\\"white\\\"}"));
            Assert.True(h.RunUntil(() => h.Shows("m_FreeGameAllowTimeAtSelectText  text=\"1\"")));
            StandIn.Click("UIGame17ChoiceDragonPage/m_ChoiceDragonButton/1");
            Assert.NotNull(h.Got("\"subcmd\":6,", "red"));
            Assert.NotNull(h.Got("\"subcmd\":2,"));
            // during the free games the leave button only says why not
            StandIn.Click(Buttons + "m_LeaveButton");
            Assert.True(h.Shows("mTipsText  text=\"You cannot leave during the free games.\""));
            // The free game total reaches 600, the coin shows 500,720, and the choice page is
            // gone.
            Assert.True(h.RunUntil(() => h.Shows("UIGame17Root/m_GameTextScp/m_FreeGameTotalWinText  text=\"600\"")));
            Assert.True(h.Shows("UIGame17Root/m_PlayerInfoScp/m_CoinText  text=\"500,720\""));
            Assert.Null(StandIn.Find("UIGame17ChoiceDragonPage"));
        }
    }

    [Fact]
    public void JackpotPickTurnsOverTheDragonsTheServerShowsUntilTheAward()
    {
        using (Harness h = new Harness("fivedragons.json"))
        {
            EnterFiveDragons(h);
            // A jackpot trigger followed by subcmd 4 with the score opens the pick, with each
            // dragon shown as ? and the award at 666,666.
            h.Server.SendToAll(Trigger(false));
            h.Server.SendToAll(GameMessage(4, "{\"logicSeq\":1,\"jackPotScore\":666666}"));
            Assert.True(h.RunUntil(() => h.Shows("UIGame17Root/m_JackpotScp/m_DragonButtons/3/Text  text=\"?\"")));
            Assert.True(h.Shows("m_GameTextScp/m_JackpotWinValueText  text=\"666,666\""));
            StandIn.Click("UIGame17Root/m_JackpotScp/m_DragonButtons/3");
            // Each pick sends dragonSeqIndex and the button's index as posX, and the dragon turns
            // to the colour the server answers.
            Assert.NotNull(h.Got("\"subcmd\":5,", "{\\\"dragonSeqIndex\\\":0,\\\"posX\\\":3"));
            Assert.True(h.RunUntil(() => h.Shows("UIGame17Root/m_JackpotScp/m_DragonButtons/3/Text  text=\"blue\"")));
            StandIn.Click("UIGame17Root/m_JackpotScp/m_DragonButtons/0");
            Assert.True(h.RunUntil(() => h.Shows("UIGame17Root/m_JackpotScp/m_DragonButtons/0/Text  text=\"blue\"")));
            // Two blues have been turned. The third pick ends with the award text red and
            // 1,166,666 coins, the 500,000 entry balance plus the 666,666 award.
            StandIn.Click("UIGame17Root/m_JackpotScp/m_DragonButtons/4");
            Assert.True(h.RunUntil(() => h.Shows("UIGame17Root/m_JackpotScp/m_AwardText  text=\"red\"")));
            Assert.True(h.Shows("UIGame17Root/m_PlayerInfoScp/m_CoinText  text=\"1,166,666\""));
        }
    }

    [Fact]
    public void GambleShowsTheCardWinAndHistoryRefusesWithNothingLeftAndCollects()
    {
        using (Harness h = new Harness("fivedragons.json"))
        {
            EnterFiveDragons(h);
            Spin(h);
            // Gamble sends subcmd 12 and stakes the 150 win, and a correct colour would pay 300.
            StandIn.Click(Buttons + "m_GambleButton");
            Assert.NotNull(h.Got("\"subcmd\":12,"));
            Assert.True(h.RunUntil(() => h.Shows("UIGame17Gamble/m_GambleAmountText  text=\"150\"")));
            Assert.True(h.Shows("UIGame17Gamble/m_GambleColorToWinText  text=\"300\""));
            // Red sends suit 0 and doubles the stake to 300, showing the drawn card and the first
            // history entry.
            StandIn.Click("UIGame17Gamble/m_GambleRedButton");
            Assert.NotNull(h.Got("\"subcmd\":13,", "{\\\"selectNextCardSuit\\\":0}"));
            Assert.True(h.RunUntil(() => h.Shows("UIGame17Gamble/m_GambleAmountText  text=\"300\"")));
            Assert.True(h.Shows("UIGame17Gamble/m_CardImg/4  sprite=m_CardSpt1"));
            Assert.True(h.Shows("UIGame17Gamble/m_HistoryImg/1  sprite=m_HistorySpt1"));
            // This button sends suit 5 and loses the stake, leaving 0.
            StandIn.Click("UIGame17Gamble/m_GambleHeiButton");
            Assert.NotNull(h.Got("\"subcmd\":13,", "{\\\"selectNextCardSuit\\\":5}"));
            Assert.True(h.RunUntil(() => h.Shows("UIGame17Gamble/m_GambleAmountText  text=\"0\"")));
            // With 0 left, the next guess is refused on the client: a tip shows, and still only
            // two subcmd 13 were sent.
            StandIn.Click("UIGame17Gamble/m_GambleBlackButton");
            Assert.True(h.Shows("mTipsText  text=\"You do not have enough coins.\""));
            Assert.Equal(2, h.Server.Received.FindAll(m => m.Contains("\"subcmd\":13,")).Count);
            // Leaving the gamble sends subcmd 14, sets the coin to 500,270 and closes the gamble
            // page.
            StandIn.Click("UIGame17Gamble/m_GambleLeaveButton");
            Assert.NotNull(h.Got("\"subcmd\":14,"));
            Assert.True(h.RunUntil(() => h.Shows("UIGame17Root/m_PlayerInfoScp/m_CoinText  text=\"500,270\"")));
            Assert.Null(StandIn.Find("UIGame17Gamble"));
        }
    }

    // the IP-config data says Five Dragons New: the hall opens game 1017 (no download of its own)
    private static void EnterFiveDragonsNew(Harness h)
    {
        OpenHall(h);
        // The flag is set after the hall opens and before the tile is clicked. The same cmd 10 for
        // game 17 then opens the new root.
        GameManager.GetInstance().JosnConfigData.five_dragon_new = true;
        StandIn.Click(Tile);
        StandIn.Click(Tile);
        Assert.NotNull(h.Got("{\"cmd\":10,", "\"gameid\":\"17\""));
        Assert.True(h.RunUntil(() => h.Shows("UIGame17NewRoot/m_PlayerInfoScp/m_CoinText  text=\"500,000\"")));
    }

    [Fact]
    public void FiveDragonsNewSendsSpinBetAutoAndGambleOpensTheRulesAndLeavesToTheHall()
    {
        using (Harness h = new Harness("fivedragons.json"))
        {
            EnterFiveDragonsNew(h);
            // Turbo is switched on before the spin. The balance then drops to 499,970 while the
            // player's win stays blank.
            StandIn.Click(NewButtons + "m_TurboH");
            StandIn.Click(NewButtons + "m_SpinButtonH");
            Assert.NotNull(h.Got("\"subcmd\":3,"));
            // the player's win waits for the reels, as the game's total win does
            Assert.True(h.RunUntil(() => h.Shows("UIGame17NewRoot/m_PlayerInfoScp/m_CoinText  text=\"499,970\"")));
            Assert.True(h.Shows("UIGame17NewRoot/m_PlayerInfoScp/m_TotalWinText  text=\"\""));
            Assert.True(h.RunUntil(() => h.Shows("UIGame17NewRoot/m_PlayerInfoScp/m_TotalWinText  text=\"150\"")));
            Assert.True(h.Shows("UIGame17NewRoot/m_GameTextScp/m_GameTotalWinText  text=\"150\""));
            // The gamble button appears only after the win.
            Assert.True(h.RunUntil(() => h.Shows(NewButtons + "m_GambleButtonH")));
            // Bet cut sends 100, and this table's gamble button sends subcmd 14 straight away.
            StandIn.Click(NewButtons + "m_BetCutButtonH");
            Assert.NotNull(h.Got("\"subcmd\":10,", "{\\\"bet\\\":100}"));
            StandIn.Click(NewButtons + "m_GambleButtonH");
            Assert.NotNull(h.Got("\"subcmd\":14,"));
            // The auto menu's fourth item sends autoTimes 100 and spins on its own. Auto is
            // clicked again before the rules page and the leave confirmation.
            StandIn.Click(NewButtons + "m_AutoButtonH");
            StandIn.Click(NewButtons + "m_AutoSelectRootGoH/m_AutoSelectItemPrefabH(Clone)[3]");
            Assert.NotNull(h.Got("\"subcmd\":15,", "{\\\"autoTimes\\\":100}"));
            Assert.True(h.RunUntil(() => h.Server.Received.FindAll(m => m.Contains("\"subcmd\":3,")).Count == 2));
            StandIn.Click(NewButtons + "m_AutoButtonH");
            StandIn.Click(NewButtons + "m_RuleBtnH");
            Assert.NotNull(StandIn.Find("UIGame17NewRulePage"));
            StandIn.Click(NewButtons + "m_LeaveButtonH");
            StandIn.Click("UIMessageBoxPage/mOkButton");
            // Leaving sends cmd 32 and returns to the home state and the hall.
            Assert.NotNull(h.Got("{\"cmd\":32}"));
            Assert.True(h.RunUntil(() => h.State == "CStateHome" && h.Shows(Tile + "/m_TotalPlayerText  text=\"12\"")));
        }
    }

    [Fact]
    public void FiveDragonsNewSelectsTheWildDragonAndPicksTheJackpot()
    {
        using (Harness h = new Harness("fivedragons.json"))
        {
            EnterFiveDragonsNew(h);
            // the room entry again (a reconnect) with one bet more: the bet menu gets its button and the jackpots update
            h.Server.SendToAll("{\"cmd\":10,\"body\":{\"result\":true,\"gameid\":\"17\",\"roomid\":\"517\",\"roomInfo\":{\"roomid\":\"517\",\"gameid\":\"17\",\"fixRoomPrivate\":\""
                + "{\\\"logicSeq\\\":1,\\\"iBet\\\":10,\\\"betList\\\":[10,20,50,100,200],\\\"iLineCount\\\":30,\\\"playerState\\\":2,\\\"GrandScore\\\":9999999}\"},"
                + "\"memberlist\":[{\"id\":\"10001\",\"name\":\"alice\",\"coin\":500000,\"chair\":0}]}}");
            // Item 20 appears in the bet menu, and GrandScore 9999999 reaches the grand jackpot
            // text.
            Assert.True(h.RunUntil(() => h.Shows(NewButtons + "m_BetMenuRootH/20/Text  text=\"20\"")));
            Assert.True(h.RunUntil(() => h.Shows("UIGame17NewRoot/m_GameTextScp/m_JackpotGrandImageText  text=\"9999999\"")));
            // The free-game trigger opens the new select page with 2 picks. Button 2 sends black,
            // and the page closes.
            h.Server.SendToAll(Trigger(true));
            Assert.True(h.RunUntil(() => h.Shows("UIGame17NewSelectDragonPage/m_AllowTimesText  text=\"2\"")));
            h.Run(0.1f);
            StandIn.Click("UIGame17NewSelectDragonPage/m_DragonButtons/2");
            Assert.NotNull(h.Got("\"subcmd\":6,", "{\\\"SelectWildName\\\":\\\"black\\\"}"));
            Assert.True(h.RunUntil(() => StandIn.Find("UIGame17NewSelectDragonPage") == null));
            // The free games here wait for their own button, which sends subcmd 2.
            StandIn.Click(NewButtons + "m_FreeGameButtonH");
            Assert.NotNull(h.Got("\"subcmd\":2,"));
            // red envelopes: the lotus shows its plus
            Assert.True(h.RunUntil(() => h.Shows("UIGame17NewRoot/m_LianhuaChar  sprite=m_PlusSpt")));
            Assert.True(h.RunUntil(() => h.Shows("UIGame17NewRoot/m_GameTextScp/m_FreeGameTotalWinText  text=\"600\"")));
            // A jackpot trigger then opens the pick. Button 2 sends posX 2 and turns blue.
            h.Server.SendToAll(Trigger(false));
            Assert.True(h.RunUntil(() => h.Shows("UIGame17NewRoot/m_JackpotScp/m_DragonButtons/2/Text  text=\"?\"")));
            StandIn.Click("UIGame17NewRoot/m_JackpotScp/m_DragonButtons/2");
            Assert.NotNull(h.Got("\"subcmd\":5,", "{\\\"dragonSeqIndex\\\":0,\\\"posX\\\":2"));
            Assert.True(h.RunUntil(() => h.Shows("UIGame17NewRoot/m_JackpotScp/m_DragonButtons/2/Text  text=\"blue\"")));
        }
    }
}
