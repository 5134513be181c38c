/*
 * Checks how the client keeps its server connection. The areas covered are heartbeats in the login
 * state, the loading page and a reconnect when the server falls silent, the return to login when
 * reconnects fail, the timeout after a long time in the background, and the ping indicator.
 * Server.Answering, Stop and Start control the server side, while Run and RunUntil move the
 * client's time forward.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// keeping the connection
public class ConnectionTests
{
    private static int Heartbeats(Harness h, string body)
    {
        // Counts cmd 3 messages whose text holds the given fragment, so heartbeats sent with other
        // state values are not counted.
        return h.Server.Received.Count(m => m.StartsWith("{\"cmd\":3,") && m.Contains(body));
    }

    [Fact]
    public void HeartbeatEveryTwoAndAHalfSecondsInTheLoginState()
    {
        using (Harness h = new Harness())
        {
            // The first login-state heartbeat carries logicSeq -1000 and isInRoom 0.
            Assert.True(h.RunUntil(() => Heartbeats(h, "\"logicSeq\":-1000,\"isInRoom\":0") == 1));
            int before = 1;
            // At one heartbeat every 2.5 s, another 5.1 s gives 5.1 / 2.5 = 2.04, so two more
            // heartbeats, three in all.
            h.Run(5.1f);
            Assert.True(h.Server.WaitFor(s => Heartbeats(h, "\"logicSeq\":-1000,\"isInRoom\":0") == before + 2, 2000));
        }
    }

    [Fact]
    public void SilentServerOutsideLoginShowsLoadingThenReconnects()
    {
        using (Harness h = new Harness())
        {
            h.LogIn();
            h.Server.Answering = false;
            // five seconds without an answer: the loading page, and a reconnect begins
            Assert.True(h.RunUntil(() => MLPanelMgr.IsOpen(MLPanelMgr.Loading), 8f));
            Assert.Contains(StandIn.LogLines, l => l.Contains("StartReconnect:True"));
            h.Server.Answering = true;
            // a new connection, the reconnect login and its answer: the home state stays and loading closes
            Assert.True(h.RunUntil(() => h.Server.TotalConnections == 2 && !MLPanelMgr.IsOpen(MLPanelMgr.Loading), 8f));
            // The reconnect logs in again with cmd 7, carrying the same player id.
            Assert.True(h.Server.WaitFor(s => s.Received.Exists(m => m.Contains("\"cmd\":7,") && m.Contains("\"playerId\":\"10001\"")), 2000));
            // Four seconds later the client is still in the home state.
            h.Run(4f);
            Assert.Equal("CStateHome", h.State);
        }
    }

    [Fact]
    public void ThreeFailedReconnectsGoBackToLoginWhichConnectsWhenTheServerIsBack()
    {
        using (Harness h = new Harness())
        {
            h.LogIn();
            h.Server.Stop();
            Assert.True(h.RunUntil(() => MLPanelMgr.IsOpen(MLPanelMgr.Loading), 8f));
            // With the server stopped, every reconnect fails, and within 20 s the client is back
            // in the login state with loading closed.
            Assert.True(h.RunUntil(() => h.State == "CStateLogin", 20f));
            Assert.False(MLPanelMgr.IsOpen(MLPanelMgr.Loading));
            // the reason stays up while the login scene tries again
            Assert.True(h.RunUntil(() => h.Shows("Connection lost, please log in again."), 5f));
            h.Run(7f);
            Assert.True(h.Shows("Connection lost, please log in again."));
            h.Server.Start();
            StandIn.Click("UIMessageBoxPage/mOkButton");
            h.LogIn();
            // Only the first connection and this login reach the server, because the stopped
            // server accepted none of the reconnects.
            Assert.Equal(2, h.Server.TotalConnections);
        }
    }

    [Fact]
    public void LongAbsenceShowsTheWaitPageThenTheLoginWithTheTimeout()
    {
        using (Harness h = new Harness())
        {
            h.LogIn();
            // Waits until the login's cmd 46 exchange is done and the login wait page has closed,
            // so the time in the background starts from a settled home state.
            Assert.True(h.RunUntil(() => h.Server.Received.Exists(m => m.Contains("\"cmd\":46")) && !MLPanelMgr.IsOpen(MLPanelMgr.LoginWait)));
            // 201 s in the background opens the Wait page at once. It then leads to the login
            // state with the timeout message, which is still up a second later.
            StandIn.Background(201f);
            Assert.True(MLPanelMgr.IsOpen(MLPanelMgr.Wait));
            Assert.True(h.RunUntil(() => h.State == "CStateLogin", 5f));
            Assert.True(h.RunUntil(() => h.Shows("The network timed out, please log in again."), 5f));
            h.Run(1f);
            Assert.True(h.Shows("The network timed out, please log in again."));
        }
    }

    [Fact]
    public void NetPingShowsTheLevelOfTheConfiguredAddress()
    {
        using (Harness h = new Harness())
        {
            h.LogIn();
            UINetPing ping = StandIn.Find("UILobbyForVerticalReal/mNetPing").GetComponent<UINetPing>();
            // The ping reads the configured address, and its indicator reaches sprite 4 of its
            // array with a ping of zero or more.
            Assert.Equal("127.0.0.1", ping.mCurIp);
            Assert.True(h.RunUntil(() => h.Shows("mNetPing/mNetImage  sprite=mSpriteArray4"), 5f));
            Assert.True(ping.mCurPing >= 0);
        }
    }
}
