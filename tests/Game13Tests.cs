/*
 * Opens Sicbo from the lobby carousel and clicks the record button, which asks for the dice
 * history with subcmd 13. The history fills two road maps, each in a landscape and a portrait
 * form. Closing the record then returns to the table with its record button.
 */
using UnityEngine;
using Xunit;

// Sicbo (game 13): the road map (numbergames.json)
public class Game13Tests
{
    [Fact]
    public void TheRecordButtonFillsTheRoadMapsFromTheDiceHistoryAndCloseReturnsToTheTable()
    {
        using (Harness h = new Harness("numbergames.json"))
        {
            h.LogIn();
            h.Run(0.2f);
            // not the centre game: the first click turns the carousel to it
            StandIn.Click("mLoopView/13");
            h.Run(1f);
            StandIn.Click("mLoopView/13");
            Assert.True(h.RunUntil(() => h.Shows("UIGame13Root/mRecordButton")));
            h.Run(0.1f);
            Assert.False(h.Shows("UIGame13Root/mDataRecord"));
            StandIn.Click("UIGame13Root/mRecordButton");
            Assert.NotNull(h.Got("\"subcmd\":13,", "\"gameid\":\"13\""));
            // cell (row, column) is child column * 6 + row; odd/even: even blue, odd red; big/small: under 11 red
            Assert.True(h.RunUntil(() => h.Shows("mKuangkuangRoot/child0/Text  text=\"9\"")));
            // By the rule above, child7 is row 1 of column 1 (1 * 6 + 1) and child19 is row 1 of
            // column 3. The blue 4 puts mKuangkuang as odd/even, and the blue 15 at child19 puts
            // mQuanQuan as big/small.
            Assert.True(h.Shows("mKuangkuangRoot/child0/Image  sprite=mKuangKuangRed"));
            Assert.True(h.Shows("mKuangkuangRoot/child7/Text  text=\"4\""));
            Assert.True(h.Shows("mKuangkuangRoot/child7/Image  sprite=mKuangKuangBlue"));
            Assert.True(h.Shows("mKuangkuangRootV/child13/Text  text=\"15\""));
            Assert.True(h.Shows("mQuanQuanRoot/child12/Image  sprite=mQuanQuanRed"));
            Assert.True(h.Shows("mQuanQuanRoot/child19/Text  text=\"15\""));
            Assert.True(h.Shows("mQuanQuanRootV/child19/Image  sprite=mQuanQuanBlue"));
            // child1 shows nothing, and the history list stays hidden.
            Assert.False(h.Shows("mKuangkuangRoot/child1/"));
            Assert.False(h.Shows("mDataRecord/m_history"));
            StandIn.Click("mDataRecord/m_close");
            Assert.False(h.Shows("UIGame13Root/mDataRecord"));
            Assert.True(h.Shows("UIGame13Root/mRecordButton"));
        }
    }
}
