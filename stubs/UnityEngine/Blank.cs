// Stand-in for the Unity engine, written from the calls the program makes: blank objects, which stand for the scenes and prefabs that are not there.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // On a blank object, serialized engine-type fields left null are filled before Awake with blank children or blank assets
    // named after the field (not those of the component's own type); GetComponent, Find, GetChild and GetComponentInChildren
    // never come back empty.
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
            if (!forField) ViewChildren(parent, g);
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

        // The size the nearest prefab's view gives a list field, if it names one.
        static int? ViewSize(GameObject go, string field) => ListOf(go, field)?.count;

        // What the nearest prefab's view says of a list field, if it names one.
        static ListView ListOf(GameObject go, string field)
        {
            for (var t = go.tr; t != null; t = t.parentT)
                if (t.go.view != null && t.go.view.lists.TryGetValue(field, out var v)) return v;
            return null;
        }

        // A prefab field that the nearest prefab's view says the prefab holds as a hidden child (a template).
        static bool IsTemplate(GameObject go, string field)
        {
            for (var t = go.tr; t != null; t = t.parentT)
                if (t.go.view != null && t.go.view.templates.Contains(field)) return true;
            return false;
        }

        // A prefab's view in the program's Resources: {"lists": {"mField": 8}, "values": {"mWidget": {"mField": 1}},
        // "children": {"mWidget": {"childName": "ComponentType"}}, "names": {"mField": "Name"},
        // "places": {"mField": "mOther/{i}/Value"}}: list sizes, the values a widget's serialized fields hold, the children
        // (with a component each) a widget or prefab field holds (a widget of a list is named "mField/2" there), the names
        // the real prefab gives the objects of some fields where the code checks them by name, and where the widgets of a
        // list sit ({i} their index), as the real prefab has them. A list may also be described as
        // {"mField": {"count": 3, "names": [..], "under": "path", "with": ["Class"], "set": {"mField": [..]}}}: its widgets
        // named, standing under a widget of the prefab, carrying classes and given values one by one; "templates":
        // ["mItemPrefab"] names prefab fields that the prefab holds as hidden children.
        internal sealed class View
        {
            internal readonly Dictionary<string, ListView> lists = new Dictionary<string, ListView>();
            internal readonly HashSet<string> templates = new HashSet<string>();
            internal readonly Dictionary<string, System.Text.Json.JsonElement> values = new Dictionary<string, System.Text.Json.JsonElement>();
            internal readonly Dictionary<string, System.Text.Json.JsonElement> children = new Dictionary<string, System.Text.Json.JsonElement>();
            internal readonly Dictionary<string, string> names = new Dictionary<string, string>();
            internal readonly Dictionary<string, string> places = new Dictionary<string, string>();
        }

        internal sealed class ListView
        {
            internal int count;
            internal string[] names, with;
            internal string under;
            internal Dictionary<string, string[]> set;
        }

        static View ReadView(string path)
        {
            var f = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + ".view.json");
            if (!System.IO.File.Exists(f)) return null;
            var root = System.Text.Json.JsonDocument.Parse(System.IO.File.ReadAllText(f)).RootElement;
            var res = new View();
            if (root.TryGetProperty("lists", out var lists))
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
                    res.lists[p.Name] = v;
                }
            if (root.TryGetProperty("templates", out var templates))
                foreach (var t in templates.EnumerateArray()) res.templates.Add(t.GetString());
            if (root.TryGetProperty("values", out var values))
                foreach (var p in values.EnumerateObject()) res.values[p.Name] = p.Value;
            if (root.TryGetProperty("children", out var children))
                foreach (var p in children.EnumerateObject()) res.children[p.Name] = p.Value;
            if (root.TryGetProperty("places", out var places))
                foreach (var p in places.EnumerateObject()) res.places[p.Name] = p.Value.GetString();
            if (root.TryGetProperty("names", out var named))
                foreach (var p in named.EnumerateObject()) res.names[p.Name] = p.Value.GetString();
            return res;
        }

        static string[] Strings(System.Text.Json.JsonElement e, string name) =>
            e.TryGetProperty(name, out var a) ? a.EnumerateArray().Select(x => x.GetString()).ToArray() : null;

        // The view's classes and values for the serialized fields of one widget of a list (strings, numbers, booleans).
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

        // The name the nearest prefab's view gives a field's object, if it names one; else the field's name.
        static string ViewName(GameObject go, string field)
        {
            for (var t = go.tr; t != null; t = t.parentT)
                if (t.go.view != null && t.go.view.names.TryGetValue(field, out string n)) return n;
            return field;
        }

        // What the nearest prefab's view says of a widget, by the widget's name (values or children).
        static System.Text.Json.JsonElement? ViewOf(GameObject from, string name, bool children)
        {
            for (var t = from.tr; t != null; t = t.parentT)
                if (t.go.view != null && (children ? t.go.view.children : t.go.view.values).TryGetValue(name, out var e)) return e;
            return null;
        }

        // The children a view gives a widget made to fill a field or asked for by name (or a scroll view's content), each with its component (a program or engine type).
        internal static void ViewChildren(GameObject owner, GameObject g)
        {
            var spec = ViewOf(owner, owner.name + "/" + g.name, true) ?? ViewOf(owner, g.name, true);
            if (spec == null) return;
            foreach (var p in spec.Value.EnumerateObject())
            {
                var c = Child(g, p.Name);
                var t = ProgramType(p.Value.GetString()) ?? EngineAsm().FirstOrDefault(x => x.Name == p.Value.GetString() && typeof(Component).IsAssignableFrom(x));
                if (t != null && c.FindComp(t) == null) c.AddComponent(t);
            }
        }

        // Where the nearest prefab's view places the widgets of a list field, if it does.
        static string ViewPlace(GameObject go, string field)
        {
            for (var t = go.tr; t != null; t = t.parentT)
                if (t.go.view != null && t.go.view.places.TryGetValue(field, out var p)) return p;
            return null;
        }

        static Type[] engineTypes;
        static Type[] EngineAsm() => engineTypes ??= Ser.EngineAsm.GetTypes();

        // The values a view gives the serialized fields of a widget's component.
        static void ViewValues(Component c)
        {
            var spec = ViewOf(c.go, c.go.name, false);
            if (spec == null) return;
            foreach (var f in Ser.Fields(c.GetType()))
            {
                if (!spec.Value.TryGetProperty(f.Name, out var v)) continue;
                var ft = f.FieldType;
                object o = ft == typeof(bool) ? v.GetBoolean() : ft.IsEnum ? (v.ValueKind == System.Text.Json.JsonValueKind.String ? Enum.Parse(ft, v.GetString()) : Enum.ToObject(ft, v.GetInt32()))
                    : ft == typeof(string) ? v.GetString() : Convert.ChangeType(v.GetDouble(), ft);
                f.SetValue(c, o);
            }
        }

        // A blank, inactive-template prefab (not in the scene) carrying the program's MonoBehaviour of that name, if any.
        internal static GameObject Prefab(string path)
        {
            int slash = path.TrimEnd('/').LastIndexOf('/');
            string name = slash < 0 ? path.TrimEnd('/') : path.TrimEnd('/').Substring(slash + 1);
            var g = new GameObject(name, false, true) { blank = true, view = ReadView(path) };
            // the children its view gives the prefab itself, under the prefab's name (pages that come in pairs)
            ViewChildren(g, g);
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
                bool template = IsTemplate(owner, name);
                bool prefab = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 && !template;
                var k = t == typeof(GameObject) ? t : Concrete(t);
                if (k == null) return null;
                var g = prefab ? new GameObject(name, false, true) { blank = true, blankDepth = owner.blankDepth + 1 } : Child(owner, name);
                if (!prefab && g.tr.parentT == owner.tr) g.ownParentPending = true;
                if (template) g.activeSelfFlag = false;
                ViewChildren(owner, g);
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
            ViewValues(c);
            foreach (var f in Ser.Fields(c.GetType()))
            {
                if (f.IsDefined(typeof(HideInInspector), false)) continue;
                var ft = f.FieldType;
                // a field of the component's own type points at another instance in a real prefab (a twin): left empty
                if (ft == c.GetType()) continue;
                if (typeof(Object).IsAssignableFrom(ft))
                {
                    if ((f.GetValue(c) as Object) == null) { var v = Make(go, ft, ViewName(go, f.Name)); if (v != null) f.SetValue(c, v); }
                    continue;
                }
                var el = Ser.ElementType(ft);
                if (el == null || !typeof(Object).IsAssignableFrom(el)) continue;
                var cur = f.GetValue(c) as IList;
                // a few: four objects (tabs, rows, seats), six assets (the sprites of a state)
                bool objects = el == typeof(GameObject) || typeof(Component).IsAssignableFrom(el);
                // the prefab's view gives the size (its data stands in for the field's initializer)
                int n = ViewSize(go, f.Name) ?? (cur == null || cur.Count == 0 ? (objects ? ListSize : AssetListSize) : cur.Count);
                var items = new List<Object>();
                // objects of a list stand under a child named after the field (or the widget the view puts them under), each
                // named by its index ("mTabs/2") or as the view names it, or where the view places them one by one
                GameObject holder = null;
                var place = objects ? ViewPlace(go, f.Name) : null;
                var lv = ListOf(go, f.Name);
                for (int i = 0; i < n; i++)
                {
                    var o = cur != null && i < cur.Count ? cur[i] as Object : null;
                    if (o == null && place != null)
                    {
                        var at = go;
                        var parts = place.Replace("{i}", i.ToString()).Split('/');
                        for (int k = 0; k < parts.Length - 1; k++) at = Child(at, parts[k]);
                        items.Add(Make(at, el, parts[parts.Length - 1]));
                        continue;
                    }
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
