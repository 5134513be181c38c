// Stand-in for the Unity engine, written from the calls the program makes: GameObject and its component queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
    public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new List<Component>();
        internal Transform tr;
        internal bool activeSelfFlag = true, inScene, blank, dontDestroy;
        internal int blankDepth;
        // blank: made to fill a field, it gets a parent of its own when its parent is asked for; that parent is a holder, left out of paths
        internal bool ownParentPending, holder;
        // a prefab's view: how many widgets each list field holds, and for some where they stand (Resources/<path>.view.json)
        internal Dictionary<string, Blank.ListView> view;
        string tagName = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true, false) { Engine.Roots.Add(this); }
        public GameObject(string name, params Type[] components) : this(name) { foreach (var t in components) AddComponent(t); }
        internal GameObject(string name, bool inScene, bool rect)
        {
            this.name = name;
            this.inScene = inScene;
            tr = rect ? new RectTransform() : new Transform();
            tr.go = this;
            comps.Add(tr);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public bool activeSelf => activeSelfFlag;
        public bool activeInHierarchy => !destroyed && inScene && ActiveChain;
        internal bool ActiveChain => activeSelfFlag && (tr.parentT == null || tr.parentT.go.ActiveChain);
        public string tag { get => tagName; set => tagName = value ?? "Untagged"; }
        public int layer { get; set; }
        public bool isStatic { get; set; }
        public SceneManagement.Scene scene => SceneManagement.SceneManager.GetActiveScene();
        public bool CompareTag(string t) => tagName == t;

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value || destroyed) return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            bool now = activeInHierarchy;
            if (was != now) { if (now) Engine.Activate(this); else Engine.Deactivate(this); }
        }

        internal void SetInScene(bool v)
        {
            inScene = v;
            foreach (var c in tr.children) c.go.SetInScene(v);
        }

        // ---- components ----
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type t)
        {
            if (t == null || !typeof(Component).IsAssignableFrom(t) || t.IsAbstract) { Debug.LogError("AddComponent asking for invalid type " + t); return null; }
            if (t == typeof(Transform)) return tr;
            if (t == typeof(RectTransform)) { if (!(tr is RectTransform)) tr.ReplaceWithRect(); return tr; }
            foreach (RequireComponent rc in t.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && FindComp(req) == null && !req.IsAbstract) AddComponent(req);
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = this;
            comps.Add(c);
            if (blank) Blank.Fill(c);
            if (c is MonoBehaviour mb && activeInHierarchy) Engine.Awaken(mb);
            return c;
        }

        internal Component FindComp(Type t)
        {
            foreach (var c in comps) if (t.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            var c = FindComp(type);
            if (c == null && blank && !destroyed) { var k = Blank.Concrete(type); if (k != null) c = AddComponent(k); }
            return c;
        }
        public Component GetComponent(string type) => comps.FirstOrDefault(c => c.GetType().Name == type || c.GetType().FullName == type);
        public bool TryGetComponent<T>(out T component) { component = (T)(object)FindComp(typeof(T)); return component != null; }
        public bool TryGetComponent(Type type, out Component component) { component = FindComp(type); return component != null; }

        public Component[] GetComponents(Type type) => comps.Where(type.IsInstanceOfType).ToArray();
        public T[] GetComponents<T>() => comps.Where(c => c is T).Cast<T>().ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }
        public void GetComponents(Type type, List<Component> results) { results.Clear(); results.AddRange(GetComponents(type)); }

        public T GetComponentInChildren<T>() => (T)(object)GetComponentInChildren(typeof(T), false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var r = Descend(this, includeInactive).Select(g => g.FindComp(type)).FirstOrDefault(c => c != null);
            // blank: made on a child named after the type, which a later Find("..._Text") takes as its own (see Transform.Find)
            if (r == null && blank && !destroyed && Blank.Concrete(type) != null) r = Blank.Child(this, type.Name, false, false).GetComponent(type);
            return r;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Descend(this, includeInactive).SelectMany(g => g.comps).Where(c => c is T).Cast<T>().ToArray();
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);
        public Component[] GetComponentsInChildren(Type type) => GetComponentsInChildren(type, false);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) => Descend(this, includeInactive).SelectMany(g => g.comps).Where(type.IsInstanceOfType).ToArray();

        public T GetComponentInParent<T>() => (T)(object)GetComponentInParent(typeof(T), false);
        public T GetComponentInParent<T>(bool includeInactive) => (T)(object)GetComponentInParent(typeof(T), includeInactive);
        public Component GetComponentInParent(Type type) => GetComponentInParent(type, false);
        public Component GetComponentInParent(Type type, bool includeInactive) => Ascend(includeInactive).Select(g => g.FindComp(type)).FirstOrDefault(c => c != null);
        public T[] GetComponentsInParent<T>() => GetComponentsInParent<T>(false);
        public T[] GetComponentsInParent<T>(bool includeInactive) => Ascend(includeInactive).SelectMany(g => g.comps).Where(c => c is T).Cast<T>().ToArray();
        public void GetComponentsInParent<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInParent<T>(includeInactive)); }
        public Component[] GetComponentsInParent(Type type) => GetComponentsInParent(type, false);
        public Component[] GetComponentsInParent(Type type, bool includeInactive) => Ascend(includeInactive).SelectMany(g => g.comps).Where(type.IsInstanceOfType).ToArray();

        static IEnumerable<GameObject> Descend(GameObject g, bool includeInactive)
        {
            if (!includeInactive && !g.ActiveChain) yield break;
            yield return g;
            foreach (var c in g.tr.children.ToArray())
                foreach (var d in Descend(c.go, includeInactive)) yield return d;
        }
        IEnumerable<GameObject> Ascend(bool includeInactive)
        {
            for (var t = tr; t != null; t = t.parentT)
                if (includeInactive || t.go.ActiveChain) yield return t.go;
        }

        // ---- messages ----
        public void SendMessage(string methodName) => Engine.Send(this, methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.Send(this, methodName, value, options);
        public void SendMessage(string methodName, SendMessageOptions options) => Engine.Send(this, methodName, null, options);
        public void BroadcastMessage(string methodName) => BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, object parameter) => BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver);
        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            bool any = false;
            foreach (var g in Descend(this, false).ToList()) any |= Engine.Send(g, methodName, parameter, SendMessageOptions.DontRequireReceiver);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
        }
        public void SendMessageUpwards(string methodName) => SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessageUpwards(string methodName, object value) => SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (var g in Ascend(false).ToList()) any |= Engine.Send(g, methodName, value, SendMessageOptions.DontRequireReceiver);
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // ---- scene search ----
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') < 0) return Engine.Walk(true).FirstOrDefault(g => g.name == name);
            bool rooted = name.StartsWith("/");
            var parts = name.Trim('/').Split('/');
            var starts = rooted ? Engine.Roots.Where(g => g.activeInHierarchy) : Engine.Walk(true);
            foreach (var s in starts.ToList())
            {
                if (s.name != parts[0]) continue;
                var t = s.tr;
                for (int i = 1; i < parts.Length && t != null; i++) t = t.children.FirstOrDefault(c => c.go.name == parts[i] && c.go.activeInHierarchy);
                if (t != null) return t.go;
            }
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Walk(true).FirstOrDefault(g => g.tagName == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Walk(true).Where(g => g.tagName == tag).ToArray();
        public static GameObject CreatePrimitive(PrimitiveType type) { var g = new GameObject(type.ToString()); g.AddComponent<MeshFilter>(); g.AddComponent<MeshRenderer>(); return g; }
    }
}
