// Stands in for the game server's network side: a WebSocket server on 127.0.0.1, text frames, many clients; a plain GET is a live stream.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public sealed class StubServer : IDisposable
    {
        sealed class Connection
        {
            public int Id;
            public TcpClient Tcp;
            public WebSocket Ws;
            public readonly SemaphoreSlim SendLock = new SemaphoreSlim(1, 1);
            public Task Serving;
        }

        readonly object gate = new object();
        readonly ReplyScript script;
        readonly string filesRoot;
        readonly List<Connection> connections = new List<Connection>();
        readonly List<string> received = new List<string>();
        readonly List<string> log = new List<string>();
        TcpListener listener;
        int port, total;
        volatile bool running, answering = true;

        /// <summary>filesRoot: the folder whose files a plain HTTP GET gets (default: "files" beside the server).</summary>
        public StubServer(string scriptJson, int port = 0, string filesRoot = null)
        {
            script = new ReplyScript(scriptJson);
            this.port = port;
            this.filesRoot = filesRoot ?? Path.Combine(AppContext.BaseDirectory, "files");
        }

        public int Port => port;
        public bool Answering { get => answering; set => answering = value; }
        public int ConnectionCount { get { lock (gate) return connections.Count; } }
        public int TotalConnections { get { lock (gate) return total; } }
        public List<string> Received { get { lock (gate) return new List<string>(received); } }
        public List<string> Log { get { lock (gate) return new List<string>(log); } }
        public event Action<string> Logged;

        /// <summary>Starts listening; after a Stop it listens again on the same port.</summary>
        public void Start()
        {
            if (running) return;
            var l = new TcpListener(IPAddress.Loopback, port);
            l.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            l.Start();
            port = ((IPEndPoint)l.LocalEndpoint).Port;
            listener = l;
            running = true;
            Task.Run(() => AcceptLoop(l));
        }

        /// <summary>Closes every connection (close frame, then the socket) and stops listening.</summary>
        public void Stop()
        {
            if (!running) return;
            running = false;
            try { listener.Stop(); } catch (Exception) { }
            List<Connection> open;
            lock (gate) open = new List<Connection>(connections);
            foreach (Connection c in open)
            {
                try
                {
                    if (c.SendLock.Wait(500))
                        c.Ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "server stopped", CancellationToken.None).Wait(1000);
                }
                catch (Exception) { }
            }
            Task[] serving = open.Select(c => c.Serving ?? Task.CompletedTask).ToArray();
            Task.WaitAll(serving, 1500);
            foreach (Connection c in open) Drop(c);
            Task.WaitAll(serving, 1000);
        }

        public void Dispose() => Stop();

        /// <summary>Pushes a text frame to every connected client.</summary>
        public void SendToAll(string text)
        {
            AddLog("send * " + ReplyScript.Redact(text));
            List<Connection> open;
            lock (gate) open = new List<Connection>(connections);
            foreach (Connection c in open) SendAsync(c, text, false).Wait(5000);
        }

        public bool WaitFor(Func<StubServer, bool> cond, int timeoutMs)
        {
            var sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < timeoutMs)
            {
                if (cond(this)) return true;
                Thread.Sleep(10);
            }
            return cond(this);
        }

        async Task AcceptLoop(TcpListener l)
        {
            while (running)
            {
                TcpClient tcp;
                try { tcp = await l.AcceptTcpClientAsync(); }
                catch (Exception) { break; }
                var c = new Connection { Tcp = tcp };
                c.Serving = Task.Run(() => Serve(c));
            }
        }

        async Task Serve(Connection c)
        {
            bool opened = false;
            try
            {
                NetworkStream stream = c.Tcp.GetStream();
                if (!await Handshake(stream)) return;
                c.Ws = WebSocket.CreateFromStream(stream, isServer: true, subProtocol: null, keepAliveInterval: TimeSpan.Zero);
                lock (gate)
                {
                    if (!running) return;
                    c.Id = ++total;
                    connections.Add(c);
                }
                opened = true;
                AddLog("connect #" + c.Id + " from " + c.Tcp.Client.RemoteEndPoint);
                if (answering) foreach (string text in script.OnConnect()) await SendAsync(c, text, true);

                var buffer = new byte[16 * 1024];
                var message = new MemoryStream();
                while (true)
                {
                    WebSocketReceiveResult r = await c.Ws.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (r.MessageType == WebSocketMessageType.Close)
                    {
                        try
                        {
                            if (c.Ws.State == WebSocketState.CloseReceived && await c.SendLock.WaitAsync(500))
                                await c.Ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                        }
                        catch (Exception) { }
                        break;
                    }
                    message.Write(buffer, 0, r.Count);
                    if (!r.EndOfMessage) continue;
                    string text = Encoding.UTF8.GetString(message.GetBuffer(), 0, (int)message.Length);
                    message.SetLength(0);
                    await OnText(c, text);
                }
            }
            catch (Exception) { }
            finally
            {
                Drop(c);
                if (opened) AddLog("close #" + c.Id);
            }
        }

        async Task OnText(Connection c, string text)
        {
            lock (gate) received.Add(text);
            AddLog("recv #" + c.Id + " " + ReplyScript.Redact(text));
            if (!answering) return;
            foreach (string reply in script.Answer(text))
            {
                if (!answering) break;
                await SendAsync(c, reply, true);
            }
        }

        async Task SendAsync(Connection c, string text, bool log)
        {
            try
            {
                await c.SendLock.WaitAsync();
                try
                {
                    await c.Ws.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(text)), WebSocketMessageType.Text, true, CancellationToken.None);
                }
                finally { c.SendLock.Release(); }
                if (log) AddLog("send #" + c.Id + " " + ReplyScript.Redact(text));
            }
            catch (Exception) { }
        }

        void Drop(Connection c)
        {
            lock (gate) connections.Remove(c);
            try { c.Tcp.Close(); } catch (Exception) { }
        }

        // The HTTP upgrade: read the request head, answer 101 with Sec-WebSocket-Accept. A plain GET gets a file of the
        // files folder, or else is a live stream asked for by the media player stand-in: answered 200 (no frames) and logged.
        async Task<bool> Handshake(NetworkStream stream)
        {
            var head = new StringBuilder();
            var one = new byte[1];
            using (var cts = new CancellationTokenSource(5000))
            {
                while (!head.ToString().EndsWith("\r\n\r\n"))
                {
                    if (head.Length > 16 * 1024 || await stream.ReadAsync(one, 0, 1, cts.Token) == 0) return false;
                    head.Append((char)one[0]);
                }
            }
            string key = null;
            bool upgrade = false;
            foreach (string line in head.ToString().Split("\r\n"))
            {
                int colon = line.IndexOf(':');
                if (colon <= 0) continue;
                string name = line.Substring(0, colon).Trim(), value = line.Substring(colon + 1).Trim();
                if (name.Equals("Sec-WebSocket-Key", StringComparison.OrdinalIgnoreCase)) key = value;
                if (name.Equals("Upgrade", StringComparison.OrdinalIgnoreCase) && value.Equals("websocket", StringComparison.OrdinalIgnoreCase)) upgrade = true;
            }
            string answer;
            if (head.ToString().StartsWith("GET ") && !upgrade)
            {
                // a file of the files folder (the games' bundles), else a live stream asked for by the media player stand-in
                if (await ServeFile(stream, head.ToString().Split(' ')[1])) return false;
                AddLog("stream " + head.ToString().Split("\r\n")[0]);
                answer = "HTTP/1.1 200 OK\r\nContent-Type: video/mp2t\r\nConnection: close\r\nContent-Length: 0\r\n\r\n";
            }
            else if (!head.ToString().StartsWith("GET ") || !upgrade || string.IsNullOrEmpty(key))
                answer = "HTTP/1.1 400 Bad Request\r\nConnection: close\r\nContent-Length: 0\r\n\r\n";
            else
            {
                string accept = Convert.ToBase64String(SHA1.HashData(Encoding.ASCII.GetBytes(key + "258EAFA5-E914-47DA-95CA-C5AB0DC85B11")));
                answer = "HTTP/1.1 101 Switching Protocols\r\nUpgrade: websocket\r\nConnection: Upgrade\r\nSec-WebSocket-Accept: " + accept + "\r\n\r\n";
            }
            byte[] bytes = Encoding.ASCII.GetBytes(answer);
            await stream.WriteAsync(bytes, 0, bytes.Length);
            return answer.StartsWith("HTTP/1.1 101");
        }

        // The file at the request's path under the files folder; false (nothing sent) when there is none.
        async Task<bool> ServeFile(NetworkStream stream, string target)
        {
            string rel = Uri.UnescapeDataString(target.Split('?')[0]).TrimStart('/');
            string full = Path.GetFullPath(Path.Combine(filesRoot, rel));
            if (!full.StartsWith(Path.GetFullPath(filesRoot)) || !File.Exists(full)) return false;
            byte[] body = File.ReadAllBytes(full);
            byte[] headBytes = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            await stream.WriteAsync(headBytes, 0, headBytes.Length);
            await stream.WriteAsync(body, 0, body.Length);
            AddLog("http GET /" + rel + " 200");
            return true;
        }

        void AddLog(string line)
        {
            lock (gate) log.Add(line);
            Logged?.Invoke(line);
        }
    }
}
