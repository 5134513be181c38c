// Stands in for the Universal Media Player plug-in (UMP) that UMPlayer wraps: only the members UMPlayer and UMPDebugger
// call. A player takes the stream address (DataSource) and, on Play, opens it from the stream server that its setting
// names (the data file ump.json beside the program: this machine's game server stand-in), asking for the address's path
// over HTTP; it reports Opening, then Playing (the given objects' RawImage shows a frame named after the address) or
// EncounteredError, and Stopped, through PlayerManagerEvents, on the main thread (a coroutine of the given MonoBehaviour).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace UMP
{
    public interface IUMPMedia { }

    public interface IMediaListener { }

    public class TrackInfo { }

    public class PlayerManagerAudios { }

    public enum LogLevels { Debug, Error, Warning }

    public class PlayerManagerEvents
    {
        public event Action PlayerOpeningListener;
        public event Action PlayerPlayingListener;
        public event Action PlayerStoppedListener;
        public event Action PlayerEncounteredErrorListener;

        public void CopyEvents(PlayerManagerEvents other)
        {
            PlayerOpeningListener = other.PlayerOpeningListener;
            PlayerPlayingListener = other.PlayerPlayingListener;
            PlayerStoppedListener = other.PlayerStoppedListener;
            PlayerEncounteredErrorListener = other.PlayerEncounteredErrorListener;
        }

        internal void Opening() => PlayerOpeningListener?.Invoke();
        internal void Playing() => PlayerPlayingListener?.Invoke();
        internal void Stopped() => PlayerStoppedListener?.Invoke();
        internal void EncounteredError() => PlayerEncounteredErrorListener?.Invoke();
    }

    public class UMPSettings
    {
        public enum Target { Win, Mac, Linux, iOS, Android }

        public static Target SettingsTarget()
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android: return Target.Android;
                case RuntimePlatform.IPhonePlayer: return Target.iOS;
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.OSXEditor: return Target.Mac;
                case RuntimePlatform.LinuxPlayer:
                case RuntimePlatform.LinuxEditor: return Target.Linux;
                default: return Target.Win;
            }
        }

        // The setting: the stream server that addresses are played from ({"streamServer": "http://HOST:PORT"}).
        internal static string StreamServer()
        {
            string file = Path.Combine(AppContext.BaseDirectory, "ump.json");
            if (!File.Exists(file)) return null;
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
            return doc.RootElement.TryGetProperty("streamServer", out JsonElement e) ? e.GetString() : null;
        }
    }

    public interface IUMediaPlayer
    {
        GameObject[] GameObjects { get; set; }
        PlayerManagerEvents EventManager { get; }
        IUMPMedia Media { get; }
        PlayerManagerAudios AudioManager { get; }
        object PlatformPlayer { get; }
        void AddMediaListener(IMediaListener listener);
        void RemoveMediaListener(IMediaListener listener);
        void Prepare();
        bool Play();
        void Pause();
        void Stop(bool resetTexture);
        void Release();
        string DataSource { get; set; }
        bool IsPlaying { get; }
        bool IsPreparedToPlay { get; }
        bool IsPreparing { get; }
        string GetFormattedLength(bool detail);
        float FrameRate { get; }
        int FramesCounter { get; }
        byte[] FramePixels { get; }
        long Time { get; set; }
        float Position { get; set; }
        float PlaybackRate { get; set; }
        int Volume { get; set; }
        bool Mute { get; set; }
        int Width { get; }
        int Height { get; }
        long Length { get; }
    }

    public interface IUMControlsManager
    {
        TrackInfo[] AudioTracks { get; }
        TrackInfo AudioTrack { get; set; }
    }

    public interface IUMEventsManager
    {
        TrackInfo[] SubtitleTracks { get; }
        TrackInfo SubtitleTrack { get; set; }
        bool PrepareFor(Uri sourceURI);
    }

    public class AbstractUMPMediaDesktop : IUMPMedia { public AbstractUMPMediaDesktop(object owner) { } }
    public class AbstractUMPMediaiOS : IUMPMedia { public AbstractUMPMediaiOS(object owner) { } }
    public class AbstractUMPMediaAndroid : IUMPMedia { public AbstractUMPMediaAndroid(object owner) { } }

    public class UMPlayerDesktopImplementation : StandInMediaPlayer
    {
        public UMPlayerDesktopImplementation(MonoBehaviour mono, GameObject[] gos, AbstractUMPMediaDesktop media) : base(mono, gos, media) { }

        public string GetLastMessage() => TakeMessage();
        public int GetLastMessageLevel() => lastLevel;
    }

    public class UMPlayeriOSImplementation : StandInMediaPlayer
    {
        public UMPlayeriOSImplementation(MonoBehaviour mono, GameObject[] gos, AbstractUMPMediaiOS media) : base(mono, gos, media) { }
    }

    public class UMPlayerAndroidImplementation : StandInMediaPlayer
    {
        public UMPlayerAndroidImplementation(MonoBehaviour mono, GameObject[] gos, AbstractUMPMediaAndroid media) : base(mono, gos, media) { }
    }

    /// <summary>The platform players' common part: opens the address from the stream server of the setting.</summary>
    public abstract class StandInMediaPlayer : IUMediaPlayer
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(3) };

        readonly MonoBehaviour mono;
        readonly List<IMediaListener> listeners = new List<IMediaListener>();
        readonly Queue<string> messages = new Queue<string>();
        internal int lastLevel;
        Coroutine opening;
        int generation;

        protected StandInMediaPlayer(MonoBehaviour mono, GameObject[] gos, IUMPMedia media)
        {
            this.mono = mono;
            GameObjects = gos;
            Media = media;
        }

        public GameObject[] GameObjects { get; set; }
        public PlayerManagerEvents EventManager { get; } = new PlayerManagerEvents();
        public IUMPMedia Media { get; }
        public PlayerManagerAudios AudioManager { get; } = new PlayerManagerAudios();
        public object PlatformPlayer => this;
        public void AddMediaListener(IMediaListener listener) => listeners.Add(listener);
        public void RemoveMediaListener(IMediaListener listener) => listeners.Remove(listener);
        public string DataSource { get; set; }
        public bool IsPlaying { get; private set; }
        public bool IsPreparedToPlay => IsPlaying;
        public bool IsPreparing => opening != null;
        /// <summary>
        /// The formatted length, frame counter, frame pixels and length are fixed values (zeros or
        /// empty) in this stub. The real player reports them from the media it plays.
        /// </summary>
        public string GetFormattedLength(bool detail) => "00:00:00";
        public float FrameRate => IsPlaying ? 25f : 0f;
        public int FramesCounter => 0;
        public byte[] FramePixels => new byte[0];
        public long Time { get; set; }
        public float Position { get; set; }
        public float PlaybackRate { get; set; } = 1f;
        public int Volume { get; set; } = 100;
        public bool Mute { get; set; }
        /// <summary>
        /// Width and height are fixed at 1280 by 720 while playing, not read from the video as the
        /// real player does.
        /// </summary>
        public int Width => IsPlaying ? 1280 : 0;
        public int Height => IsPlaying ? 720 : 0;
        public long Length => 0;

        /// <summary>The stand-in opens the stream on Play.</summary>
        public void Prepare() { }

        /// <summary>
        /// Play here asks the stream server named in ump.json for the address's path over HTTP,
        /// then shows a blank 1280 by 720 texture named after the address. The real player opens
        /// and decodes the media itself. This stub also returns true even when opening later fails.
        /// </summary>
        public bool Play()
        {
            if (IsPlaying || opening != null) return true;
            opening = mono.StartCoroutine(Open(++generation, DataSource));
            return true;
        }

        /// <summary>
        /// Pause does nothing in this stub, where the real player pauses playback.
        /// </summary>
        public void Pause() { }

        public void Stop(bool resetTexture)
        {
            generation++;
            if (opening != null && mono != null) mono.StopCoroutine(opening);
            opening = null;
            bool was = IsPlaying;
            IsPlaying = false;
            if (resetTexture) ShowFrame(null);
            if (was) { Log(0, "stopped " + DataSource); EventManager.Stopped(); }
        }

        public void Release() => Stop(true);

        IEnumerator Open(int gen, string address)
        {
            Log(0, "opening " + address);
            EventManager.Opening();
            string server = UMPSettings.StreamServer();
            Task<HttpResponseMessage> get = null;
            if (Uri.TryCreate(address, UriKind.Absolute, out Uri uri) && !string.IsNullOrEmpty(server))
                get = http.GetAsync(server.TrimEnd('/') + uri.AbsolutePath, HttpCompletionOption.ResponseHeadersRead);
            while (get != null && !get.IsCompleted) yield return null;
            if (gen != generation) yield break;
            opening = null;
            if (get == null || get.IsFaulted || get.IsCanceled || !get.Result.IsSuccessStatusCode)
            {
                Log(3, "cannot open " + address);
                EventManager.EncounteredError();
                yield break;
            }
            IsPlaying = true;
            ShowFrame(address);
            Log(0, "playing " + address);
            EventManager.Playing();
        }

        // The video goes to the RawImage of the player's objects.
        void ShowFrame(string address)
        {
            if (GameObjects == null) return;
            foreach (GameObject go in GameObjects)
            {
                RawImage image = go != null ? go.GetComponent<RawImage>() : null;
                if (image != null) image.texture = address == null ? null : new Texture2D(1280, 720) { name = address };
            }
        }

        void Log(int level, string message)
        {
            lastLevel = level;
            messages.Enqueue(message);
        }

        internal string TakeMessage() => messages.Count > 0 ? messages.Dequeue() : null;
    }
}
