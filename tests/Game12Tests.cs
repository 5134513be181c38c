/*
 * Plays game 12's bet table from numbergames.json. AtTable logs in, opens the game from the lobby
 * carousel and hands back the harness at the table, and Push sends a server game push with the
 * given subcmd. The tests check bets sent as subcmd 1 with an area index and a chip, the chip
 * sprite chosen by amount, the tilt and bet lock between rounds, a refused bet, and leaving.
 */
using UnityEngine;
using Xunit;

// Game 12: the bet table (numbergames.json)
public class Game12Tests
{
    // game 12 is the lobby's centre game: the click asks for its rooms and the server answers with the room
    private static Harness AtTable()
    {
        Harness h = new Harness("numbergames.json");
        h.LogIn();
        h.Run(0.2f);
        StandIn.Click("mLoopView/12");
        // Clicking the centre item sends cmd 6 subcmd 100 for game 12. The table is ready once its
        // back button shows.
        Assert.NotNull(h.Got("\"cmd\":6,\"subcmd\":100,", "\"gameid\":\"12\""));
        Assert.True(h.RunUntil(() => h.Shows("UIGame12Root/mBackButton")));
        h.Run(0.1f);
        return h;
    }

    private static void Push(Harness h, int sub)
    {
        // Each push carries an empty privatedata object and is followed by half a second for the
        // client to react.
        h.Server.SendToAll("{\"cmd\":6,\"subcmd\":" + sub + ",\"body\":{\"gameid\":\"12\",\"privatedata\":\"{}\"}}");
        h.Run(0.5f);
    }

    [Fact]
    public void TappingAnAreaBetsTheChipAndTheChipShowsTheSpriteForItsAmount()
    {
        using (Harness h = AtTable())
        {
            // Area 11 is a button, and no chip lies on area 0 before betting.
            Assert.True(h.Shows("mTableChipsItem/mAreas/11  (button)"));
            Assert.False(h.Shows("mChips/0"));
            StandIn.Click("mAreas/0");
            // The default chip is 10, sent inside the escaped privatedata string.
            Assert.NotNull(h.Got("\"subcmd\":1,", "{\\\"betIndex\\\":0,\\\"betChip\\\":10}"));
            Assert.True(h.RunUntil(() => h.Shows("mChips/0  sprite=mChipsSprite0")));
            Assert.True(h.Shows("mChips/0/Text  text=\"10\""));
            // areas 3 and 5 hold 50 and 150 already
            StandIn.Click("mAreas/3");
            Assert.True(h.RunUntil(() => h.Shows("mChips/3  sprite=mChipsSprite1")));
            // Each tap adds 10 to the area: area 0 shows 10 with sprite 0, area 3 shows 50 + 10 =
            // 60 with sprite 1, and area 5 shows 150 + 10 = 160 with sprite 2.
            Assert.True(h.Shows("mChips/3/Text  text=\"60\""));
            StandIn.Click("mAreas/5");
            Assert.True(h.RunUntil(() => h.Shows("mChips/5  sprite=mChipsSprite2")));
            Assert.True(h.Shows("mChips/5/Text  text=\"160\""));
        }
    }

    [Fact]
    public void StopBetTiltsTheTableAndTakesNoBetsTillTheNextRoundLaysItFlat()
    {
        using (Harness h = AtTable())
        {
            StandIn.Click("mAreas/0");
            Assert.True(h.RunUntil(() => h.Shows("mChips/0  sprite=mChipsSprite0")));
            // The subcmd 9 push ends betting.
            Push(h, 9);
            // the landscape table tilts, the portrait one only moves and shrinks
            Assert.True(h.RunUntil(() => Mathf.Abs(StandIn.Find("mTableImgH").transform.localEulerAngles.x - 35f) < 0.01f));
            Assert.Equal(0f, StandIn.Find("mTableImgV").transform.localEulerAngles.x, 1);
            Assert.Equal(0.9f, StandIn.Find("mTableImgV").transform.localScale.x, 2);
            // While the table is tilted, a tap on area 2 sends no bet.
            StandIn.Click("mAreas/2");
            h.Run(0.3f);
            Assert.Null(h.Server.Received.Find(m => m.Contains("betIndex\\\":2")));
            // The subcmd 8 push starts the next round. The table lies flat, the earlier chips are
            // cleared, and the same tap now sends betIndex 2.
            Push(h, 8);
            Assert.True(h.RunUntil(() => StandIn.Find("mTableImgH").transform.localEulerAngles.x < 0.01f));
            Assert.False(h.Shows("mChips/0"));
            StandIn.Click("mAreas/2");
            Assert.NotNull(h.Got("\"subcmd\":1,", "{\\\"betIndex\\\":2,"));
        }
    }

    [Fact]
    public void ARefusedBetShowsTheServersWordsAndBackLeavesForTheLobby()
    {
        using (Harness h = AtTable())
        {
            // The server refuses a bet on area 7: its words show as a tip and no chip is placed.
            StandIn.Click("mAreas/7");
            Assert.True(h.RunUntil(() => h.Shows("mTipsText  text=\"This area is over its bet limit.\"")));
            Assert.False(h.Shows("mChips/7"));
            // Back sends cmd 32 and returns to the home state with the Game12 panel closed.
            StandIn.Click("UIGame12Root/mBackButton");
            Assert.NotNull(h.Got("{\"cmd\":32}"));
            Assert.True(h.RunUntil(() => h.State == "CStateHome"));
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Game12));
        }
    }
}
