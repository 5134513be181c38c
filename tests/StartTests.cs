/*
 * Checks the start of the client up to the login state: one connection and a pass through the
 * download state. It also checks the config address and the advert request that is sent once
 * connected.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// the start, up to the login scene
public class StartTests
{
    [Fact]
    public void StartReachesTheLoginSceneConnected()
    {
        using (Harness h = new Harness())
        {
            // Exactly one connection and the login state must both hold.
            Assert.True(h.RunUntil(() => h.Server.ConnectionCount == 1 && h.State == "CStateLogin"));
            Assert.Contains(StandIn.LogLines, l => l.Contains("ChangeCtrl  -> CStateDownload"));
            Assert.Equal("Test Mode", h.TextOf("UILogin/showTestWord"));
            // The first ip entry of the loaded JSON config is expected to be the local address.
            Assert.Equal("127.0.0.1", GameManager.GetInstance().JosnConfigData.ip_data[0].ip);
        }
    }

    [Fact]
    public void ConnectedInTheLoginStateTheAdvertIsAsked()
    {
        using (Harness h = new Harness())
        {
            // Being connected in the login state triggers a cmd 83 request carrying the app id,
            // with no user action.
            Assert.True(h.RunUntil(() => h.Server.Received.Any(m => m.Contains("\"cmd\":83"))));
            Assert.Contains("\"appId\":\"com.psnwer.nsp\"", h.Server.Received.First(m => m.Contains("\"cmd\":83")));
        }
    }
}
