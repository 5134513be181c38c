/*
 * Exercises the lottery page of game 40 from the numbergames.json script. AtLottery reaches it
 * through the lobby carousel, and Keys types on its number pad. The tests fill bet rows across the
 * tabs, send or clear them, and page through the bet history and draw details. Each checked row
 * follows the same rule: the typed amount times 100, less the room's discount.
 */
using UnityEngine;
using Xunit;

// Lottery (game 40) bets, bet history and draw details (numbergames.json)
public class Game40Tests
{
    private static Harness AtLottery()
    {
        Harness h = new Harness("numbergames.json");
        h.LogIn();
        h.Run(0.2f);
        // not the centre game: the first click turns the carousel to it
        StandIn.Click("mLoopView/40");
        h.Run(1f);
        StandIn.Click("mLoopView/40");
        // The second click opens the game and sends the subcmd 100 request for game 40; the send
        // button shows that the page is ready.
        Assert.NotNull(h.Got("\"cmd\":6,\"subcmd\":100,", "\"gameid\":\"40\""));
        Assert.True(h.RunUntil(() => h.Shows("UIGame40Root/mSendButton")));
        h.Run(0.1f);
        return h;
    }

    private static void Keys(params string[] keys)
    {
        foreach (string key in keys)
        {
            // The word del stands for the delete key; any other key names a button under
            // mNumButtons.
            StandIn.Click(key == "del" ? "UIGame40Root/mDelButton" : "mNumButtons/" + key);
        }
    }

    [Fact]
    public void ABetRowTakesTheTypedAmountAndShowsOddsDiscountAndSubtotalFromTheRoom()
    {
        using (Harness h = AtLottery())
        {
            Assert.True(h.Shows("mGame12Items/0/TextTitle  text=\"1.\""));
            Assert.True(h.Shows("mGame12Items/0/txtOdds/1  text=\"2.1\""));
            Assert.True(h.Shows("mGame12Items/4/txtOdds/1  text=\"2.05\""));
            StandIn.Click("mGame12Items/0/toogleType/0");
            StandIn.Click("mGame12Items/0/payBet");
            // no leading zero, at most four digits (betCount), the delete key takes the last one
            Keys("0", "1", "2", "3", "4", "5");
            // The 0 is refused as a leading digit and the 5 as a fifth digit, leaving 1234.
            Assert.True(h.Shows("mGame12Items/0/payBet/TextNum  text=\"1234\""));
            Keys("del");
            Assert.True(h.Shows("mGame12Items/0/payBet/TextNum  text=\"123\""));
            // 123 x 100, 10 % off
            Assert.True(h.Shows("mGame12Items/0/txtSubtotal  text=\"11,070\""));
            Assert.True(h.Shows("mGame12Items/0/txtDiscount  text=\"10%\""));
            // The first odds field follows the type picked: 1.95 for Big and 2.1 for Small.
            Assert.True(h.Shows("mGame12Items/0/txtOdds/0  text=\"1.95\""));
            Assert.True(h.Shows("mGame12Items/0/TextType  text=\"Big\""));
            StandIn.Click("mGame12Items/0/toogleType/1");
            Assert.True(h.Shows("mGame12Items/0/txtOdds/0  text=\"2.1\""));
            Assert.True(h.Shows("mGame12Items/0/TextType  text=\"Small\""));
        }
    }

    [Fact]
    public void TheRowsOfEveryPageBuildTheBetListThatIsSent()
    {
        using (Harness h = AtLottery())
        {
            StandIn.Click("mGame12Items/1/toogleType/1");
            StandIn.Click("mGame12Items/1/payBet");
            Keys("2");
            // Changing tab hides the other page's rows, but their amounts are kept for the bet
            // list.
            StandIn.Click("mGameTabs/1");
            Assert.False(h.Shows("mGame12Items/1"));
            StandIn.Click("mGame11Items/0/toogleType/0");
            StandIn.Click("mGame11Items/0/payBet");
            Keys("3");
            Assert.True(h.Shows("mGame11Items/0/TextType  text=\"Odd\""));
            // 3 x 100 = 300, and 10 % off gives 270.
            Assert.True(h.Shows("mGame11Items/0/txtSubtotal  text=\"270\""));
            StandIn.Click("mGameTabs/2");
            Assert.True(h.Shows("mGame6Items/7/numsBtn  text=\"7\""));
            StandIn.Click("mGame6Items/7/payBet");
            Keys("2", "5");
            Assert.True(h.Shows("mGame6Items/7/txtOdds  text=\"9\""));
            Assert.True(h.Shows("mGame6Items/7/txtDiscount  text=\"250\""));
            // Number 7 with 25 typed: 25 x 100 = 2,500, and the discount of 250 leaves 2,250 at
            // odds 9.
            Assert.True(h.Shows("mGame6Items/7/txtSubtotal  text=\"2,250\""));
            // 2D: the rear two digits 88 have odds of their own; 5 % off
            StandIn.Click("mGameTabs/3");
            StandIn.Click("m2DTypeButtons/2");
            StandIn.Type("UIGame40Root/m2DNumInput", "88");
            StandIn.Type("UIGame40Root/m2DBetInput", "4");
            StandIn.Click("UIGame40Root/m2DAddButton");
            Assert.True(h.Shows("m2DContent/0/txtType/TYPEM  text=\"Rear\""));
            Assert.True(h.Shows("m2DContent/0/numsBtn/3/TextNum  text=\"8\""));
            Assert.True(h.Shows("m2DContent/0/txtOdds  text=\"80\""));
            // 4 x 100 = 400, and 5 % off gives 380.
            Assert.True(h.Shows("m2DContent/0/txtSubtotal  text=\"380\""));
            StandIn.Click("m2DTypeButtons/0");
            StandIn.Type("UIGame40Root/m2DNumInput", "35");
            StandIn.Type("UIGame40Root/m2DBetInput", "2");
            StandIn.Click("UIGame40Root/m2DAddButton");
            Assert.True(h.Shows("m2DContent/1/txtOdds  text=\"60\""));
            // The second 2D row (35, odds 60) is cleared, so it is left out of the send.
            StandIn.Click("m2DContent/1/btnClear");
            h.Run(0.1f);
            Assert.False(h.Shows("m2DContent/1"));
            StandIn.Click("UIGame40Root/mSendButton");
            // The list has one entry per filled row in page order, and each betJetton is the
            // amount x 100 before the discount: 2 gives 200, 3 gives 300, 25 gives 2500 and 4
            // gives 400.
            Assert.NotNull(h.Got("\"subcmd\":1,", "{\\\"betList\\\":["
                + "{\\\"countryType\\\":1,\\\"roomType\\\":10,\\\"betType\\\":804,\\\"betNumber\\\":\\\"0\\\",\\\"betJetton\\\":200,\\\"betType_2\\\":0},"
                + "{\\\"countryType\\\":1,\\\"roomType\\\":10,\\\"betType\\\":703,\\\"betNumber\\\":\\\"0\\\",\\\"betJetton\\\":300,\\\"betType_2\\\":0},"
                + "{\\\"countryType\\\":1,\\\"roomType\\\":10,\\\"betType\\\":201,\\\"betNumber\\\":\\\"7\\\",\\\"betJetton\\\":2500,\\\"betType_2\\\":0},"
                + "{\\\"countryType\\\":1,\\\"roomType\\\":10,\\\"betType\\\":5,\\\"betNumber\\\":\\\"88\\\",\\\"betJetton\\\":400,\\\"betType_2\\\":0}]}"));
            Assert.True(h.RunUntil(() => h.Shows("mTipsText  text=\"Your bets have been placed.\"")));
            h.Run(0.1f);
            // A placed bet empties the rows on both the 2D tab and the number tab.
            Assert.False(h.Shows("m2DContent/0"));
            StandIn.Click("mGameTabs/2");
            Assert.False(h.Shows("mGame6Items/7/payBet/TextNum"));
        }
    }

