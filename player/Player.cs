// The Unity player's part for the program: builds the start scene (Boot and the logo page),
// steps frames at 30 a second and reads commands on standard input.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using UnityEngine;

public static class Player
{
    /// <summary>
    /// Each loop pass steps the scene by one thirtieth of a second, then sleeps to keep 30 steps
    /// per real second.
    /// </summary>
    private const float FrameSeconds = 1f / 30f;

    public const string AppIdentifier = "com.psnwer.nsp";

    /// <summary>
    /// Filled by the reader thread and drained by the main loop. A null entry marks the end of
    /// input.
    /// </summary>
    private static readonly BlockingCollection<string> mCommands = new BlockingCollection<string>();

    // what a `hold` command presses until its time is up
    private static string mHeld;

    /// <summary>
    /// Returns 0 when input ends or quit runs. Each pass releases an expired hold, runs the
    /// commands that are due, then steps one frame.
    /// </summary>
    public static int Main(string[] args)
    {
        string dataDir = Path.Combine(Directory.GetCurrentDirectory(), "player-data");
        // Stopping one short of the end keeps args[i + 1] in range. If --data appears more than
        // once, the last pair wins.
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data")
            {
                dataDir = args[i + 1];
            }
        }
        Directory.CreateDirectory(dataDir);
        StandIn.PersistentDataPath = dataDir;
        StartScene();

        // A background thread, so a ReadLine still blocked on input does not keep the process
        // alive after Main returns.
        Thread reader = new Thread(ReadInput) { IsBackground = true };
        reader.Start();

        Stopwatch clock = Stopwatch.StartNew();
        // next is when the current frame should end on the clock, and waitUntil is when commands
        // may run again.
        double next = 0;
        double waitUntil = 0;
        while (true)
        {
            // An expired hold is released before the next command, so that command sees the press
            // lifted.
            if (clock.Elapsed.TotalSeconds >= waitUntil && mHeld != null)
            {
                Report(StandIn.Release(mHeld), mHeld);
                mHeld = null;
            }
            if (clock.Elapsed.TotalSeconds >= waitUntil)
            {
                string line;
                // Commands run back to back until one asks for a wait. With click A, wait 2, click
                // B queued, A and the wait run now and B runs about two seconds later.
                while (clock.Elapsed.TotalSeconds >= waitUntil && mCommands.TryTake(out line))
                {
                    if (line == null)
                    {
                        return 0;
                    }
                    double wait;
                    if (!Command(line, out wait))
                    {
                        return 0;
                    }
                    waitUntil = clock.Elapsed.TotalSeconds + wait;
                }
            }
            StandIn.Step(FrameSeconds);
            // next grows by fixed steps, not from the clock, so a slow frame is made up by shorter
            // or skipped sleeps.
            next += FrameSeconds;
            double sleep = next - clock.Elapsed.TotalSeconds;
            if (sleep > 0)
            {
                Thread.Sleep(TimeSpan.FromSeconds(sleep));
            }
        }
    }

    /// <summary>
    /// The start scene: the objects that carry Boot and the logo page.
    /// </summary>
    public static void StartScene()
    {
        StandIn.Identifier = AppIdentifier;
        StandIn.CreateBlank("Boot", typeof(Boot));
        StandIn.CreateBlank("UILogo", typeof(UILogo));
    }

    /// <summary>
    /// Each line is trimmed and blank ones are dropped. At end of input a null is queued, so the
    /// main loop returns.
    /// </summary>
    private static void ReadInput()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length > 0)
            {
                mCommands.Add(line);
            }
        }
        mCommands.Add(null);
    }

    // Runs one command; false ends the player. `wait` asks to hold the next command back.
    private static bool Command(string line, out double wait)
    {
        wait = 0;
        // A count of 2 keeps spaces in the rest: type Panel/Name hello world gives the verb type
        // and the rest Panel/Name hello world.
        string[] parts = line.Split(' ', 2);
        string rest = parts.Length > 1 ? parts[1] : string.Empty;
        Console.WriteLine("> " + line);
        switch (parts[0])
        {
            case "screen":
                Console.WriteLine("--- screen");
                foreach (string row in StandIn.Screen())
                {
                    Console.WriteLine(row);
                }
                Console.WriteLine("--- end");
                break;
            case "click":
                Report(StandIn.Click(rest), rest);
                break;
            case "hold":
                {
                    // The last space splits the path from the seconds, so hold A B 2.5 presses A B
                    // for 2.5 seconds. With no space, the whole rest is the path and it is held
                    // for 1 second.
                    int space = rest.LastIndexOf(' ');
                    mHeld = space > 0 ? rest.Substring(0, space) : rest;
                    Report(StandIn.Press(mHeld), mHeld);
                    wait = space > 0 ? Parse(rest.Substring(space + 1)) : 1f;
                }
                break;
            case "type":
                {
                    string[] pt = rest.Split(' ', 2);
                    Report(StandIn.Type(pt[0], pt.Length > 1 ? pt[1] : string.Empty), pt[0]);
                }
                break;
            case "swipe":
                {
                    // Empty entries are dropped, so repeated spaces do not produce empty paths.
                    string[] ps = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    Report(StandIn.Swipe(ps), rest);
                }
                break;
            case "drag":
                {
                    string[] pd = rest.Split(' ');
                    // Anything other than exactly three parts is reported as not found without
                    // calling Drag. Numbers that do not parse become 0.
                    Report(pd.Length == 3 && StandIn.Drag(pd[0], Parse(pd[1]), Parse(pd[2])), pd[0]);
                }
                break;
            case "key":
                KeyCode key;
                if (Enum.TryParse(rest, true, out key))
                {
                    StandIn.Key(key);
                }
                else
                {
                    Console.WriteLine("! no key " + rest);
                }
                break;
            case "push":
                Firebase.Messaging.FirebaseMessaging.Deliver("player", "Notice", rest);
                break;
            case "wait":
                wait = Parse(rest);
                break;
            case "quit":
                return false;
            default:
                Console.WriteLine("! commands: screen, click PATH, hold PATH SECONDS, type PATH TEXT, swipe PATH PATH..., drag PATH DX DY, key KEYCODE, push TEXT, wait SECONDS, quit");
                break;
        }
        return true;
    }

    /// <summary>
    /// Invariant culture makes 0.5 parse the same under any system locale. Text that is not a
    /// number gives 0.
    /// </summary>
    private static float Parse(string s)
    {
        float v;
        return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : 0f;
    }

    private static void Report(bool ok, string path)
    {
        if (!ok)
        {
            Console.WriteLine("! not found: " + path);
        }
    }
}
