// Stands in for the native WebSocket plugin (WsNetPlugin) that WsNetMgr drives: a real ClientWebSocket, callbacks run on Tick.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class WsNetPlugin
{
    public delegate void OnWebsocketConnected(string reason);
    public delegate void OnWebsocketClosed(string reason);
    public delegate void OnWebsocketBinaryMessage(byte[] data);
    public delegate void OnWebsocketStringMessage(string msg);

    sealed class Session
    {
        public int Gen;
        public ClientWebSocket Ws = new ClientWebSocket();
        public CancellationTokenSource Cts = new CancellationTokenSource();
        public BlockingCollection<Tuple<bool, byte[]>> Outgoing = new BlockingCollection<Tuple<bool, byte[]>>();
        public volatile bool Connected;
        public int Closed; // 1 once Closed has been raised
    }

    static readonly object gate = new object();
    static readonly ConcurrentQueue<Tuple<int, Action>> mainQueue = new ConcurrentQueue<Tuple<int, Action>>();
    static Session current;
    static int generation;

    static OnWebsocketConnected onConnected;
    static OnWebsocketClosed onClosed;
    static OnWebsocketBinaryMessage onBinary;
    static OnWebsocketStringMessage onString;

    public static void SetOnWebsocketConnectedCallback(OnWebsocketConnected cb) => onConnected = cb;
    public static void SetOnWebsocketClosedCallback(OnWebsocketClosed cb) => onClosed = cb;
    public static void SetOnWebsocketBinaryMessageCallback(OnWebsocketBinaryMessage cb) => onBinary = cb;
    public static void SetOnWebsocketMessageCallback(OnWebsocketStringMessage cb) => onString = cb;

    public static bool IsConnected
    {
        get { Session s = current; return s != null && s.Connected && s.Closed == 0; }
    }

    /// <summary>Drops any previous socket silently and starts connecting to url in the background.</summary>
    public static void StartNetworkSession(string url, bool unused)
    {
        Session s;
        lock (gate)
        {
            DropLocked();
            s = new Session { Gen = ++generation };
            current = s;
        }
        Task.Run(() => Run(s, url));
    }

    /// <summary>Drops the current socket, if any, without raising callbacks.</summary>
    public static void _ConnectWebSocket()
    {
        lock (gate) DropLocked();
    }

    public static void SendStringMessageToServer(string msg) => Enqueue(false, Encoding.UTF8.GetBytes(msg ?? ""));

    public static void SendBinaryMessageToServer(byte[] data) => Enqueue(true, data ?? new byte[0]);

    /// <summary>Runs the callbacks queued by the background threads, in order, on the calling thread.</summary>
    public static void Tick()
    {
        while (mainQueue.TryDequeue(out Tuple<int, Action> item))
        {
            if (item.Item1 == Volatile.Read(ref generation)) item.Item2();
        }
    }

    static void Enqueue(bool binary, byte[] data)
    {
        Session s = current;
        if (s == null || !s.Connected || s.Closed != 0)
        {
            Console.WriteLine("WsNetPlugin: not connected, message not sent");
            return;
        }
        try { s.Outgoing.Add(Tuple.Create(binary, data)); }
        catch (InvalidOperationException) { Console.WriteLine("WsNetPlugin: not connected, message not sent"); }
    }

    static void DropLocked()
    {
        Session s = current;
        current = null;
        generation++; // anything still queued for the old socket is ignored
        if (s == null) return;
        s.Connected = false;
        s.Closed = 1;
        try { s.Cts.Cancel(); } catch (Exception) { }
        s.Outgoing.CompleteAdding();
        try { s.Ws.Abort(); s.Ws.Dispose(); } catch (Exception) { }
    }

    static void Post(Session s, Action a) => mainQueue.Enqueue(Tuple.Create(s.Gen, a));

    static void RaiseClosed(Session s, string reason)
    {
        if (Interlocked.Exchange(ref s.Closed, 1) != 0) return;
        s.Connected = false;
        s.Outgoing.CompleteAdding();
        Post(s, () => onClosed?.Invoke(reason));
    }

    static async Task Run(Session s, string url)
    {
        try
        {
            using (var timeout = CancellationTokenSource.CreateLinkedTokenSource(s.Cts.Token))
            {
                timeout.CancelAfter(10000);
                await s.Ws.ConnectAsync(new Uri(url), timeout.Token);
            }
        }
        catch (Exception e)
        {
            string reason = e is OperationCanceledException ? "connect timed out" : e.Message;
            if (e.InnerException != null) reason += ": " + e.InnerException.Message;
            Post(s, () => onConnected?.Invoke(string.IsNullOrEmpty(reason) ? "connect failed" : reason));
            return;
        }
        s.Connected = true;
        Post(s, () => onConnected?.Invoke(""));
        _ = Task.Run(() => SendLoop(s));
        await ReceiveLoop(s);
    }

    static async Task SendLoop(Session s)
    {
        try
        {
            foreach (Tuple<bool, byte[]> m in s.Outgoing.GetConsumingEnumerable(s.Cts.Token))
            {
                await s.Ws.SendAsync(new ArraySegment<byte>(m.Item2), m.Item1 ? WebSocketMessageType.Binary : WebSocketMessageType.Text, true, s.Cts.Token);
            }
        }
        catch (Exception e)
        {
            RaiseClosed(s, e.Message);
        }
    }

    static async Task ReceiveLoop(Session s)
    {
        var buffer = new byte[16 * 1024];
        var message = new MemoryStream();
        try
        {
            while (true)
            {
                WebSocketReceiveResult r = await s.Ws.ReceiveAsync(new ArraySegment<byte>(buffer), s.Cts.Token);
                if (r.MessageType == WebSocketMessageType.Close)
                {
                    string reason = !string.IsNullOrEmpty(r.CloseStatusDescription) ? r.CloseStatusDescription
                        : (r.CloseStatus?.ToString() ?? "closed by server");
                    RaiseClosed(s, reason);
                    try
                    {
                        using (var cts = new CancellationTokenSource(1000))
                            await s.Ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", cts.Token);
                    }
                    catch (Exception) { }
                    return;
                }
                message.Write(buffer, 0, r.Count);
                if (!r.EndOfMessage) continue;
                byte[] data = message.ToArray();
                message.SetLength(0);
                if (r.MessageType == WebSocketMessageType.Text)
                {
                    string text = Encoding.UTF8.GetString(data);
                    Post(s, () => onString?.Invoke(text));
                }
                else Post(s, () => onBinary?.Invoke(data));
            }
        }
        catch (Exception e)
        {
            RaiseClosed(s, string.IsNullOrEmpty(e.Message) ? "connection lost" : e.Message);
        }
    }
}