    [Fact]
    public void ARefusedBetKeepsTheRowsAndClearEmptiesThem()
    {
        using (Harness h = AtLottery())
        {
            StandIn.Click("mGame12Items/0/toogleType/0");
            StandIn.Click("mGame12Items/0/payBet");
            Keys("9", "9");
            StandIn.Click("UIGame40Root/mSendButton");
            // 99 x 100 = 9900 is refused as over the limit; the row keeps its amount until Clear
            // empties the amount, the type and the picked toggle.
            Assert.NotNull(h.Got("\"subcmd\":1,", "\\\"betJetton\\\":9900,"));
            Assert.True(h.RunUntil(() => h.Shows("mTipsText  text=\"The bet is over the limit.\"")));
            Assert.True(h.Shows("mGame12Items/0/payBet/TextNum  text=\"99\""));
            StandIn.Click("UIGame40Root/mClearButton");
            Assert.False(h.Shows("mGame12Items/0/payBet/TextNum"));
            Assert.False(h.Shows("mGame12Items/0/TextType"));
            Assert.False(h.Shows("mGame12Items/0/toogleType/0/Image"));
        }
    }

    [Fact]
    public void BetHistoryAndDrawDetailsBuildOnlyTheRowsInViewAsTheListScrolls()
    {
        using (Harness h = AtLottery())
        {
            StandIn.Click("UIGame40Root/mHistoryButton");
            // Bet history asks with subcmd 2, and the draw details below ask with subcmd 3, both
            // for game 40.
            Assert.NotNull(h.Got("\"subcmd\":2,", "\"gameid\":\"40\""));
            // each issue's totals, then its bets; the view is 100 high
            Assert.True(h.RunUntil(() => h.Shows("Content/0/TextIssue  text=\"20261201\"")));
            Assert.True(h.Shows("Content/0/TextReward  text=\"3,900\""));
            // At first only row 0 is built. Dragging 150 drops row 0 and builds rows 1 and 2;
            // dragging 250 builds rows 3 and 4 and drops row 2.
            Assert.False(h.Shows("Content/1"));
            StandIn.Drag("UIGame40HisBetList/mScrollRect", 0, 150);
            Assert.False(h.Shows("Content/0"));
            Assert.True(h.Shows("Content/1/TextBet  text=\"1,000\""));
            Assert.True(h.Shows("Content/2/TextNumber  text=\"7\""));
            StandIn.Drag("UIGame40HisBetList/mScrollRect", 0, 250);
            Assert.True(h.Shows("Content/3/TextIssue  text=\"20261202\""));
            Assert.True(h.Shows("Content/4/TextNumber  text=\"88\""));
            Assert.False(h.Shows("Content/2"));
            StandIn.Click("UIGame40HisBetList/mCloseButton");
            StandIn.Click("UIGame40Root/mDetailsButton");
            Assert.NotNull(h.Got("\"subcmd\":3,", "\"gameid\":\"40\""));
            Assert.True(h.RunUntil(() => h.Shows("UILotteryDetailsPage/mScrollRect/Viewport/Content/0/TextNumber  text=\"4821\"")));
            Assert.True(h.Shows("Content/0/TextPrize  text=\"1st Prize\""));
            // Draw details page the same way: after a drag of 300 the Special row 3 is built and
            // row 0 is gone.
            StandIn.Drag("UILotteryDetailsPage/mScrollRect", 0, 300);
            Assert.True(h.Shows("Content/3/TextPrize  text=\"Special\""));
            Assert.False(h.Shows("Content/0"));
        }
    }
}
