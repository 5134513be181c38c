// Stand-in for the Unity engine, written from the calls the program makes: the scene registry, message methods and object lifecycle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> Roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> StartQueue = new List<MonoBehaviour>();
        internal static readonly List<KeyValuePair<Object, float>> PendingDestroy = new List<KeyValuePair<Object, float>>();
        internal static int Frame; // internal frame counter used by coroutine waits

        internal static IEnumerable<GameObject> Walk(bool activeOnly)
        {
            var stack = new Stack<GameObject>();
            for (int i = Roots.Count - 1; i >= 0; i--) stack.Push(Roots[i]);
            while (stack.Count > 0)
            {
                var g = stack.Pop();
                if (g.destroyed || (activeOnly && !g.activeInHierarchy)) continue;
                yield return g;
                var ch = g.tr.children;
                for (int i = ch.Count - 1; i >= 0; i--) stack.Push(ch[i].go);
            }
        }

        // ---- message methods, found by name on any access level, base classes included ----
        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static MethodInfo Method(Type t, string name, Type argType = null)
        {
            var key = (t, name, argType);
            lock (methods)
            {
                if (methods.TryGetValue(key, out var m)) return m;
                MethodInfo zero = null, one = null;
                for (var b = t; b != null && b != typeof(MonoBehaviour) && one == null; b = b.BaseType)
                    foreach (var mi in b.GetMethods(All))
                    {
                        if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                        var ps = mi.GetParameters();
                        if (ps.Length == 0 && zero == null) zero = mi;
                        else if (argType != null && ps.Length == 1 && one == null && (argType == typeof(void) ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsAssignableFrom(argType))) one = mi;
                    }
                return methods[key] = one ?? zero;
            }
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Debug.LogException(e); return null; }
        }

        internal static void Message(MonoBehaviour mb, string name)
        {
            var m = Method(mb.GetType(), name);
            if (m == null) return;
            var r = Call(mb, m, null);
            if (name == "Start" && r is IEnumerator e && !mb.destroyed) mb.StartCoroutine(e);
        }

        internal static void Message(MonoBehaviour mb, string name, bool arg)
        {
            var m = Method(mb.GetType(), name, typeof(bool));
            if (m != null) Call(mb, m, m.GetParameters().Length == 1 ? new object[] { arg } : null);
        }

        internal static bool Send(GameObject go, string name, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (var c in go.comps.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                var m = Method(mb.GetType(), name, value == null ? typeof(void) : value.GetType());
                if (m == null) continue;
                any = true;
                Call(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
            }
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
            return any;
        }

        // ---- lifecycle ----
        internal static void Awaken(MonoBehaviour mb)
        {
            var go = mb.go;
            if (mb.destroyed || go == null || !go.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Behaviours.Add(mb);
                Message(mb, "Awake");
            }
            if (mb.enabledFlag && !mb.enableCalled && !mb.destroyed && go.activeInHierarchy)
            {
                mb.enableCalled = true;
                Message(mb, "OnEnable");
                if (!mb.started && !mb.inStartQueue) { mb.inStartQueue = true; StartQueue.Add(mb); }
            }
        }

        internal static void Activate(GameObject go)
        {
            foreach (var c in go.comps.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) return;
                if (c is MonoBehaviour mb) Awaken(mb);
            }
            foreach (var ch in go.tr.children.ToArray())
                if (ch.go.activeInHierarchy) Activate(ch.go);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.comps.ToArray())
            {
                if (!(c is MonoBehaviour mb)) continue;
                Coroutines.StopAll(mb);
                if (mb.enableCalled) { mb.enableCalled = false; Message(mb, "OnDisable"); }
            }
            foreach (var ch in go.tr.children.ToArray()) Deactivate(ch.go);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.destroyed || mb.go == null || !mb.go.activeInHierarchy) return;
            if (mb.enabledFlag) Awaken(mb);
            else if (mb.enableCalled) { mb.enableCalled = false; Message(mb, "OnDisable"); }
        }

        internal static void RunStarts()
        {
            for (int pass = 0; pass < 100 && StartQueue.Count > 0; pass++)
            {
                var batch = StartQueue.ToArray();
                StartQueue.Clear();
                foreach (var mb in batch)
                {
                    mb.inStartQueue = false;
                    if (mb.destroyed || mb.started || !mb.enableCalled) continue;
                    mb.started = true;
                    Message(mb, "Start");
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                SendOnDestroy(go);
                go.tr.Attach(null);
                Engine.Roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (obj is Transform t) Debug.LogError("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Coroutines.StopAll(mb);
                    Invokes.CancelAll(mb, null);
                    if (mb.enableCalled) { mb.enableCalled = false; Message(mb, "OnDisable"); }
                    if (mb.awoken) Message(mb, "OnDestroy");
                }
                c.destroyed = true;
                c.go?.comps.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void SendOnDestroy(GameObject go)
        {
            foreach (var c in go.comps.ToArray())
                if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) { Coroutines.StopAll(mb); Message(mb, "OnDestroy"); }
            foreach (var ch in go.tr.children.ToArray()) SendOnDestroy(ch.go);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.comps)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) { Coroutines.StopAll(mb); Invokes.CancelAll(mb, null); }
            }
            foreach (var ch in go.tr.children) MarkDestroyed(ch.go);
        }

        internal static void RunPendingDestroy()
        {
            if (PendingDestroy.Count == 0) return;
            var now = Time.time;
            var due = PendingDestroy.Where(p => p.Value <= now + 1e-5f).ToList();
            PendingDestroy.RemoveAll(p => p.Value <= now + 1e-5f);
            foreach (var p in due) DestroyNow(p.Key);
        }

        internal static void ResetAll()
        {
            // objects made by OnDisable/OnDestroy while the scene goes are destroyed too (a few passes at most)
            for (int pass = 0; pass < 5 && Roots.Count > 0; pass++)
            {
                foreach (var g in Roots.ToArray())
                {
                    try { DestroyNow(g); } catch (Exception e) { Debug.LogException(e); }
                }
            }
            Roots.Clear(); Behaviours.Clear(); StartQueue.Clear(); PendingDestroy.Clear();
            Coroutines.All.Clear(); Invokes.All.Clear();
            Frame = 0;
        }
    }

    // Invoke / InvokeRepeating timers (scaled time).
    internal static class Invokes
    {
        internal sealed class Entry { public MonoBehaviour mb; public string name; public float at, rate; public bool repeat; }
        internal static readonly List<Entry> All = new List<Entry>();

        internal static void Add(MonoBehaviour mb, string name, float delay, float rate, bool repeat)
        {
            if (Engine.Method(mb.GetType(), name) == null) { Debug.LogError("Trying to Invoke method: " + mb.GetType().Name + "." + name + " couldn't be called."); return; }
            // When repeating is asked with a rate of zero or less, this stub falls back to a
            // single call, unlike Unity's InvokeRepeating, which throws when the repeat rate is
            // not above a small positive minimum.
            All.Add(new Entry { mb = mb, name = name, at = Time.time + Math.Max(0, delay), rate = rate, repeat = repeat && rate > 0 });
        }
        internal static void CancelAll(MonoBehaviour mb, string name) => All.RemoveAll(e => e.mb == (object)mb && (name == null || e.name == name));
        internal static bool Has(MonoBehaviour mb, string name) => All.Any(e => e.mb == (object)mb && (name == null || e.name == name));

        internal static void Run()
        {
            float now = Time.time;
            foreach (var e in All.ToArray())
            {
                if (!All.Contains(e)) continue;
                if (e.mb.destroyed) { All.Remove(e); continue; }
                if (now + 1e-4f < e.at) continue;
                if (e.repeat) e.at += e.rate; else All.Remove(e);
                var m = Engine.Method(e.mb.GetType(), e.name);
                if (m != null) Engine.Call(e.mb, m, null);
            }
        }
    }
}
