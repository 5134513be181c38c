/*
 * Checks two rules under the client: how WsNetMgr hands incoming messages to listeners, and how
 * MainRoot.ChangeCtrl treats repeated and unknown state names. Plain messages are matched by cmd.
 * For cmd 6, a match needs both the game id in the body and the subcmd.
 */
using UnityEngine;
using Xunit;

// the rules the start and the connection rest on: the dispatcher and the state changes
public class NetRulesTests
{
    [Fact]
    public void DispatcherHandsEachCmdToItsListenerAndGameMessagesByGameAndSubcmd()
    {
        using (Harness h = new Harness())
        {
            // Listeners are registered only after the connection is up, so the pushed messages
            // reach them.
            Assert.True(h.RunUntil(() => WsNetMgr.GetNetStatus() == NetConnectStatus.enConnectStatus_Connected));
            string plain = null;
            string game = null;
            string otherGame = null;
            // The listener is kept in a variable so the same delegate can be unregistered later.
            WsNetMgr.OnGetServerResponseData onServerList = info => plain = info.mString;
            WsNetMgr.RegisterResponseListener(ProtoIndexes.CMD_SERVERLIST, onServerList);
            WsNetMgr.RegisterLogicTypeResponseListener("4", 5, info => game = info.Parse<ClientProto.SC_CMD_GAME_MESSAGE>().body.privatedata);
            WsNetMgr.RegisterLogicTypeResponseListener("5", 5, info => otherGame = info.mString);
            h.Server.SendToAll("{\"cmd\":5,\"body\":{\"serverlist\":[\"a\"]}}");
            h.Server.SendToAll("{\"cmd\":6,\"subcmd\":5,\"body\":{\"gameid\":\"4\",\"privatedata\":\"{}\"}}");
            // This message is for game 5 with subcmd 6, while the game 5 listener waits for subcmd
            // 5, so it must not fire.
            h.Server.SendToAll("{\"cmd\":6,\"subcmd\":6,\"body\":{\"gameid\":\"5\",\"privatedata\":\"{}\"}}");
            Assert.True(h.RunUntil(() => plain != null && game != null, 3f));
            Assert.Equal("{}", game);
            h.Run(0.5f);
            Assert.Null(otherGame);
            // another listener's unregister leaves it; its own ends it
            WsNetMgr.UnRegisterResponseListener(ProtoIndexes.CMD_SERVERLIST, info => { });
            plain = null;
            h.Server.SendToAll("{\"cmd\":5,\"body\":{}}");
            Assert.True(h.RunUntil(() => plain != null));
            // Only unregistering the same delegate instance stops delivery.
            WsNetMgr.UnRegisterResponseListener(ProtoIndexes.CMD_SERVERLIST, onServerList);
            plain = null;
            h.Server.SendToAll("{\"cmd\":5,\"body\":{}}");
            h.Run(0.5f);
            Assert.Null(plain);
        }
    }

    [Fact]
    public void StateChangesEnterAStateOnceAndIgnoreUnknownStates()
    {
        using (Harness h = new Harness())
        {
            Assert.True(h.RunUntil(() => h.State == "CStateLogin"));
            GameObject login = StandIn.Find("UIRoot/UILogin");
            // Entering the current state again with false keeps the same UILogin object, and an
            // unknown name leaves the state alone.
            MainRoot.ChangeCtrl("CStateLogin", false);
            MainRoot.ChangeCtrl("CStateNowhere", false);
            h.Run(0.1f);
            Assert.Equal("CStateLogin", h.State);
            Assert.Same(login, StandIn.Find("UIRoot/UILogin"));
            // With true, the state is rebuilt and UILogin becomes a new object.
            MainRoot.ChangeCtrl("CStateLogin", true);
            h.Run(0.1f);
            Assert.NotSame(login, StandIn.Find("UIRoot/UILogin"));
        }
    }
}
