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
        const int ListSize = 6;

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

        // A blank, inactive-template prefab (not in the scene) carrying the program's MonoBehaviour of that name, if any.
        internal static GameObject Prefab(string name)
        {
            var g = new GameObject(name, false, true) { blank = true };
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
                // A field meant to hold a prefab gets a prefab (outside the scene), not a live child.
                bool prefab = name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
                var k = t == typeof(GameObject) ? t : Concrete(t);
                if (k == null) return null;
                var g = prefab ? new GameObject(name, false, true) { blank = true, blankDepth = owner.blankDepth + 1 } : Child(owner, name);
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
                int n = cur == null || cur.Count == 0 ? ListSize : cur.Count;
                var items = new List<Object>();
                // objects of a list are siblings under one blank holder named after the field, each named by its index
                // (as a prefab's tab bar or row list); assets keep the field's name and the index
                bool objects = (el == typeof(GameObject) || typeof(Component).IsAssignableFrom(el)) && f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) < 0;
                for (int i = 0; i < n; i++)
                {
                    var o = cur != null && i < cur.Count ? cur[i] as Object : null;
                    items.Add(o != null ? o : objects ? Make(Child(go, f.Name), el, i.ToString()) : Make(go, el, f.Name + i));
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
