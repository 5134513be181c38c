// Stand-in for the Unity engine, written from the calls the program makes: blank objects, which stand for the scenes and prefabs that are not there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // On a blank object, serialized engine-type fields left null are filled before Awake with blank children or blank assets
    // named after the field; GetComponent, Find, GetChild and GetComponentInChildren never come back empty.
    internal static class Blank
    {
        internal const int MaxDepth = 6;
        const int ListSize = 4, AssetListSize = 6;

        // Children asked for by Find/GetChild keep their parent's depth; those made to fill a field are one deeper.
        internal static GameObject Child(GameObject parent, string name, bool forceNew = false, bool forField = true)
        {
            if (!forceNew)
                foreach (var c in parent.tr.children)
                    if (c.go.name == name) return c.go;
            var g = new GameObject(name, parent.inScene, true) { blank = true, blankDepth = parent.blankDepth + (forField ? 1 : 0) };
            g.tr.Attach(parent.tr);
            return g;
        }

        // A blank widget asked for its parent gets one of its own, as in a real prefab (a holder between it and its owner).
        internal static void OwnParent(GameObject g)
        {
            g.ownParentPending = false;
            var owner = g.tr.parentT;
            if (owner == null) return;
            var h = new GameObject(g.name, owner.go.inScene, true) { blank = true, holder = true, blankDepth = g.blankDepth, activeSelfFlag = true };
            int at = owner.children.IndexOf(g.tr);
            h.tr.Attach(owner);
            owner.children.Remove(h.tr);
            owner.children.Insert(at, h.tr);
            h.tr.localPosition = Vector3.zero;
            g.tr.Attach(h.tr);
        }

        // The children as paths show them: a holder's children stand in its place.
        internal static IEnumerable<Transform> Shown(Transform t)
        {
            foreach (var c in t.children.ToArray())
                if (c.go.holder) foreach (var d in Shown(c)) yield return d;
                else yield return c;
        }

        // What a prefab's view says of one list field: how many widgets, their names, where they stand, what more they carry.
        internal sealed class ListView
        {
            internal int count;
            internal string[] names, with;
            internal string under;
            internal Dictionary<string, string[]> set;
            // a field named like a prefab that the prefab holds as a hidden child (a template) rather than an asset
            internal bool template;
        }

        // What the nearest prefab's view says of a list field, if it names one.
        static ListView ViewOf(GameObject go, string field)
        {
            for (var t = go.tr; t != null; t = t.parentT)
                if (t.go.view != null && t.go.view.TryGetValue(field, out ListView v)) return v;
            return null;
        }

        // A prefab's view in the program's Resources: {"lists": {"mField": 8}}, or for a list whose widgets the prefab
        // places and fills: {"lists": {"mField": {"names": [..], "under": "path", "with": ["Class"], "set": {"mField": [..]}}}};
        // "templates": ["mItemPrefab"] names prefab fields that the prefab holds as hidden children.
        static Dictionary<string, ListView> View(string path)
        {
            var f = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".view.json");
            if (!System.IO.File.Exists(f)) return null;
            using var doc = System.Text.Json.JsonDocument.Parse(System.IO.File.ReadAllText(f));
            var res = new Dictionary<string, ListView>();
            if (doc.RootElement.TryGetProperty("lists", out var lists))
                foreach (var p in lists.EnumerateObject())
                {
                    var v = new ListView();
                    if (p.Value.ValueKind == System.Text.Json.JsonValueKind.Number) v.count = p.Value.GetInt32();
                    else
                    {
                        v.names = Strings(p.Value, "names");
                        v.with = Strings(p.Value, "with");
                        v.under = p.Value.TryGetProperty("under", out var u) ? u.GetString() : null;
                        v.count = v.names != null ? v.names.Length : p.Value.TryGetProperty("count", out var c) ? c.GetInt32() : ListSize;
                        if (p.Value.TryGetProperty("set", out var set))
                        {
                            v.set = new Dictionary<string, string[]>();
                            foreach (var q in set.EnumerateObject()) v.set[q.Name] = q.Value.EnumerateArray().Select(e => e.ToString()).ToArray();
                        }
                    }
                    res[p.Name] = v;
                }
            if (doc.RootElement.TryGetProperty("templates", out var templates))
                foreach (var t in templates.EnumerateArray()) res[t.GetString()] = new ListView { template = true };
            return res;
        }

        static string[] Strings(System.Text.Json.JsonElement e, string name) =>
            e.TryGetProperty(name, out var a) ? a.EnumerateArray().Select(x => x.GetString()).ToArray() : null;

        // The view's values for the serialized fields of one widget of a list (strings, numbers, booleans).
        static void SetFields(Object o, ListView v, int i)
        {
            if (v == null || o == null) return;
            var g = o as GameObject ?? (o as Component)?.go;
            if (v.with != null && g != null)
                foreach (var n in v.with) { var t = ProgramType(n); if (t != null && g.FindComp(t) == null) g.AddComponent(t); }
            if (v.set == null || !(o is Component c)) return;
            foreach (var kv in v.set)
            {
                var fi = Ser.Fields(c.GetType()).FirstOrDefault(x => x.Name == kv.Key);
                if (fi != null && i < kv.Value.Length) fi.SetValue(c, Convert.ChangeType(kv.Value[i], fi.FieldType, System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        // A blank, inactive-template prefab (not in the scene) carrying the program's MonoBehaviour of that name, if any.
        internal static GameObject Prefab(string path)
        {
            int slash = path.TrimEnd('/').LastIndexOf('/');
            string name = slash < 0 ? path.TrimEnd('/') : path.TrimEnd('/').Substring(slash + 1);
            var g = new GameObject(name, false, true) { blank = true, view = View(path) };
            var t = ProgramType(name);
            if (t != null) g.AddComponent(t);
            return g;
        }

        internal static Type Concrete(Type t)
        {
            if (!typeof(Component).IsAssignableFrom(t) || t.ContainsGenericParameters) return null;
            if (t == typeof(UI.Graphic) || t == typeof(UI.MaskableGraphic)) return typeof(UI.Image);
            if (t == typeof(UI.Selectable)) return typeof(UI.Button);
            if (t.IsAbstract || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(Renderer)) return null;
            return t;
        }

        internal static Object Asset(Type t, string name)
        {
            if (t == typeof(Sprite)) return Sprite.Blank(name);
            if (t == typeof(Texture) || t == typeof(Texture2D)) return new Texture2D(100, 100) { name = name };
            if (t == typeof(Material)) return new Material(Shader.Find("Standard")) { name = name };
            if (t == typeof(TextAsset)) return new TextAsset("") { name = name };
            if (t == typeof(Object) || t.IsAbstract || typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject)) return null;
            try
            {
                var o = typeof(ScriptableObject).IsAssignableFrom(t) ? ScriptableObject.CreateInstance(t) : (Object)Activator.CreateInstance(t, true);
                o.name = name;
                return o;
            }
            catch (Exception) { return null; }
        }

        static Object Make(GameObject owner, Type t, string name)
        {
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                // A field meant to hold a prefab gets a prefab (outside the scene), not a live child; a template a hidden child.
                bool prefab = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 && ViewOf(owner, name)?.template != true;
                var k = t == typeof(GameObject) ? t : Concrete(t);
                if (k == null) return null;
                var g = prefab ? new GameObject(name, false, true) { blank = true, blankDepth = owner.blankDepth + 1 } : Child(owner, name);
                if (!prefab && g.tr.parentT == owner.tr) g.ownParentPending = true;
                if (ViewOf(owner, name)?.template == true) g.activeSelfFlag = false;
                if (t == typeof(GameObject)) return g;
                return typeof(Transform).IsAssignableFrom(k) ? g.tr : g.GetComponent(k);
            }
            return Asset(t, name);
        }

        internal static void Fill(Component c)
        {
            var go = c.go;
            if (!go.blank || go.blankDepth >= MaxDepth) return;
            c.FillBlank();
            foreach (var f in Ser.Fields(c.GetType()))
            {
                if (f.IsDefined(typeof(HideInInspector), false)) continue;
                var ft = f.FieldType;
                if (typeof(Object).IsAssignableFrom(ft))
                {
                    if ((f.GetValue(c) as Object) == null) { var v = Make(go, ft, f.Name); if (v != null) f.SetValue(c, v); }
                    continue;
                }
                var el = Ser.ElementType(ft);
                if (el == null || !typeof(Object).IsAssignableFrom(el)) continue;
                var cur = f.GetValue(c) as IList;
                // a few: four objects (tabs, rows, seats), six assets (the sprites of a state)
                bool objects = el == typeof(GameObject) || typeof(Component).IsAssignableFrom(el);
                var lv = ViewOf(go, f.Name);
                int n = cur == null || cur.Count == 0 ? lv?.count ?? (objects ? ListSize : AssetListSize) : cur.Count;
                var items = new List<Object>();
                // objects of a list stand under a child named after the field (or where the view puts them), each named by its index ("mTabs/2") or as the view names it
                GameObject holder = null;
                for (int i = 0; i < n; i++)
                {
                    var o = cur != null && i < cur.Count ? cur[i] as Object : null;
                    if (o == null && objects && holder == null) holder = lv?.under != null ? go.tr.Find(lv.under).go : Child(go, f.Name);
                    if (o == null && objects) { o = Make(holder, el, lv?.names != null && i < lv.names.Length ? lv.names[i] : i.ToString()); SetFields(o, lv, i); }
                    items.Add(o != null ? o : Make(go, el, f.Name + i));
                }
                if (ft.IsArray)
                {
                    var arr = Array.CreateInstance(el, n);
                    for (int i = 0; i < n; i++) arr.SetValue(items[i], i);
                    f.SetValue(c, arr);
                }
                else
                {
                    var list = cur ?? (IList)Activator.CreateInstance(ft);
                    list.Clear();
                    foreach (var o in items) list.Add(o);
                    f.SetValue(c, list);
                }
            }
        }

        // ---- program MonoBehaviour lookup by simple class name, over every loaded assembly ----
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static int scannedAssemblies = -1;

        internal static Type ProgramType(string name)
        {
            lock (types)
            {
                var asms = AppDomain.CurrentDomain.GetAssemblies();
                if (asms.Length != scannedAssemblies)
                {
                    scannedAssemblies = asms.Length;
                    types.Clear();
                    foreach (var a in asms)
                    {
                        if (a == Ser.EngineAsm || a.IsDynamic) continue;
                        var n = a.GetName().Name ?? "";
                        if (n.StartsWith("System") || n.StartsWith("Microsoft") || n == "mscorlib" || n == "netstandard") continue;
                        Type[] ts;
                        try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types.Where(x => x != null).ToArray(); }
                        foreach (var t in ts)
                            if (typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters && !types.ContainsKey(t.Name))
                                types[t.Name] = t;
                    }
                }
                return types.TryGetValue(name, out var r) ? r : null;
            }
        }
    }
}
