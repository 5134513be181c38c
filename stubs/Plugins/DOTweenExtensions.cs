// Stands in for DOTween's settings and control extensions (TweenSettingsExtensions, TweenExtensions). All accept a null tween.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            // In this stub the ease is written even after the tween has been killed, because only
            // null is tested. DOTween leaves a killed (inactive) tween untouched. SetId,
            // SetAutoKill, SetUpdate, SetTarget and the On… setters below likewise test only for
            // null.
            if (t != null) t.ease = ease;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween
        {
            if (t != null) { t.ease = ease; t.overshoot = overshoot; }
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float amplitude, float period) where T : Tween
        {
            if (t != null) { t.ease = ease; t.overshoot = amplitude; t.period = period; }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && !t.started) t.delay = Math.Max(0f, delay);
            return t;
        }

        public static T SetDelay<T>(this T t, float delay, bool asPrependedIntervalIfSequence) where T : Tween
        {
            if (t is Sequence s && asPrependedIntervalIfSequence) { s.PrependInterval(delay); return t; }
            return SetDelay(t, delay);
        }

        /// <summary>loops -1 = forever.</summary>
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            if (t != null && !t.started) t.loops = loops == 0 ? 1 : loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            if (t != null && !t.started) t.loopType = loopType;
            return SetLoops(t, loops);
        }

        public static T SetId<T>(this T t, object id) where T : Tween
        {
            if (t != null) t.id = id;
            return t;
        }

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            if (t != null) t.autoKill = autoKillOnCompletion;
            return t;
        }

        /// <summary>true: runs on unscaled time (ignores Time.timeScale).</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween
        {
            if (t != null) t.independentUpdate = isIndependentUpdate;
            return t;
        }

        /// <summary>The end value is added to the start value.</summary>
        public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween
        {
            if (t != null && !t.startupDone) t.isRelative = isRelative;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t != null) t.target = target;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onStart = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onComplete = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onUpdate = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null) t.onKill = action;
            return t;
        }

        // ---- sequences ----
        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null && !s.started) s.Append(t);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            if (s != null && !s.started) s.Join(t);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s != null && !s.started) s.Insert(atPosition, t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            if (s != null && !s.started) s.AppendInterval(interval);
            return s;
        }

        public static Sequence PrependInterval(this Sequence s, float interval)
        {
            if (s != null && !s.started) s.PrependInterval(interval);
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null && !s.started && callback != null) s.InsertCallback(s.duration, callback);
            return s;
        }

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            if (s != null && !s.started && callback != null) s.InsertCallback(atPosition, callback);
            return s;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>Kills the tween (complete: first jumps to its end and fires OnComplete). Tweens inside a sequence are left to it.</summary>
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active || t.parent != null) return;
            if (complete) Complete(t);
            t.DoKill(true);
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t != null && t.active && t.parent == null) t.playing = true;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t != null && t.active && t.parent == null) t.playing = false;
            return t;
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (t == null || !t.active || t.parent != null) return;
            if (changeDelayTo >= 0f) t.delay = changeDelayTo;
            t.Rewind();
            if (!includeDelay) t.elapsed = t.delay;
            t.playing = true;
        }

        /// <summary>Jumps to the end (no effect with infinite loops); fires OnComplete.</summary>
        public static void Complete(this Tween t, bool withCallbacks = true)
        {
            if (t == null || !t.active || t.parent != null || float.IsPositiveInfinity(t.FullDuration)) return;
            TweenCallback keep = t.onComplete;
            if (!withCallbacks) t.onComplete = null;
            t.Goto(t.FullDuration);
            t.onComplete = keep;
        }

        public static bool IsActive(this Tween t) => t != null && t.active;

        public static bool IsPlaying(this Tween t) => t != null && t.active && t.playing && !t.complete;

        public static bool IsComplete(this Tween t) => t != null && t.active && t.complete;

        public static float Duration(this Tween t, bool includeLoops = true) =>
            t == null ? 0f : includeLoops ? (t.loops < 0 ? float.PositiveInfinity : t.duration * Math.Max(1, t.loops)) : t.duration;

        /// <summary>For coroutines: yields until the tween completes or is killed (null if it is not active).</summary>
        public static CustomYieldInstruction WaitForCompletion(this Tween t)
        {
            if (t == null || !t.active) return null;
            return new WaitForTweenCompletion(t);
        }

        /// <summary>
        /// The flag is ignored here, so both overloads return the same CustomYieldInstruction. In
        /// DOTween only this overload returns a CustomYieldInstruction; the one without the flag
        /// starts a coroutine and returns a YieldInstruction.
        /// </summary>
        public static CustomYieldInstruction WaitForCompletion(this Tween t, bool returnCustomYieldInstruction) => WaitForCompletion(t);
    }
}
