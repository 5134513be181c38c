// Stand-in for the Unity engine, written from the calls the program makes: Application, Screen, PlayerPrefs, Input, SystemInfo, Debug, Resources, Ping, WWW, UnityWebRequest.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11,
        LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19, WSAPlayerARM = 20, PS4 = 25, XboxOne = 27, tvOS = 31, Switch = 32
    }
    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew,
        Hungarian, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak,
        Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hugarian = 18
    }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
    public enum TouchType { Direct, Indirect, Stylus }
    public enum DeviceType { Unknown, Handheld, Console, Desktop }
    public enum BatteryStatus { Unknown, Charging, Discharging, NotCharging, Full }
    public enum FullScreenMode { ExclusiveFullScreen, FullScreenWindow, MaximizedWindow, Windowed }
    public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32, Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36,
        Ampersand = 38, Quote = 39, LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64, LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127, Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308, LeftCommand = 310, RightCommand = 309,
        Menu = 319, Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
    }

    public static class Application
    {
        internal static string id = "com.unity.app", pdp = Path.Combine(Path.GetTempPath(), "unity-standin", "persistent");
        internal static RuntimePlatform plat = RuntimePlatform.LinuxPlayer;
        internal static SystemLanguage lang = SystemLanguage.English;
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;
        public static event LogCallback logMessageReceivedThreaded;
        public static event Action quitting;
        internal static void RaiseLog(string msg, LogType t)
        {
            logMessageReceived?.Invoke(msg, "", t);
            logMessageReceivedThreaded?.Invoke(msg, "", t);
        }

        public static string identifier => id;
        public static string productName { get; set; } = "StandIn";
        public static string companyName { get; set; } = "DefaultCompany";
        public static string version { get; set; } = "1.0";
        public static string unityVersion => "2019.4.40f1";
        public static RuntimePlatform platform => plat;
        public static SystemLanguage systemLanguage => lang;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static bool isFocused { get; internal set; } = true;
        public static bool isMobilePlatform => plat == RuntimePlatform.Android || plat == RuntimePlatform.IPhonePlayer;
        static string made;
        public static string persistentDataPath
        {
            get
            {
                var p = pdp;
                if (made != p) { try { Directory.CreateDirectory(p); made = p; } catch { } }
                return p;
            }
        }
        public static string temporaryCachePath => Path.Combine(Path.GetTempPath(), "unity-standin", "cache");
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// Unlike Unity, which opens the URL in the system browser or handler, this stub only adds
        /// it to StandIn.urls and logs it.
        /// </summary>
        public static void OpenURL(string url)
        {
            lock (StandIn.urls) StandIn.urls.Add(url);
            Debug.Log("Application.OpenURL: " + url);
        }
        public static void Quit() => Quit(0);
        /// <summary>
        /// Unlike Unity, which ends the player, this stub only sets StandIn.quit, logs the exit
        /// code and raises quitting; the process keeps running.
        /// </summary>
        public static void Quit(int exitCode)
        {
            StandIn.quit = true;
            Debug.Log("Application.Quit(" + exitCode + ")");
            quitting?.Invoke();
        }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
    }

    public static class Screen
    {
        internal static int w = 1280, h = 720;
        public static int width => w;
        public static int height => h;
        public static float dpi => 96f;
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static bool autorotateToPortrait { get; set; } = true;
        public static bool autorotateToPortraitUpsideDown { get; set; } = true;
        public static bool autorotateToLandscapeLeft { get; set; } = true;
        public static bool autorotateToLandscapeRight { get; set; } = true;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
        public static bool fullScreen { get; set; }
        public static FullScreenMode fullScreenMode { get; set; } = FullScreenMode.Windowed;
        public static Rect safeArea => new Rect(0, 0, w, h);
        public static Resolution currentResolution => new Resolution { width = w, height = h, refreshRate = 60 };
        public static Resolution[] resolutions => new[] { currentResolution };
        public static void SetResolution(int width, int height, bool fullscreen) { w = width; h = height; fullScreen = fullscreen; }
        /// <summary>
        /// The preferred refresh rate is ignored here, and currentResolution keeps reporting 60
        /// whatever value is passed.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) => SetResolution(width, height, fullscreen);
    }

    // Persisted as JSON (PlayerPrefs.json) in Application.persistentDataPath; written on each Set and on Save.
    public static class PlayerPrefs
    {
        static readonly object gate = new object();
        static Dictionary<string, object> data;
        static string loadedFrom;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
        internal static void Forget() { lock (gate) data = null; }

        static Dictionary<string, object> D
        {
            get
            {
                var p = FilePath;
                if (data != null && loadedFrom == p) return data;
                data = new Dictionary<string, object>(); loadedFrom = p;
                try
                {
                    if (File.Exists(p))
                        using (var doc = JsonDocument.Parse(File.ReadAllText(p)))
                            foreach (var kv in doc.RootElement.EnumerateObject())
                                foreach (var tv in kv.Value.EnumerateObject())
                                    data[kv.Name] = tv.Name == "int" ? tv.Value.GetInt32() : tv.Name == "float" ? (object)tv.Value.GetSingle() : tv.Value.GetString();
                }
                catch (Exception e) { Debug.LogWarning("PlayerPrefs: cannot read " + p + ": " + e.Message); }
                return data;
            }
        }

        static void Write()
        {
            var p = FilePath;
            using var ms = new MemoryStream();
            using (var w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = true }))
            {
                w.WriteStartObject();
                foreach (var kv in D)
                {
                    w.WriteStartObject(kv.Key);
                    if (kv.Value is int i) w.WriteNumber("int", i);
                    else if (kv.Value is float f) w.WriteNumber("float", f);
                    else w.WriteString("string", (string)kv.Value);
                    w.WriteEndObject();
                }
                w.WriteEndObject();
            }
            try { Directory.CreateDirectory(Path.GetDirectoryName(p)); File.WriteAllBytes(p, ms.ToArray()); }
            catch (Exception e) { Debug.LogWarning("PlayerPrefs: cannot write " + p + ": " + e.Message); }
        }

        /// <summary>
        /// Each Set writes the whole JSON file straight away, unlike Unity, which keeps changes in
        /// memory until Save or a normal quit.
        /// </summary>
        static void Set(string key, object v) { lock (gate) { D[key] = v; Write(); } }
        static object Get(string key) { lock (gate) return D.TryGetValue(key, out var v) ? v : null; }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Get(key) is int i ? i : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) => Get(key) is float f ? f : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => Get(key) is string s ? s : defaultValue;
        public static bool HasKey(string key) { lock (gate) return D.ContainsKey(key); }
        public static void DeleteKey(string key) { lock (gate) { if (D.Remove(key)) Write(); } }
        public static void DeleteAll() { lock (gate) { D.Clear(); Write(); } }
        public static void Save() { lock (gate) Write(); }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get; set; }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
        public float pressure { get; set; }
        public TouchType type { get; set; }
    }

    // Fed by the host: a key given to StandIn.Key is down during the next frame only; touches come from StandIn.Click and Swipe.
    public static class Input
    {
        static readonly object gate = new object();
        static HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static readonly List<Touch> touchList = new List<Touch>();
        internal static void Press(KeyCode k) { lock (gate) pending.Add(k); }
        internal static void NextFrame() { lock (gate) { up = down; down = pending; pending = new HashSet<KeyCode>(); } }
        internal static void Reset() { lock (gate) { pending.Clear(); down.Clear(); up.Clear(); } touchList.Clear(); mousePosition = Vector3.zero; acceleration = Vector3.zero; deviceOrientation = DeviceOrientation.Unknown; }
        static KeyCode Parse(string name) => Enum.TryParse(name.Replace(" ", ""), true, out KeyCode k) ? k : name.Length == 1 && char.IsDigit(name[0]) ? KeyCode.Alpha0 + (name[0] - '0') : KeyCode.None;

        public static bool GetKey(KeyCode key) => down.Contains(key);
        /// <summary>
        /// GetKeyDown returns the same value as GetKey. A key given to StandIn.Key stays in the
        /// down set for exactly one frame, so the two agree. In Unity, GetKey stays true for as
        /// long as the key is held.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>
        /// An unknown key name parses to KeyCode.None and gives false, unlike Unity, which throws
        /// an ArgumentException for a key name it does not know.
        /// </summary>
        public static bool GetKey(string name) => GetKey(Parse(name));
        public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
        public static bool GetKeyUp(string name) => GetKeyUp(Parse(name));
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
        /// <summary>
        /// The button and axis queries always return false or 0 whatever name is given, unlike
        /// Unity, which reads the axes set up in the Input Manager and throws for names that are
        /// not defined.
        /// </summary>
        public static bool GetButton(string name) => false;
        public static bool GetButtonDown(string name) => false;
        public static bool GetButtonUp(string name) => false;
        public static float GetAxis(string name) => 0f;
        public static float GetAxisRaw(string name) => 0f;
        public static bool anyKey => down.Count > 0;
        public static bool anyKeyDown => down.Count > 0;
        /// <summary>
        /// inputString is always empty and mouseScrollDelta is always zero. Keys given to
        /// StandIn.Key produce no typed text here.
        /// </summary>
        public static string inputString => "";
        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta => Vector2.zero;
        public static bool mousePresent => true;
        public static int touchCount => touchList.Count;
        public static Touch[] touches => touchList.ToArray();
        public static Touch GetTouch(int index) => touchList[index];
        public static bool touchSupported => true;
        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 acceleration { get; set; }
        public static DeviceOrientation deviceOrientation { get; set; }
    }

    public static class SystemInfo
    {
        static string uid;
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (uid != null) return uid;
                var p = Path.Combine(Application.persistentDataPath, "DeviceUniqueIdentifier.txt");
                try { if (File.Exists(p)) uid = File.ReadAllText(p).Trim(); } catch { }
                if (string.IsNullOrEmpty(uid)) { uid = Guid.NewGuid().ToString("N"); try { File.WriteAllText(p, uid); } catch { } }
                return uid;
            }
        }
        internal static void Forget() => uid = null;
        public static string deviceModel => "StandIn PC";
        public static string deviceName => "standin";
        public static DeviceType deviceType => DeviceType.Desktop;
        public static string operatingSystem => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
        public static string processorType => "x86_64";
        public static int processorCount => Environment.ProcessorCount;
        public static int systemMemorySize => 8192;
        public static int graphicsMemorySize => 1024;
        public static string graphicsDeviceName => "Null Device";
        /// <summary>
        /// In Unity this property is read-only and returns -1 where the battery level is unknown.
        /// This stub defaults to 1 and lets callers set it.
        /// </summary>
        public static float batteryLevel { get; set; } = 1f;
        public static BatteryStatus batteryStatus => BatteryStatus.Unknown;
        public static bool supportsVibration => false;
        public static bool supportsGyroscope => false;
        public static bool supportsAccelerometer => false;
    }

    public static class Debug
    {
        public static bool isDebugBuild => true;
        static string S(object o) => o == null ? "Null" : o.ToString();
        public static void Log(object message) => StandIn.Emit(LogType.Log, S(message));
        public static void Log(object message, Object context) => Log(message);
        public static void LogWarning(object message) => StandIn.Emit(LogType.Warning, S(message));
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogError(object message) => StandIn.Emit(LogType.Error, S(message));
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogException(Exception exception) => StandIn.Emit(LogType.Exception, exception == null ? "Null" : exception.ToString());
        public static void LogException(Exception exception, Object context) => LogException(exception);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(CultureInfo.InvariantCulture, format, args));
        public static void LogFormat(Object context, string format, params object[] args) => LogFormat(format, args);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(CultureInfo.InvariantCulture, format, args));
        public static void LogWarningFormat(Object context, string format, params object[] args) => LogWarningFormat(format, args);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(CultureInfo.InvariantCulture, format, args));
        public static void LogErrorFormat(Object context, string format, params object[] args) => LogErrorFormat(format, args);
        public static void LogAssertion(object message) => StandIn.Emit(LogType.Assert, S(message));
        public static void Assert(bool condition) { if (!condition) StandIn.Emit(LogType.Assert, "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) StandIn.Emit(LogType.Assert, "Assertion failed: " + S(message)); }
        public static void Assert(bool condition, string message) { if (!condition) StandIn.Emit(LogType.Assert, "Assertion failed: " + message); }
        public static void Assert(bool condition, object message, Object context) => Assert(condition, message);
        public static void AssertFormat(bool condition, string format, params object[] args) { if (!condition) Assert(false, string.Format(format, args)); }
        /// <summary>
        /// DrawLine, DrawRay, Break and ClearDeveloperConsole have empty bodies. Unity draws in the
        /// Scene view and, with Break, pauses the Editor.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void Break() { }
        public static void ClearDeveloperConsole() { }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        internal static void Reset() => cache.Clear();
        static readonly string[] exts = { ".json", ".txt", ".bytes", ".xml", ".csv", "" };
        static string Last(string path) { var p = path.TrimEnd('/'); int i = p.LastIndexOf('/'); return i < 0 ? p : p.Substring(i + 1); }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            var type = systemTypeInstance ?? typeof(Object);
            if (type == typeof(Object)) return (Object)Text(path) ?? Prefab(path);
            if (type == typeof(TextAsset)) return Text(path);
            if (type == typeof(GameObject)) return Prefab(path);
            if (typeof(Component).IsAssignableFrom(type)) return Prefab(path).GetComponent(type);
            if (!typeof(Object).IsAssignableFrom(type)) return null;
            return Cached(type.FullName + "|" + path, () => Blank.Asset(type, Last(path)));
        }
        static Object Cached(string key, Func<Object> make)
        {
            if (cache.TryGetValue(key, out var o) && o != null) return o;
            o = make();
            if (o != null) cache[key] = o;
            return o;
        }
        static GameObject Prefab(string path) => (GameObject)Cached("prefab|" + path, () => Blank.Prefab(path));
        static TextAsset Text(string path) => (TextAsset)Cached("text|" + path, () =>
        {
            foreach (var ext in exts)
            {
                var f = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
                if (File.Exists(f)) return new TextAsset(File.ReadAllBytes(f)) { name = Last(path) };
            }
            return null;
        });

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).OfType<T>().ToArray();
        public static Object[] LoadAll(string path) => LoadAll(path, typeof(Object));
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance != typeof(TextAsset) && systemTypeInstance != typeof(Object)) return new Object[0];
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", path ?? "");
            if (!Directory.Exists(dir)) return new Object[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Text(Path.Combine(path ?? "", Path.GetFileNameWithoutExtension(f)).Replace('\\', '/'))).Where(t => t != null).Cast<Object>().ToArray();
        }
        public static ResourceRequest LoadAsync(string path) => LoadAsync(path, typeof(Object));
        public static ResourceRequest LoadAsync<T>(string path) where T : Object => LoadAsync(path, typeof(T));
        /// <summary>
        /// The load runs at once, so the returned request is already done, unlike Unity, where an
        /// asynchronous load normally finishes on a later frame.
        /// </summary>
        public static ResourceRequest LoadAsync(string path, Type type) { var r = new ResourceRequest { loaded = Load(path, type) }; r.SetDone(); return r; }
        /// <summary>
        /// Nothing is freed in this stub: the Resources cache keeps its entries until Reset, and
        /// UnloadAsset does nothing.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => AsyncOperation.Done();
        public static void UnloadAsset(Object assetToUnload) { }
    }

    public sealed class Ping
    {
        volatile bool done;
        int ms = -1;
        public string ip { get; }
        public Ping(string address)
        {
            ip = address;
            Task.Run(async () =>
            {
                int r = -1;
                try
                {
                    using var p = new System.Net.NetworkInformation.Ping();
                    var reply = await p.SendPingAsync(address, 2000);
                    if (reply.Status == System.Net.NetworkInformation.IPStatus.Success) r = (int)reply.RoundtripTime;
                }
                catch { }
                StandIn.Post(() => { ms = r; done = true; });
            });
        }
        public bool isDone => done;
        public int time => done ? ms : -1;
        public void DestroyPing() { }
    }

    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
        public void AddBinaryData(string fieldName, byte[] contents) => AddField(fieldName, Convert.ToBase64String(contents ?? new byte[0]));
        /// <summary>
        /// The file name and MIME type are ignored, and the bytes are sent as a Base64 text field
        /// in the url-encoded body. Unity switches the form to multipart/form-data and sends the
        /// raw bytes.
        /// </summary>
        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) => AddBinaryData(fieldName, contents);
        public Dictionary<string, string> headers => new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" };
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
    }

    // Real HTTP through HttpClient, off the main thread; the result is applied on the main thread at the start of a frame.
    internal static class Http
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        internal static void Send(string url, string method, byte[] body, Dictionary<string, string> headers, Action<long, byte[], string, Dictionary<string, string>> done)
        {
            Task.Run(async () =>
            {
                long code = 0; byte[] bytes = null; string error = null; var rh = new Dictionary<string, string>();
                try
                {
                    using var req = new HttpRequestMessage(new HttpMethod(method), url);
                    if (body != null) req.Content = new ByteArrayContent(body);
                    if (headers != null)
                        foreach (var h in headers)
                            if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value) && req.Content != null) req.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                    using var resp = await client.SendAsync(req);
                    code = (int)resp.StatusCode;
                    bytes = await resp.Content.ReadAsByteArrayAsync();
                    foreach (var h in resp.Headers.Concat(resp.Content.Headers)) rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                    if (!resp.IsSuccessStatusCode) error = code + " " + resp.ReasonPhrase;
                }
                catch (Exception e) { error = e is TaskCanceledException ? "Request timeout" : (e.InnerException ?? e).Message; }
                StandIn.Post(() => done(code, bytes, error, rh));
            });
        }
        internal static string Decode(byte[] b) => b == null ? "" : b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? Encoding.UTF8.GetString(b, 3, b.Length - 3) : Encoding.UTF8.GetString(b);
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        bool done;
        byte[] data;
        string err;
        Dictionary<string, string> resp = new Dictionary<string, string>();
        public string url { get; }
        public WWW(string url) : this(url, null, null) { }
        public WWW(string url, WWWForm form) : this(url, form?.data, form?.headers) { }
        public WWW(string url, byte[] postData) : this(url, postData, null) { }
        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Http.Send(url, postData == null ? "GET" : "POST", postData, headers, (code, bytes, e, rh) => { data = bytes; err = e; resp = rh; done = true; });
        }
        public bool isDone => done;
        public string error => err;
        public string text => done ? Http.Decode(data) : "";
        public byte[] bytes => done && data != null ? data : new byte[0];
        public int bytesDownloaded => bytes.Length;
        /// <summary>
        /// progress jumps from 0 to 1 when the response arrives. No partial download progress is
        /// reported.
        /// </summary>
        public float progress => done ? 1f : 0f;
        public Dictionary<string, string> responseHeaders => resp;
        public Texture2D texture { get { var t = new Texture2D(2, 2); if (data != null) t.LoadImage(data); return t; } }
        public Texture2D textureNonReadable => texture;
        public void LoadImageIntoTexture(Texture2D tex) { if (tex != null && data != null) tex.LoadImage(data); }
        /// <summary>
        /// The returned clip is empty and is named after the URL. The downloaded bytes are not
        /// decoded into audio, unlike in Unity.
        /// </summary>
        public AudioClip GetAudioClip() => new AudioClip { name = url };
        public override bool keepWaiting => !done;
        public void Dispose() { }
        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s ?? "");
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] bytes;
        internal bool finished;
        public byte[] data => bytes ?? new byte[0];
        public string text => Http.Decode(bytes);
        public bool isDone => finished;
        public void Dispose() { }
    }
    public sealed class DownloadHandlerBuffer : DownloadHandler { }
    public sealed class DownloadHandlerTexture : DownloadHandler
    {
        public DownloadHandlerTexture() { }
        public DownloadHandlerTexture(bool readable) { }
        public Texture2D texture { get { var t = new Texture2D(2, 2); if (bytes != null) t.LoadImage(bytes); return t; } }
        public static Texture2D GetContent(UnityWebRequest www) => (www.downloadHandler as DownloadHandlerTexture)?.texture;
    }
    public class UploadHandler : IDisposable
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
        public void Dispose() { }
    }
    public sealed class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { this.data = data; } }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri) => new UnityWebRequest(uri, "GET", new DownloadHandlerTexture(), null);
        public static UnityWebRequest GetTexture(string uri, bool nonReadable) => GetTexture(uri);
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST", kHttpVerbPUT = "PUT", kHttpVerbDELETE = "DELETE", kHttpVerbHEAD = "HEAD";
        readonly Dictionary<string, string> reqHeaders = new Dictionary<string, string>();
        Dictionary<string, string> respHeaders = new Dictionary<string, string>();
        public string url { get; set; }
        public string method { get; set; } = "GET";
        public DownloadHandler downloadHandler { get; set; }
        public UploadHandler uploadHandler { get; set; }
        /// <summary>
        /// timeout is never read here. Every request uses the fixed 30-second HttpClient timeout,
        /// unlike Unity, where 0 means no timeout and a positive value aborts after that many
        /// seconds.
        /// </summary>
        public int timeout { get; set; }
        public bool disposeDownloadHandlerOnDispose { get; set; } = true;
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public long responseCode { get; private set; }
        public Result result { get; private set; } = Result.InProgress;
        public bool isNetworkError => result == Result.ConnectionError;
        public bool isHttpError => result == Result.ProtocolError;
        public float downloadProgress => isDone ? 1f : 0f;
        public float uploadProgress => isDone ? 1f : 0f;
        public ulong downloadedBytes => (ulong)(downloadHandler?.data.Length ?? 0);

        public UnityWebRequest() { }
        public UnityWebRequest(string url) { this.url = url; }
        public UnityWebRequest(string url, string method) { this.url = url; this.method = method; }
        public UnityWebRequest(string url, string method, DownloadHandler downloadHandler, UploadHandler uploadHandler) { this.url = url; this.method = method; this.downloadHandler = downloadHandler; this.uploadHandler = uploadHandler; }
        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, kHttpVerbGET, new DownloadHandlerBuffer(), null);
        public static UnityWebRequest Delete(string uri) => new UnityWebRequest(uri, kHttpVerbDELETE);
        public static UnityWebRequest Head(string uri) => new UnityWebRequest(uri, kHttpVerbHEAD);
        public static UnityWebRequest Post(string uri, string postData)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(Uri.EscapeDataString(postData ?? ""))));
            r.SetRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            return r;
        }
        public static UnityWebRequest Post(string uri, WWWForm form)
        {
            var r = new UnityWebRequest(uri, kHttpVerbPOST, new DownloadHandlerBuffer(), new UploadHandlerRaw(form?.data));
            if (form != null) foreach (var h in form.headers) r.SetRequestHeader(h.Key, h.Value);
            return r;
        }
        public static UnityWebRequest Put(string uri, string bodyData) => new UnityWebRequest(uri, kHttpVerbPUT, new DownloadHandlerBuffer(), new UploadHandlerRaw(Encoding.UTF8.GetBytes(bodyData ?? "")));
        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
        public static string UnEscapeURL(string s) => Uri.UnescapeDataString(s ?? "");
        public void SetRequestHeader(string name, string value) => reqHeaders[name] = value;
        public string GetRequestHeader(string name) => reqHeaders.TryGetValue(name, out var v) ? v : null;
        public string GetResponseHeader(string name) => respHeaders.TryGetValue(name.ToUpperInvariant(), out var v) ? v : null;
        public Dictionary<string, string> GetResponseHeaders() => respHeaders;

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            var op = new UnityWebRequestAsyncOperation { webRequest = this };
            var body = uploadHandler?.data;
            if (uploadHandler?.contentType != null && !reqHeaders.ContainsKey("Content-Type")) reqHeaders["Content-Type"] = uploadHandler.contentType;
            Http.Send(url, method, body, reqHeaders, (code, bytes, e, rh) =>
            {
                responseCode = code; respHeaders = rh; error = e;
                if (downloadHandler != null) { downloadHandler.bytes = bytes; downloadHandler.finished = true; }
                result = e == null ? Result.Success : code > 0 ? Result.ProtocolError : Result.ConnectionError;
                if (code > 0 && e != null) error = "HTTP/1.1 " + e;
                isDone = true;
                op.SetDone();
            });
            return op;
        }
        public AsyncOperation Send() => SendWebRequest();
        /// <summary>
        /// Abort and Dispose have empty bodies. A request that is in flight still completes and
        /// fills in its result and download handler, and disposeDownloadHandlerOnDispose has no
        /// effect.
        /// </summary>
        public void Abort() { }
        public void Dispose() { }
    }
}
