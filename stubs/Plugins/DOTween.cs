// Stands in for DOTween (DG.Tweening): a small tween engine on the engine stand-in's clock (tweens, sequences, eases, loops, callbacks).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
    using DG.Tweening.Core;

    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease
    {
        Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
        InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
        InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce,
        Flash, InFlash, OutFlash, InOutFlash, INTERNAL_Zero, INTERNAL_Custom
    }

    public enum LoopType { Restart, Yoyo, Incremental }

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    /// <summary>Base of tweens and sequences. Time runs through Goto(elapsed): delay, then loops of duration.</summary>
    public abstract class Tween
    {
        public float timeScale = 1f;
        public object id;
        public object target;

        internal float duration, delay, elapsed;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease;
        internal float overshoot = 1.70158f, period;
        internal bool autoKill = true, isRelative, independentUpdate;
        internal bool active = true, playing = true, started, startupDone, complete;
        internal Sequence parent;
        internal TweenCallback onStart, onUpdate, onComplete, onKill;

        internal float FullDuration => loops < 0 && duration > 0 ? float.PositiveInfinity : delay + duration * Math.Max(1, loops);

        /// <summary>Moves the tween to a time counted from its creation (delay included) and writes its targets.</summary>
        internal void Goto(float t)
        {
            if (!active) return;
            float full = FullDuration;
            t = Math.Max(0f, Math.Min(t, full));
            float prev = elapsed;
            elapsed = t;
            if (t < full) complete = false;
            if (t < delay)
            {
                if (startupDone && t < prev) ApplyLoop(0, 0f);
                return;
            }
            if (!startupDone) { startupDone = true; if (!Safe(Startup)) return; }
            if (!started) { started = true; DOTween.Fire(onStart); if (!active) return; }

            float tt = t - delay;
            int loop = 0;
            float pos = 0f;
            bool done;
            if (duration <= 0f) { loop = Math.Max(1, loops) - 1; done = true; }
            else
            {
                loop = (int)Math.Floor(tt / duration);
                pos = tt - loop * duration;
                // at the clamped end time it is done, whatever float rounding leaves of (delay + duration) - delay
                done = loops >= 0 && (tt >= duration * Math.Max(1, loops) || t >= full);
                if (done) { loop = Math.Max(1, loops) - 1; pos = duration; }
            }
            if (!Safe(() => ApplyLoop(loop, pos)) || !active) return;
            DOTween.Fire(onUpdate);
            if (done && !complete && active)
            {
                complete = true;
                DOTween.Fire(onComplete);
                if (autoKill && parent == null && active) DoKill(true);
            }
        }

        /// <summary>Eased position within a loop as a 0..1 fraction (Yoyo loops run backwards).</summary>
        internal float Fraction(int loop, float pos)
        {
            float p = duration > 0f ? pos / duration : 1f;
            bool back = loopType == LoopType.Yoyo && (loop & 1) == 1;
            return Eases.Evaluate(ease, back ? 1f - p : p, overshoot, period);
        }

        internal virtual void Startup() { }
        internal abstract void ApplyLoop(int loop, float pos);

        /// <summary>Back to the start (time 0) writing start values; used by restarts and sequence loops.</summary>
        internal virtual void Rewind()
        {
            if (startupDone) Safe(() => ApplyLoop(0, 0f));
            elapsed = 0f;
            complete = false;
        }

        // A failing value getter/setter (e.g. on a destroyed object) kills the tween quietly, as DOTween's safe mode does.
        internal bool Safe(Action a)
        {
            try { a(); return true; }
            catch (Exception e)
            {
                Debug.LogWarning("DOTween: tween killed after an error in its target: " + e.Message);
                Tween root = this;
                while (root.parent != null) root = root.parent;
                root.DoKill(false);
                return false;
            }
        }

        internal void DoKill(bool withCallbacks)
        {
            if (!active) return;
            active = false;
            playing = false;
            DOTween.Remove(this);
            KillChildren();
            if (withCallbacks) DOTween.Fire(onKill);
        }

        internal virtual void KillChildren() { }

        internal virtual bool TargetGone()
        {
            return target is UnityEngine.Object o && o == null;
        }
    }

    /// <summary>A tween of one value: start captured when it starts, written through a setter on every step.</summary>
    public class Tweener : Tween
    {
        internal Action capture;        // reads the start value and fixes the end value (relative ends are added here)
        internal Action<float> apply;   // writes the value at an unclamped lerp factor (Incremental loops add whole loops)

        internal Tweener() { ease = DOTween.defaultEaseType; }

        internal override void Startup() => capture?.Invoke();

        internal override void ApplyLoop(int loop, float pos)
        {
            float f = Fraction(loop, pos);
            if (loopType == LoopType.Incremental) f += loop;
            apply(f);
        }
    }

    /// <summary>A timeline of tweens, intervals and callbacks.</summary>
    public sealed class Sequence : Tween
    {
        sealed class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool fired;
        }

        readonly List<Item> items = new List<Item>();
        float lastInsertAt, lastU;
        int curLoop;

        internal Sequence() { ease = Ease.Linear; }

        internal void Insert(float at, Tween t)
        {
            if (t == null || !t.active || t.parent != null || t == this) return;
            DOTween.Remove(t);
            t.parent = this;
            if (t.loops < 0) t.loops = 1;
            items.Add(new Item { at = at, tween = t });
            lastInsertAt = at;
            duration = Math.Max(duration, at + t.FullDuration);
        }

        internal void Append(Tween t) { float at = duration; Insert(at, t); }
        internal void Join(Tween t) => Insert(lastInsertAt, t);
        internal void AppendInterval(float interval) => duration += Math.Max(0f, interval);
        internal void InsertCallback(float at, TweenCallback cb)
        {
            items.Add(new Item { at = at, callback = cb });
            duration = Math.Max(duration, at);
        }

        internal void PrependInterval(float interval)
        {
            interval = Math.Max(0f, interval);
            foreach (Item i in items) i.at += interval;
            duration += interval;
            lastInsertAt += interval;
        }

        internal override void ApplyLoop(int loop, float pos)
        {
            // Finish the loops passed over, then run the current one.
            int guard = 0;
            while (curLoop < loop && guard++ < 10000)
            {
                RunInner(InnerTime(curLoop, duration));
                if (!active) return;
                curLoop++;
                if (loopType == LoopType.Yoyo) foreach (Item i in items) i.fired = false;
                else ResetChildren();
            }
            if (loop < curLoop) { ResetChildren(); curLoop = loop; }
            RunInner(InnerTime(loop, pos));
        }

        float InnerTime(int loop, float pos) => duration * Fraction(loop, pos);

        void RunInner(float u)
        {
            bool forward = u >= lastU;
            lastU = u;
            for (int n = 0; n < items.Count; n++)
            {
                Item i = items[forward ? n : items.Count - 1 - n];
                if (i.callback != null)
                {
                    if (u < i.at) i.fired = false;
                    else if (forward && !i.fired) { i.fired = true; DOTween.Fire(i.callback); }
                }
                else
                {
                    Tween t = i.tween;
                    if (!t.active) continue;
                    if (t.TargetGone()) { t.active = false; continue; }
                    float ct = u - i.at, tc = Math.Min(Math.Max(ct, 0f), t.FullDuration);
                    if (tc != t.elapsed || (ct >= 0 && forward && !t.complete)) t.Goto(tc);
                }
                if (!active) return;
            }
        }

        void ResetChildren()
        {
            for (int n = items.Count - 1; n >= 0; n--)
            {
                Item i = items[n];
                i.fired = false;
                if (i.tween != null && i.tween.active) i.tween.Rewind();
            }
            lastU = 0f;
        }

        internal override void Rewind()
        {
            ResetChildren();
            curLoop = 0;
            elapsed = 0f;
            complete = false;
        }

        internal override void KillChildren()
        {
            foreach (Item i in items) if (i.tween != null) { i.tween.active = false; i.tween.KillChildren(); }
        }

        internal override bool TargetGone() => false;
    }

    /// <summary>Waits in a coroutine until the tween is complete or killed.</summary>
    public sealed class WaitForTweenCompletion : CustomYieldInstruction
    {
        readonly Tween tween;
        public WaitForTweenCompletion(Tween t) { tween = t; }
        public override bool keepWaiting => tween.active && !tween.complete;
    }

    public static class DOTween
    {
        public static float timeScale = 1f;
        public static Ease defaultEaseType = Ease.OutQuad;
        public static bool useSafeMode = true;

        static readonly List<Tween> running = new List<Tween>();
        static bool hooked;

        /// <summary>Hooks the tween engine to the engine stand-in's frame loop (done by the first tween anyway).</summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null)
        {
            // recycleAllByDefault is ignored and nothing is returned here, unlike DOTween.Init,
            // which uses it to turn on tween recycling and returns a settings object for chaining.
            if (useSafeMode.HasValue) DOTween.useSafeMode = useSafeMode.Value;
            Hook();
        }

        static void Hook()
        {
            if (hooked) return;
            hooked = true;
            StandIn.FrameHook += Update;
        }

        internal static T Add<T>(T t) where T : Tween
        {
            Hook();
            running.Add(t);
            return t;
        }

        internal static void Remove(Tween t) => running.Remove(t);

        /// <summary>One frame of every running top-level tween, on the engine's deltaTime.</summary>
        static void Update()
        {
            float dt = Time.deltaTime, udt = Time.unscaledDeltaTime;
            foreach (Tween t in running.ToArray())
            {
                if (!t.active || !t.playing) continue;
                if (t.TargetGone()) { t.DoKill(false); continue; }
                float d = (t.independentUpdate ? udt : dt) * timeScale * t.timeScale;
                t.Goto(t.elapsed + d);
            }
        }

        internal static void Fire(TweenCallback cb)
        {
            if (cb == null) return;
            if (!useSafeMode) { cb(); return; }
            try { cb(); }
            catch (Exception e) { Debug.LogError("DOTween: error in a tween callback: " + e); }
        }

        // ---- creation ----
        public static Sequence Sequence() => Add(new Sequence());

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            Make(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b);

        public static Tweener To(DOGetter<double> getter, DOSetter<double> setter, double endValue, float duration) =>
            Make(getter, setter, endValue, duration, (a, b, f) => a + (b - a) * f, (a, b) => a + b);

        public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration) =>
            Make(getter, setter, endValue, duration, (a, b, f) => (int)Math.Round(a + (b - (double)a) * f), (a, b) => a + b);

        public static Tweener To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration) =>
            Make(getter, setter, endValue, duration, (a, b, f) => (long)Math.Round(a + (b - (double)a) * f), (a, b) => a + b);

        public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) =>
            Make(getter, setter, endValue, duration, Vector2.LerpUnclamped, (a, b) => a + b);

        public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration) =>
            Make(getter, setter, endValue, duration, Vector3.LerpUnclamped, (a, b) => a + b);

        public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) =>
            Make(getter, setter, endValue, duration, Color.LerpUnclamped, (a, b) => a + b);

        /// <summary>A virtual tween: calls setter with a float going from startValue to endValue.</summary>
        public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
        {
            float v = startValue;
            return To(() => v, x => { v = x; setter(x); }, endValue, duration);
        }

        /// <summary>Tweens only the alpha of a color.</summary>
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            float a0 = 0f, a1 = endValue;
            var t = new Tweener { duration = duration };
            t.capture = () => { a0 = getter().a; a1 = t.isRelative ? a0 + endValue : endValue; };
            t.apply = f => { Color c = getter(); c.a = a0 + (a1 - a0) * f; setter(c); };
            return Add(t);
        }

        /// <summary>A value tween; lerp must accept factors outside 0..1 (overshooting eases, incremental loops).</summary>
        internal static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> add, bool snapping = false, Func<T, T> snap = null)
        {
            T from = default(T), to = endValue;
            var t = new Tweener { duration = duration };
            t.capture = () => { from = getter(); to = t.isRelative ? add(from, endValue) : endValue; };
            t.apply = f =>
            {
                T v = lerp(from, to, f);
                setter(snapping && snap != null ? snap(v) : v);
            };
            return Add(t);
        }

        // ---- control ----
        /// <summary>Kills every tween whose id or target equals targetOrId; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            int n = 0;
            foreach (Tween t in running.ToArray())
            {
                if (!t.active || !(Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId))) continue;
                TweenExtensions.Kill(t, complete);
                n++;
            }
            return n;
        }

        public static int KillAll(bool complete = false)
        {
            Tween[] all = running.ToArray();
            foreach (Tween t in all) TweenExtensions.Kill(t, complete);
            return all.Length;
        }

        /// <summary>Drops every tween without callbacks and resets the global settings.</summary>
        public static void Clear(bool destroy = false)
        {
            // The destroy flag is ignored in this stub; in DOTween it also destroys DOTween's own
            // game object and resets its initialization and settings.
            foreach (Tween t in running.ToArray()) t.DoKill(false);
            running.Clear();
            timeScale = 1f;
        }

        public static int TotalPlayingTweens()
        {
            int n = 0;
            foreach (Tween t in running) if (t.active && t.playing && !t.complete) n++;
            return n;
        }

        public static bool IsTweening(object targetOrId)
        {
            foreach (Tween t in running)
                if (t.active && t.playing && !t.complete && (Equals(t.id, targetOrId) || ReferenceEquals(t.target, targetOrId))) return true;
            return false;
        }
    }

    /// <summary>The easing curves (Robert Penner's equations); Flash eases blink back and forth overshoot times.</summary>
    internal static class Eases
    {
        public static float Evaluate(Ease ease, float x, float s, float period)
        {
            const float PI = (float)Math.PI;
            switch (ease)
            {
                case Ease.Linear: return x;
                case Ease.InSine: return 1f - (float)Math.Cos(x * PI / 2f);
                case Ease.OutSine: return (float)Math.Sin(x * PI / 2f);
                case Ease.InOutSine: return -((float)Math.Cos(PI * x) - 1f) / 2f;
                case Ease.InQuad: return In(x, 2);
                case Ease.OutQuad: return Out(x, 2);
                case Ease.InOutQuad: return InOut(x, 2);
                case Ease.InCubic: return In(x, 3);
                case Ease.OutCubic: return Out(x, 3);
                case Ease.InOutCubic: return InOut(x, 3);
                case Ease.InQuart: return In(x, 4);
                case Ease.OutQuart: return Out(x, 4);
                case Ease.InOutQuart: return InOut(x, 4);
                case Ease.InQuint: return In(x, 5);
                case Ease.OutQuint: return Out(x, 5);
                case Ease.InOutQuint: return InOut(x, 5);
                case Ease.InExpo: return x <= 0f ? 0f : (float)Math.Pow(2, 10 * x - 10);
                case Ease.OutExpo: return x >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * x);
                case Ease.InOutExpo:
                    if (x <= 0f || x >= 1f) return x <= 0f ? 0f : 1f;
                    return x < 0.5f ? (float)Math.Pow(2, 20 * x - 10) / 2f : (2f - (float)Math.Pow(2, -20 * x + 10)) / 2f;
                case Ease.InCirc: return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - x * x));
                case Ease.OutCirc: return (float)Math.Sqrt(Math.Max(0f, 1f - (x - 1f) * (x - 1f)));
                case Ease.InOutCirc:
                    return x < 0.5f ? (1f - (float)Math.Sqrt(Math.Max(0f, 1f - 4f * x * x))) / 2f
                                    : ((float)Math.Sqrt(Math.Max(0f, 1f - (-2f * x + 2f) * (-2f * x + 2f))) + 1f) / 2f;
                case Ease.InBack: return (s + 1f) * x * x * x - s * x * x;
                case Ease.OutBack: { float y = x - 1f; return 1f + (s + 1f) * y * y * y + s * y * y; }
                case Ease.InOutBack:
                {
                    float c = s * 1.525f;
                    return x < 0.5f ? (4f * x * x * ((c + 1f) * 2f * x - c)) / 2f
                                    : ((2f * x - 2f) * (2f * x - 2f) * ((c + 1f) * (x * 2f - 2f) + c) + 2f) / 2f;
                }
                case Ease.InElastic: return 1f - Elastic(1f - x, period);
                case Ease.OutElastic: return Elastic(x, period);
                case Ease.InOutElastic: return x < 0.5f ? (1f - Elastic(1f - 2f * x, period)) / 2f : (1f + Elastic(2f * x - 1f, period)) / 2f;
                case Ease.InBounce: return 1f - Bounce(1f - x);
                case Ease.OutBounce: return Bounce(x);
                case Ease.InOutBounce: return x < 0.5f ? (1f - Bounce(1f - 2f * x)) / 2f : (1f + Bounce(2f * x - 1f)) / 2f;
                case Ease.Flash: return Flash(x, s);
                case Ease.InFlash: return Flash(In(x, 2), s);
                case Ease.OutFlash: return Flash(Out(x, 2), s);
                case Ease.InOutFlash: return Flash(InOut(x, 2), s);
                // INTERNAL_Custom also lands here, so no custom curve is run, unlike DOTween,
                // which evaluates the curve given to SetEase.
                default: return Out(x, 2);
            }
        }

        static float In(float x, int n) => (float)Math.Pow(x, n);
        static float Out(float x, int n) => 1f - (float)Math.Pow(1f - x, n);
        static float InOut(float x, int n) => x < 0.5f ? (float)Math.Pow(2, n - 1) * (float)Math.Pow(x, n) : 1f - (float)Math.Pow(-2f * x + 2f, n) / 2f;

        static float Elastic(float x, float period)
        {
            // The amplitude (the overshoot value) is not used in this stub, unlike DOTween's
            // elastic eases, which scale the swing by it.
            if (x <= 0f || x >= 1f) return x <= 0f ? 0f : 1f;
            float p = period > 0f ? period : 0.3f;
            return (float)(Math.Pow(2, -10 * x) * Math.Sin((x - p / 4f) * (2 * Math.PI) / p)) + 1f;
        }

        static float Bounce(float x)
        {
            const float n = 7.5625f, d = 2.75f;
            if (x < 1f / d) return n * x * x;
            if (x < 2f / d) { x -= 1.5f / d; return n * x * x + 0.75f; }
            if (x < 2.5f / d) { x -= 2.25f / d; return n * x * x + 0.9375f; }
            x -= 2.625f / d;
            return n * x * x + 0.984375f;
        }

        // Goes to the end and back, flashes times in all (an odd count ends at the end value, an even one at the start).
        static float Flash(float x, float flashes)
        {
            // Period is ignored in this stub, unlike DOTween, which uses it with Flash eases for
            // how the flashes fade. The flash count is rounded to a whole number, so the default
            // overshoot 1.70158 gives 2.
            int n = Math.Max(1, (int)Math.Round(flashes));
            float step = x * n;
            int k = Math.Min((int)Math.Floor(step), n - 1);
            float f = step - k;
            return (k & 1) == 0 ? f : 1f - f;
        }
    }
}
