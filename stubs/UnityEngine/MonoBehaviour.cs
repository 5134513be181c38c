// Stand-in for the Unity engine, written from the calls the program makes: MonoBehaviour (coroutines, Invoke, print) and ScriptableObject.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Passes coroutines and timed invokes to shared Coroutines and Invokes registries keyed by
    /// owner, and builds ScriptableObjects by reflection.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enableCalled, started, inStartQueue;
        public bool useGUILayout { get; set; } = true;

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutines.Start(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Engine.Method(GetType(), methodName, value == null ? typeof(void) : value.GetType());
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
            // For a destroyed or inactive object this stub returns an empty coroutine, unlike
            // Unity, which logs an error and returns null.
            if (destroyed || go == null || !go.activeInHierarchy) return Coroutines.Start(this, Enumerable.Empty<object>().GetEnumerator(), methodName);
            var e = Engine.Call(this, m, m.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
            return e == null ? null : Coroutines.Start(this, e, methodName);
        }
        public void StopCoroutine(IEnumerator routine)
        {
            if (routine == null) return;
            foreach (var c in Coroutines.All.ToArray()) if (ReferenceEquals(c.owner, this) && ReferenceEquals(c.root, routine)) Coroutines.Stop(c);
        }
        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && ReferenceEquals(routine.owner, this)) Coroutines.Stop(routine);
        }
        public void StopCoroutine(string methodName)
        {
            foreach (var c in Coroutines.All.ToArray()) if (ReferenceEquals(c.owner, this) && c.method == methodName) Coroutines.Stop(c);
        }
        public void StopAllCoroutines() => Coroutines.StopAll(this);

        public void Invoke(string methodName, float time) => Invokes.Add(this, methodName, time, 0, false);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Invokes.Add(this, methodName, time, repeatRate, true);
        public void CancelInvoke() => Invokes.CancelAll(this, null);
        public void CancelInvoke(string methodName) => Invokes.CancelAll(this, methodName);
        public bool IsInvoking() => Invokes.Has(this, null);
        public bool IsInvoking(string methodName) => Invokes.Has(this, methodName);

        public static void print(object message) => Debug.Log(message);
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var o = (ScriptableObject)Activator.CreateInstance(type, true);
            var awake = Engine.Method(type, "Awake");
            if (awake != null) Engine.Call(o, awake, null);
            var en = Engine.Method(type, "OnEnable");
            if (en != null) Engine.Call(o, en, null);
            return o;
        }
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    }
}
