// Stand-in for the Unity engine, written from the calls the program makes: the host's side (frame loop, input, screen dump) — not a Unity API.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class StandIn
    {
        internal static readonly List<string> urls = new List<string>();
        internal static bool quit;
        static readonly List<string> lines = new List<string>();
        static readonly object logGate = new object();
        static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
        // a finger on the screen: one step a frame (its touch phase and the pointer events it brings), run before Update
        static readonly Queue<KeyValuePair<TouchPhase, Action>> touches = new Queue<KeyValuePair<TouchPhase, Action>>();
        [ThreadStatic] static bool inLogHandler;
        const int MaxLogLines = 5000;

        public static event Action FrameHook;
        public static event Action<string> Logged;

        // ---- host settings ----
        public static string Identifier { get => Application.id; set => Application.id = value ?? ""; }
        public static RuntimePlatform Platform { get => Application.plat; set => Application.plat = value; }
        public static string PersistentDataPath { get => Application.pdp; set { Application.pdp = value; SystemInfo.Forget(); } }
        public static SystemLanguage Language { get => Application.lang; set => Application.lang = value; }
        public static int ScreenWidth { get => UnityEngine.Screen.w; set => UnityEngine.Screen.w = value; }
        public static int ScreenHeight { get => UnityEngine.Screen.h; set => UnityEngine.Screen.h = value; }
        public static List<string> OpenedUrls => urls;
        public static bool QuitRequested => quit;
        public static List<string> LogLines => lines;

        // ---- logging: one line per message on standard output ----
        internal static void Emit(LogType type, string message)
        {
            string prefix = type == LogType.Log ? "[Log] " : type == LogType.Warning ? "[Warning] " : "[Error] ";
            string line = prefix + (message ?? "").Replace("\r\n", " | ").Replace("\n", " | ").Replace("\r", " | ");
            lock (logGate)
            {
                Console.Out.WriteLine(line);
                lines.Add(line);
                if (lines.Count > MaxLogLines) lines.RemoveRange(0, lines.Count - MaxLogLines);
            }
            if (inLogHandler) return;
            inLogHandler = true;
            try { Logged?.Invoke(line); Application.RaiseLog(message, type); }
            catch (Exception) { }
            finally { inLogHandler = false; }
        }

        // ---- main-thread work queue (thread-safe); drained at the start of each Step ----
        public static void Post(Action a) { if (a != null) posted.Enqueue(a); }

        public static void Reset()
        {
            Engine.ResetAll();
            while (posted.TryDequeue(out _)) { }
            touches.Clear();
            Time.Reset();
            Input.Reset();
            Resources.Reset();
            PlayerPrefs.Forget();
            Random.Reset();
            Camera.Reset();
            EventSystem.Reset();
            SceneManagement.SceneManager.Reset();
            lock (urls) urls.Clear();
            quit = false;
            lock (logGate) lines.Clear();
        }

        // One frame of `seconds`, in Unity's order.
        public static void Step(float seconds)
        {
            Time.Advance(seconds);
            Engine.Frame++;
            Input.NextFrame();
            Input.touchList.Clear();
            if (touches.Count > 0)
            {
                var step = touches.Dequeue();
                Input.touchList.Add(new Touch { phase = step.Key, tapCount = 1 });
                if (step.Value != null) Safe(step.Value);
            }
            int n = posted.Count;
            for (int i = 0; i < n && posted.TryDequeue(out var a); i++) Safe(a);
            Engine.RunStarts();
            // FixedUpdate runs once per Step whatever the step length, while Unity runs it as many
            // times as fixedDeltaTime fits into the elapsed time, which may be none or several.
            Each("FixedUpdate");
            Coroutines.Resume(false, false, true);
            Each("Update");
            Coroutines.Resume(true, false, false);
            Invokes.Run();
            Each("LateUpdate");
            Coroutines.Resume(false, true, false);
            var hook = FrameHook;
            if (hook != null) foreach (Action h in hook.GetInvocationList()) Safe(h);
            Engine.RunPendingDestroy();
            Engine.Behaviours.RemoveAll(b => b.destroyed);
            Time.frames++;
        }

        static void Safe(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        static void Each(string message)
        {
            foreach (var mb in Engine.Behaviours.ToArray())
            {
                if (mb.destroyed || !mb.started || !mb.enableCalled) continue;
                var m = Engine.Method(mb.GetType(), message);
                if (m != null) Engine.Call(mb, m, null);
            }
        }

        public static void Run(float seconds, float fps = 30f)
        {
            int n = (int)Math.Ceiling(seconds * fps - 1e-4);
            for (int i = 0; i < n; i++) Step(1f / fps);
        }

        public static bool RunUntil(Func<bool> cond, float maxSeconds, float fps = 30f)
        {
            int n = (int)Math.Ceiling(maxSeconds * fps - 1e-4);
            for (int i = 0; i < n; i++)
            {
                if (cond()) return true;
                Step(1f / fps);
            }
            return cond();
        }

        // ---- scene ----
        public static GameObject CreateBlank(string name, params Type[] components)
        {
            var g = new GameObject(name, true, true) { blank = true };
            Engine.Roots.Add(g);
            foreach (var t in components ?? new Type[0]) g.AddComponent(t);
            return g;
        }

        public static IEnumerable<GameObject> AllObjects(bool activeOnly) => Engine.Walk(activeOnly).ToList();

        // Each object's name from the root down; holders are left out, and siblings that share a name are told apart
        // by their index among them from the second on ("mHeadItemPrefab(Clone)[1]").
        public static string PathOf(GameObject go)
        {
            if (go == null) return "";
            var parts = new List<string>();
            for (var t = go.tr; t != null; t = t.parentT)
            {
                if (t.go.holder) continue;
                var up = t.parentT;
                while (up != null && up.go.holder) up = up.parentT;
                var siblings = up != null ? Blank.Shown(up) : Engine.Roots.Select(r => r.tr);
                int same = 0;
                foreach (var s in siblings)
                {
                    if (s == t) break;
                    if (s.go.name == t.go.name) same++;
                }
                parts.Add(same == 0 ? t.go.name : t.go.name + "[" + same + "]");
            }
            parts.Reverse();
            return string.Join("/", parts);
        }

        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            var all = Engine.Walk(true).Where(g => !g.holder).Select(g => (g, p: PathOf(g))).ToList();
            foreach (var x in all) if (x.p == path) return x.g;
            foreach (var x in all) if (x.p.EndsWith("/" + path)) return x.g;
            return null;
        }

        // Each active object: path, text, input, toggle, sprite, button, and its place when moved from where it was made (x, y).
        public static List<string> Screen()
        {
            var res = new List<string>();
            foreach (var g in Engine.Walk(true))
            {
                if (g.holder) continue;
                var sb = new StringBuilder(PathOf(g));
                if (g.FindComp(typeof(Text)) is Text t && t.enabledFlag) sb.Append("  text=\"").Append(OneLine(t.text)).Append('"');
                if (g.FindComp(typeof(TextMesh)) is TextMesh tm) sb.Append("  text=\"").Append(OneLine(tm.text)).Append('"');
                if (g.FindComp(typeof(InputField)) is InputField f) sb.Append("  input=\"").Append(OneLine(f.text)).Append('"');
                if (g.FindComp(typeof(Toggle)) is Toggle tg) sb.Append("  toggle=").Append(tg.isOn ? "on" : "off");
                if (g.FindComp(typeof(Image)) is Image im && im.enabledFlag && im.sprite != null) sb.Append("  sprite=").Append(im.sprite.name);
                if (g.FindComp(typeof(RawImage)) is RawImage ri && ri.enabledFlag && ri.texture != null) sb.Append("  texture=").Append(ri.texture.name);
                if (g.FindComp(typeof(Button)) is Button) sb.Append("  (button)");
                var lp = g.tr.localPosition;
                if (lp.x != 0f || lp.y != 0f) sb.Append("  pos=(").Append(lp.x.ToString("0.#", CultureInfo.InvariantCulture)).Append(", ").Append(lp.y.ToString("0.#", CultureInfo.InvariantCulture)).Append(')');
                res.Add(sb.ToString());
            }
            return res;
        }
        static string OneLine(string s) => (s ?? "").Replace("\r", "").Replace("\n", "\\n");

        static PointerEventData Pointer(GameObject g)
        {
            var p = (Vector2)g.tr.position;
            return new PointerEventData(EventSystem.current) { position = p, pressPosition = p, pointerId = -1, button = PointerEventData.InputButton.Left, clickCount = 1, clickTime = Time.unscaledTime, eligibleForClick = true };
        }

        // Press and release on the object: the events go, as in Unity, to the nearest object upwards that handles them.
        static PointerEventData pressed;

        public static bool Click(string path)
        {
            var g = Find(path);
            if (g == null) return false;
            // The events go straight to the object found by the path, with no raycast as in Unity,
            // so the object gets them even where something else covers it.
            Up(g, Down(g));
            // the tap's touch: down in the next frame, up in the one after
            touches.Enqueue(new KeyValuePair<TouchPhase, Action>(TouchPhase.Began, null));
            touches.Enqueue(new KeyValuePair<TouchPhase, Action>(TouchPhase.Ended, null));
            return true;
        }

        // A finger put down on the first object, moved over the others (one a frame) and lifted in the frame after:
        // each frame's touch phase and pointer events (down, enter/exit, up) go before that frame's Update.
        public static bool Swipe(params string[] paths)
        {
            var gs = (paths ?? new string[0]).Select(Find).ToList();
            if (gs.Count == 0 || gs.Contains(null)) return false;
            PointerEventData e = null;
            for (int i = 0; i < gs.Count; i++)
            {
                GameObject g = gs[i], prev = i > 0 ? gs[i - 1] : null;
                touches.Enqueue(new KeyValuePair<TouchPhase, Action>(i == 0 ? TouchPhase.Began : TouchPhase.Moved, () =>
                {
                    if (e == null) e = Pointer(g);
                    if (prev != null) ExecuteEvents.ExecuteHierarchy(prev, e, ExecuteEvents.pointerExitHandler);
                    e.pointerEnter = g;
                    ExecuteEvents.ExecuteHierarchy(g, e, ExecuteEvents.pointerEnterHandler);
                    if (prev == null) { e.pointerPress = ExecuteEvents.ExecuteHierarchy(g, e, ExecuteEvents.pointerDownHandler) ?? g; e.rawPointerPress = g; }
                }));
            }
            GameObject last = gs[gs.Count - 1];
            touches.Enqueue(new KeyValuePair<TouchPhase, Action>(TouchPhase.Ended, () =>
            {
                ExecuteEvents.Execute(e.pointerPress, e, ExecuteEvents.pointerUpHandler);
                ExecuteEvents.ExecuteHierarchy(last, e, ExecuteEvents.pointerExitHandler);
            }));
            return true;
        }

        // Press and hold on the object (pointer down), to be let go by Release: a long press.
        public static bool Press(string path)
        {
            var g = Find(path);
            if (g == null) return false;
            pressed = Down(g);
            return true;
        }

        // Lets go of what Press holds: pointer up, and the click if it is let go on the same object.
        public static bool Release(string path)
        {
            var g = Find(path);
            var e = pressed;
            pressed = null;
            if (g == null || e == null) return false;
            Up(g, e);
            return true;
        }

        // Pointer enter and down on the object (the events go to the nearest object upwards that handles them).
        static PointerEventData Down(GameObject g)
        {
            var e = Pointer(g);
            e.pointerEnter = g;
            ExecuteEvents.ExecuteHierarchy(g, e, ExecuteEvents.pointerEnterHandler);
            e.pointerPress = ExecuteEvents.ExecuteHierarchy(g, e, ExecuteEvents.pointerDownHandler) ?? ExecuteEvents.GetEventHandler<IPointerClickHandler>(g);
            e.rawPointerPress = g;
            return e;
        }

        // Pointer up, the click when let go on the object pressed, and pointer exit.
        static void Up(GameObject g, PointerEventData e)
        {
            ExecuteEvents.Execute(e.pointerPress ?? g, e, ExecuteEvents.pointerUpHandler);
            var clickTarget = ExecuteEvents.GetEventHandler<IPointerClickHandler>(g);
            if (clickTarget != null && g == e.rawPointerPress) { e.pointerClick = clickTarget; ExecuteEvents.Execute(clickTarget, e, ExecuteEvents.pointerClickHandler); }
            ExecuteEvents.ExecuteHierarchy(g, e, ExecuteEvents.pointerExitHandler);
        }

        public static bool Type(string path, string text)
        {
            var g = Find(path);
            var f = g == null ? null : g.FindComp(typeof(InputField)) as InputField ?? g.GetComponentInParent<InputField>();
            if (f == null || !f.IsActive() || !f.IsInteractable() || f.readOnly) return false;
            try
            {
                f.ActivateInputField();
                f.text = text;
                f.DeactivateInputField();
                f.onEndEdit.Invoke(f.text);
            }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        public static bool Drag(string path, float dx, float dy)
        {
            var g = Find(path);
            if (g == null) return false;
            var e = Pointer(g);
            var target = ExecuteEvents.GetEventHandler<IDragHandler>(g) ?? ExecuteEvents.GetEventHandler<IBeginDragHandler>(g) ?? g;
            e.pointerDrag = target;
            e.pointerEnter = g;
            ExecuteEvents.Execute(target, e, ExecuteEvents.initializePotentialDrag);
            e.dragging = true;
            ExecuteEvents.Execute(target, e, ExecuteEvents.beginDragHandler);
            e.delta = new Vector2(dx, dy);
            e.position = e.pressPosition + e.delta;
            // The whole drag happens in this one call, with a single drag event and no frame in
            // between, while in Unity begin, drag and end arrive over frames as the pointer moves.
            ExecuteEvents.Execute(target, e, ExecuteEvents.dragHandler);
            e.dragging = false;
            ExecuteEvents.Execute(target, e, ExecuteEvents.endDragHandler);
            return true;
        }

        public static void Key(KeyCode key) => Input.Press(key);

        // the app goes to the background for `seconds` of real time: focus lost, no frame runs, focus back
        public static void Background(float seconds)
        {
            Focus(false);
            Time.real += seconds;
            Focus(true);
        }

        public static void Focus(bool hasFocus)
        {
            Application.isFocused = hasFocus;
            var mbs = Engine.Behaviours.Where(b => !b.destroyed && b.go != null && b.go.activeInHierarchy).ToArray();
            if (hasFocus)
            {
                foreach (var mb in mbs) if (!mb.destroyed) Engine.Message(mb, "OnApplicationPause", false);
                foreach (var mb in mbs) if (!mb.destroyed) Engine.Message(mb, "OnApplicationFocus", true);
            }
            else
            {
                foreach (var mb in mbs) if (!mb.destroyed) Engine.Message(mb, "OnApplicationFocus", false);
                foreach (var mb in mbs) if (!mb.destroyed) Engine.Message(mb, "OnApplicationPause", true);
            }
        }
    }
}
