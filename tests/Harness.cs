// Test helper: the program's start (the player's start scene) against the game server stand-in, in-process.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using GameServer;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test builds one of these and disposes it. The program's static state is shared by the
/// whole process, so tests in this assembly run one at a time.
/// </summary>
public sealed class Harness : IDisposable
{
    /// <summary>
    /// Game time per step is 1/30 s, so Run(1f) steps about 30 frames.
    /// </summary>
    public const float Frame = 1f / 30f;

    public readonly StubServer Server;

    private readonly string data;

    public Harness(string script = null)
    {
        // With no script the default script.json is used; a named script is read from the scripts
        // folder.
        string scriptText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, script == null ? "script.json" : "scripts/" + script));
        Server = new StubServer(scriptText);
        Server.Start();

        StandIn.Reset();
        DG.Tweening.DOTween.Clear();
        Firebase.Messaging.FirebaseMessaging.Reset();
        WsNetPlugin._ConnectWebSocket();
        ResetStatics();
        // Each harness gets its own data folder, so saved files never carry over between tests.
        // Dispose deletes it.
        data = Path.Combine(Path.GetTempPath(), "program-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        StandIn.PersistentDataPath = data;

        // the program's own IP-config data file, pointed at this server's port
        string config = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources/Config/IPConfig.json"));
        // Every "18800" in the config text becomes this server's port. The file sits in the shared
        // base folder, which is one more reason tests cannot overlap.
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "Resources/Config/IPConfig.test.json"), config.Replace("18800", Server.Port.ToString()));
        Global.DefaultIPPortJsonFilePath = "Config/IPConfig.test";
        // the media player stand-in's setting: the live streams come from this server
        File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "ump.json"), "{ \"streamServer\": \"http://localhost:" + Server.Port + "\" }");

        // The scene starts last, after the statics, the data folder and both config files are in
        // place.
        Player.StartScene();
    }

    /// <summary>Quits and starts the program again on the same data (PlayerPrefs stay).</summary>
    public void Restart()
    {
        WsNetPlugin._ConnectWebSocket();
        StandIn.Reset();
        ResetStatics();
        Player.StartScene();
    }

    // the program's static classes keep their state for the whole process: put back what a fresh start has
    private static void ResetStatics()
    {
        Set(typeof(WsNetMgr), "ip", string.Empty);
        Set(typeof(WsNetMgr), "port", 0);
        Set(typeof(WsNetMgr), "mIsReconnecting", false);
        Set(typeof(WsNetMgr), "mNetIsInit", false);
        Set(typeof(WsNetMgr), "mCurNetStatus", NetConnectStatus.enConnectStatus_DisConnected);
        Set(typeof(WsNetMgr), "lastGetHeartBeatTime", -1f);
        Set(typeof(WsNetMgr), "lastSendHeartBeatTime", -1f);
        Set(typeof(WsNetMgr), "myReconnectTime", 0);
        Set(typeof(WsNetMgr), "myReconnectInterval", -1f);
        Set(typeof(WsNetMgr), "reconnectShadowOutTime", 0f);
        Set(typeof(WsNetMgr), "isSending", false);
        Set(typeof(WsNetMgr), "mActiveSeqGetter", null);
        Set(typeof(WsNetMgr), "mOnSocketConnList", null);
        Set(typeof(WsNetMgr), "mOnSocketDisconnList", null);
        Set(typeof(MainRoot), "mCurState", null);
        Set(typeof(MLPanelMgr), "mOpenOrder", new System.Collections.Generic.List<string>());
        Set(typeof(LoginManager), "isGetAdUrl", false);
        UIQuickSeatPage.sTableLimitIndex = UIQuickSeatPage.sPlayerLimitIndex = UIQuickSeatPage.sSpeedLimitIndex = 0;
    }

    private static void Set(Type type, string name, object value)
    {
        // GetField returns null for a renamed or missing field, so a renamed field fails the
        // harness here with a NullReferenceException.
        type.GetField(name, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, value);
    }

    /// <summary>Steps frames (letting the network threads run) for the given game time.</summary>
    public void Run(float seconds)
    {
        for (float t = 0; t < seconds; t += Frame)
        {
            StandIn.Step(Frame);
            // Game time is simulated, but the network threads need real time to deliver messages;
            // 3 ms per frame gives them that.
            Thread.Sleep(3);
        }
    }

    /// <summary>Steps frames until cond holds; false when maxSeconds of game time pass first.</summary>
    public bool RunUntil(Func<bool> cond, float maxSeconds = 10f)
    {
        for (float t = 0; t < maxSeconds; t += Frame)
        {
            // The condition is checked before each step. Then once more after the loop, so a
            // condition met on the last frame still counts.
            if (cond())
            {
                return true;
            }
            StandIn.Step(Frame);
            Thread.Sleep(3);
        }
        return cond();
    }

    public string State
    {
        get { return MainRoot.GetCurGameState(); }
    }

    public string TextOf(string path)
    {
        GameObject go = StandIn.Find(path);
        return go == null ? null : go.GetComponent<UnityEngine.UI.Text>().text;
    }

    /// <summary>Start, then log in through the login page with the default script.</summary>
    public void LogIn(string account = "alice", string password = "secret")
    {
        TypeLogin(account, password);
        Xunit.Assert.True(RunUntil(() => State == "CStateHome"));
    }

    /// <summary>Steps frames until the login scene is up and connected.</summary>
    public void WaitLoginScreen()
    {
        Xunit.Assert.True(RunUntil(() => State == "CStateLogin" && WsNetMgr.GetNetStatus() == NetConnectStatus.enConnectStatus_Connected));
    }

    /// <summary>Once connected in the login state, types the account and password and clicks login.</summary>
    public void TypeLogin(string account, string password)
    {
        WaitLoginScreen();
        StandIn.Type("UILoginPage/mAccountInput", account);
        StandIn.Type("UILoginPage/mPasswordInput", password);
        StandIn.Click("UILoginPage/mLoginButton");
    }

    /// <summary>Steps frames until the server gets a request containing all the given parts.</summary>
    public string Got(params string[] parts)
    {
        string found = null;
        // Every part must appear somewhere in one request, in any order. The first such request is
        // returned, or null when none comes.
        Predicate<string> match = m => System.Array.TrueForAll(parts, m.Contains);
        if (!RunUntil(() => (found = Server.Received.Find(match)) != null, 5f))
        {
            // a busy machine: what was sent may still be on its way
            Server.WaitFor(s => (found = s.Received.Find(match)) != null, 5000);
        }
        return found;
    }

    public bool Shows(string text)
    {
        // This is a substring match on any screen line. A trailing space, as in
        // "mPlayerLimitTapBar/0 ", keeps "/0" from also matching "/01".
        return StandIn.Screen().Exists(l => l.Contains(text));
    }

    public void Dispose()
    {
        WsNetPlugin._ConnectWebSocket();
        // The server is stopped before the data folder is deleted.
        Server.Stop();
        StandIn.Reset();
        Directory.Delete(data, true);
    }
}
