// Stands in for the game server process: runs StubServer on 127.0.0.1 and sends each line typed on stdin to every client.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = 18800;
            string scriptPath = Path.Combine(AppContext.BaseDirectory, "script.json");
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length) port = int.Parse(args[++i]);
                else if (args[i] == "--script" && i + 1 < args.Length) scriptPath = args[++i];
                else { Console.Error.WriteLine("usage: GameServer [--port N] [--script PATH]"); return 2; }
            }
            var server = new StubServer(File.ReadAllText(scriptPath), port);
            server.Logged += Console.WriteLine;
            server.Start();
            Console.WriteLine("listening on 127.0.0.1:" + server.Port);

            var quit = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
            AppDomain.CurrentDomain.ProcessExit += (s, e) => server.Stop();
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                    if (line.Length > 0) server.SendToAll(line);
                // End of input: keep serving until Ctrl+C.
            }) { IsBackground = true };
            reader.Start();
            quit.Wait();
            server.Stop();
            return 0;
        }
    }
}
