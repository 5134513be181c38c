// Stand-in for the Unity engine, written from the calls the program makes: yield instructions and the coroutine scheduler.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal string method;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Coroutines.Wait kind;
        internal object waitOn;
        internal int waitFrame;
        internal float waitUntil;
        internal List<Coroutine> waiters;
        internal Coroutine() { }
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }
    public class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until = -1;
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0) until = Time.realtimeSinceStartup + waitTime;
                if (Time.realtimeSinceStartup + 1e-4f < until) return true;
                until = -1;
                return false;
            }
        }
        public override void Reset() => until = -1;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> pred;
        public WaitUntil(Func<bool> predicate) { pred = predicate; }
        public override bool keepWaiting => !pred();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> pred;
        public WaitWhile(Func<bool> predicate) { pred = predicate; }
        public override bool keepWaiting => pred();
    }

    public class AsyncOperation : YieldInstruction
    {
        bool done;
        Action<AsyncOperation> onDone;
        public bool isDone => done;
        /// <summary>
        /// Progress jumps from 0 to 1 when the operation finishes, whereas Unity reports the
        /// fraction in between.
        /// </summary>
        public float progress => done ? 1f : 0f;
        public int priority { get; set; }
        public bool allowSceneActivation { get; set; } = true;
        public event Action<AsyncOperation> completed
        {
            add { if (done) value?.Invoke(this); else onDone += value; }
            remove { onDone -= value; }
        }
        internal void SetDone()
        {
            if (done) return;
            done = true;
            var h = onDone; onDone = null;
            if (h != null) foreach (Action<AsyncOperation> a in h.GetInvocationList()) { try { a(this); } catch (Exception e) { Debug.LogException(e); } }
        }
        internal static AsyncOperation Done() { var a = new AsyncOperation(); a.done = true; return a; }
    }

    public class ResourceRequest : AsyncOperation
    {
        internal Object loaded;
        public Object asset => loaded;
    }

    internal static class Coroutines
    {
        internal enum Wait { None, NextFrame, Seconds, Custom, Async, EndOfFrame, Fixed, Other }
        internal static readonly List<Coroutine> All = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (routine == null) { Debug.LogError("Coroutine continue failure"); return null; }
            if (owner.destroyed || owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, root = routine, method = method };
            c.stack.Push(routine);
            All.Add(c);
            Advance(c);
            return c;
        }

        internal static void Advance(Coroutine c)
        {
            c.kind = Wait.None; c.waitOn = null;
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool moved; object cur = null;
                try { moved = top.MoveNext(); if (moved) cur = top.Current; }
                catch (Exception e) { Debug.LogException(e); Finish(c, false); return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) { Finish(c, true); return; }
                    continue;
                }
                switch (cur)
                {
                    case null: c.kind = Wait.NextFrame; c.waitFrame = Engine.Frame; return;
                    case WaitForSeconds w: c.kind = Wait.Seconds; c.waitUntil = Time.time + w.m_Seconds; c.waitFrame = Engine.Frame; return;
                    case WaitForEndOfFrame _: c.kind = Wait.EndOfFrame; return;
                    case WaitForFixedUpdate _: c.kind = Wait.Fixed; c.waitFrame = Engine.Frame; return;
                    case Coroutine other:
                        if (other.done) continue;
                        c.kind = Wait.Other; c.waitOn = other;
                        (other.waiters ??= new List<Coroutine>()).Add(c);
                        return;
                    case AsyncOperation op:
                        if (op.isDone) continue;
                        c.kind = Wait.Async; c.waitOn = op; return;
                    case CustomYieldInstruction cy:
                        bool keep;
                        try { keep = cy.keepWaiting; }
                        catch (Exception e) { Debug.LogException(e); Finish(c, false); return; }
                        if (!keep) continue;
                        c.kind = Wait.Custom; c.waitOn = cy; return;
                    case IEnumerator nested: c.stack.Push(nested); continue;
                    default: c.kind = Wait.NextFrame; c.waitFrame = Engine.Frame; return;
                }
            }
        }

        static void Finish(Coroutine c, bool normal)
        {
            c.done = true;
            All.Remove(c);
            if (!normal || c.waiters == null) return;
            var ws = c.waiters; c.waiters = null;
            foreach (var w in ws) if (!w.done && w.waitOn == c) Advance(w);
        }

        internal static void Stop(Coroutine c)
        {
            if (c == null || c.done) return;
            c.done = true;
            All.Remove(c);
        }

        internal static void StopAll(MonoBehaviour mb)
        {
            if (All.Count == 0) return;
            foreach (var c in All.ToArray()) if (ReferenceEquals(c.owner, mb)) Stop(c);
        }

        // Resume the coroutines whose wait is over, for one phase of the frame.
        internal static void Resume(bool update, bool endOfFrame, bool fixedPhase)
        {
            if (All.Count == 0) return;
            float now = Time.time;
            foreach (var c in All.ToArray())
            {
                if (c.done) continue;
                bool ready = false;
                switch (c.kind)
                {
                    case Wait.NextFrame: ready = update && c.waitFrame < Engine.Frame; break;
                    case Wait.Seconds: ready = update && c.waitFrame < Engine.Frame && now + 1e-4f >= c.waitUntil; break;
                    case Wait.Async: ready = update && ((AsyncOperation)c.waitOn).isDone; break;
                    case Wait.Custom:
                        if (!update) break;
                        try { ready = !((CustomYieldInstruction)c.waitOn).keepWaiting; }
                        catch (Exception e) { Debug.LogException(e); Stop(c); continue; }
                        break;
                    case Wait.EndOfFrame: ready = endOfFrame; break;
                    case Wait.Fixed: ready = fixedPhase && c.waitFrame < Engine.Frame; break;
                }
                if (ready) Advance(c);
            }
        }
    }
}
