/*
 * Drives the slot hall through the harness and the nostrumgems.json script. Tile 25 in the lobby
 * carousel opens that game's machine list, and each test then joins or views a machine and checks
 * the messages sent to the scripted server. OpenMachineList is the shared entry: it takes the
 * first-time path with login and the download prompt, or a single tap when the hall is already
 * open.
 */
using UnityEngine;
using Xunit;

// Nostrum Gems from the slot hall: the machine list, join or view a machine
public class Game25Tests
{
    private const string Tile = "UIRoomSlotMachine/m_DragonScroll/Viewport/Content/25";
    private const string List = "UIRoom25Page/mContent/";

    /// <summary>
    /// Counts sent messages that start with cmd 10, the message a join or view sends, so a test can
    /// prove that a click sent none.
    /// </summary>
    private static int Entries(Harness h)
    {
        return h.Server.Received.FindAll(m => m.StartsWith("{\"cmd\":10,")).Count;
    }

    // the hall from the lobby; the first tap on tile 25 brings it to the centre, the second opens the machine list
    // (the first time after its download)
    private static void OpenMachineList(Harness h, bool hallOpen)
    {
        // Only the first visit logs in and meets the download prompt; on later visits the hall is
        // open with the tile already centred, so one tap opens the list.
        if (!hallOpen)
        {
            h.LogIn();
            h.Run(0.5f);
            StandIn.Click("mLoopView/17");
            Assert.True(h.RunUntil(() => h.Shows(Tile + "/m_TotalPlayerText  text=\"2\"")));
            StandIn.Click(Tile);
            h.Run(1f);
            StandIn.Click(Tile);
            Assert.True(h.Shows("mContentText  text=\"This game needs a download first. Download it now?\""));
            StandIn.Click("UIMessageBoxPage/mOkButton");
        }
        else
        {
            StandIn.Click(Tile);
        }
        // Both paths must end with the subcmd 100 request for game 25 and with the list showing
        // machine 253.
        Assert.NotNull(h.Got("\"subcmd\":100,", "\"gameid\":\"25\""));
        Assert.True(h.RunUntil(() => h.Shows(List + "253/mNoText  text=\"253\"")));
    }

    [Fact]
    public void HallTileOpensTheServersMachinesAndJoinEntersAFreeOne()
    {
        using (Harness h = new Harness("nostrumgems.json"))
        {
            OpenMachineList(h, false);
            // Machine 251 has an empty name, so it is free and shows no view button.
            Assert.True(h.Shows(List + "251/mNameText  text=\"\""));
            Assert.False(h.Shows(List + "251/mViewButton"));
            Assert.True(h.Shows(List + "252/mNameText  text=\"dora\""));
            StandIn.Click(List + "251/mJoinButton");
            Assert.NotNull(h.Got("{\"cmd\":10,", "{\"gameid\":\"25\",\"roomid\":\"251\",\"takeInJetton\":-1}"));
            Assert.True(h.RunUntil(() => StandIn.Find("UIGame25Root") != null));
            Assert.Equal("CStateGame", h.State);
            Assert.Null(StandIn.Find("UIRoom25Page"));
        }
    }

    [Fact]
    public void AnOccupiedMachineIsViewedNotJoinedAndBackReturnsToTheHall()
    {
        using (Harness h = new Harness("nostrumgems.json"))
        {
            OpenMachineList(h, false);
            StandIn.Click("UIRoom25Page/mBackButton");
            h.Run(0.1f);
            Assert.Null(StandIn.Find("UIRoom25Page"));
            Assert.True(h.Shows(Tile + "/m_TotalPlayerText  text=\"2\""));
            OpenMachineList(h, true);
            StandIn.Click(List + "252/mJoinButton");
            h.Run(0.5f);
            // Join on the occupied machine 252 must send nothing; only its view button enters.
            Assert.Equal(0, Entries(h));
            StandIn.Click(List + "252/mViewButton");
            Assert.NotNull(h.Got("{\"cmd\":10,", "\"roomid\":\"252\""));
            Assert.True(h.RunUntil(() => StandIn.Find("UIGame25Root") != null));
        }
    }
}
