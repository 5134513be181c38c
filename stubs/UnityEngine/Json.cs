// Stand-in for the Unity engine, written from the calls the program makes: JsonUtility with Unity's serialization rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    // Public and [SerializeField] fields of the object and of nested [Serializable] types; arrays and List<T>; enums as integers;
    // no properties, no dictionaries. Null nested objects are written default-constructed, null strings as "".
    public static class JsonUtility
    {
        const int MaxDepth = 10;

        public static string ToJson(object obj) => ToJson(obj, false);
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            var t = obj.GetType();
            if (t.IsPrimitive || obj is string || t.IsEnum || Ser.ElementType(t) != null || t.IsArray) return "{}";
            var sb = new StringBuilder();
            WriteObject(sb, obj, prettyPrint, 0);
            return sb.ToString();
        }

        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (type == null) throw new ArgumentNullException(nameof(type));
            if (typeof(Object).IsAssignableFrom(type)) throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            var obj = New(type);
            FromJsonOverwrite(json, obj, out obj);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
            FromJsonOverwrite(json, objectToOverwrite, out _);
        }

        static void FromJsonOverwrite(string json, object target, out object result)
        {
            if (string.IsNullOrWhiteSpace(json)) throw new ArgumentException("JSON parse error: The document is empty.");
            JsonDocument doc;
            try { doc = JsonDocument.Parse(json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }); }
            catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message); }
            using (doc)
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                ReadInto(target, doc.RootElement, 0);
            }
            result = target;
        }

        static object New(Type t)
        {
            if (t.IsValueType) return Activator.CreateInstance(t);
            if (t.IsAbstract || t.IsInterface) return null;
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        // ---- writing ----
        static void NewLine(StringBuilder sb, bool pretty, int depth) { if (pretty) sb.Append('\n').Append(' ', depth * 4); }

        static void WriteObject(StringBuilder sb, object obj, bool pretty, int depth)
        {
            sb.Append('{');
            bool first = true;
            foreach (var f in Ser.Fields(obj.GetType()))
            {
                if (!first) sb.Append(',');
                first = false;
                NewLine(sb, pretty, depth + 1);
                WriteString(sb, f.Name);
                sb.Append(pretty ? ": " : ":");
                WriteValue(sb, f.GetValue(obj), f.FieldType, pretty, depth + 1);
            }
            if (!first) NewLine(sb, pretty, depth);
            sb.Append('}');
        }

        static void WriteValue(StringBuilder sb, object v, Type t, bool pretty, int depth)
        {
            if (t == typeof(string)) { WriteString(sb, (string)v ?? ""); return; }
            if (t == typeof(bool)) { sb.Append((bool)v ? "true" : "false"); return; }
            if (t.IsEnum) { sb.Append(Convert.ToInt64(v, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)); return; }
            if (t == typeof(float)) { sb.Append(((float)v).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (t == typeof(double)) { sb.Append(((double)v).ToString("R", CultureInfo.InvariantCulture)); return; }
            if (t == typeof(char)) { sb.Append(((int)(char)v).ToString(CultureInfo.InvariantCulture)); return; }
            if (t.IsPrimitive) { sb.Append(Convert.ToString(v, CultureInfo.InvariantCulture)); return; }
            if (typeof(Object).IsAssignableFrom(t)) { sb.Append("{\"instanceID\":").Append(v is Object o && o != null ? o.GetInstanceID() : 0).Append('}'); return; }
            var el = Ser.ElementType(t);
            if (el != null)
            {
                sb.Append('[');
                int n = 0;
                if (v is IList list)
                    foreach (var e in list)
                    {
                        if (n++ > 0) sb.Append(',');
                        NewLine(sb, pretty, depth + 1);
                        WriteValue(sb, e, el, pretty, depth + 1);
                    }
                if (n > 0) NewLine(sb, pretty, depth);
                sb.Append(']');
                return;
            }
            if (depth > MaxDepth) { sb.Append("{}"); return; }
            // Fields come from the value's runtime type here, so a subclass stored in a base-typed
            // field writes its extra fields, unlike Unity, which serializes a plain [Serializable]
            // field by its declared type only.
            WriteObject(sb, v ?? New(t) ?? new object(), pretty, depth);
        }

        static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < 0x20) sb.Append("\\u").Append(((int)c).ToString("x4")); else sb.Append(c);
                        break;
                }
            }
            sb.Append('"');
        }

        // ---- reading ----
        static void ReadInto(object target, JsonElement e, int depth)
        {
            var fields = Ser.Fields(target.GetType());
            var byName = new Dictionary<string, JsonElement>();
            foreach (var p in e.EnumerateObject()) byName[p.Name] = p.Value;
            foreach (var f in fields)
            {
                var ft = f.FieldType;
                bool nestedClass = IsNested(ft);
                if (!byName.TryGetValue(f.Name, out var v))
                {
                    // Unity creates nested serializable objects even when their key is missing.
                    if (nestedClass && !ft.IsValueType && f.GetValue(target) == null && depth < MaxDepth) f.SetValue(target, New(ft));
                    continue;
                }
                if (Read(v, ft, f.GetValue(target), depth + 1, out var r)) f.SetValue(target, r);
            }
        }

        static bool IsNested(Type t) => !t.IsPrimitive && !t.IsEnum && t != typeof(string) && !typeof(Object).IsAssignableFrom(t) && Ser.ElementType(t) == null;

        static bool Read(JsonElement v, Type t, object existing, int depth, out object result)
        {
            result = null;
            var k = v.ValueKind;
            try
            {
                if (t == typeof(string))
                {
                    if (k == JsonValueKind.String) result = v.GetString();
                    else if (k == JsonValueKind.Number || k == JsonValueKind.True || k == JsonValueKind.False) result = v.GetRawText();
                    else return false;
                    return true;
                }
                if (t == typeof(bool))
                {
                    if (k == JsonValueKind.True || k == JsonValueKind.False) result = k == JsonValueKind.True;
                    else if (k == JsonValueKind.Number) result = v.GetDouble() != 0;
                    else if (k == JsonValueKind.String && bool.TryParse(v.GetString(), out var b)) result = b;
                    else return false;
                    return true;
                }
                if (t.IsEnum)
                {
                    if (k == JsonValueKind.Number) result = Enum.ToObject(t, v.TryGetInt64(out var l) ? l : (long)v.GetDouble());
                    else if (k == JsonValueKind.String && Enum.TryParse(t, v.GetString(), true, out var en)) result = en;
                    else return false;
                    return true;
                }
                if (t.IsPrimitive)
                {
                    double d; decimal m = 0;
                    if (k == JsonValueKind.Number) { d = v.GetDouble(); v.TryGetDecimal(out m); }
                    else if (k == JsonValueKind.String && double.TryParse(v.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) decimal.TryParse(v.GetString(), NumberStyles.Float, CultureInfo.InvariantCulture, out m);
                    else return false;
                    if (t == typeof(float)) result = (float)d;
                    else if (t == typeof(double)) result = d;
                    else if (t == typeof(char)) result = (char)(long)d;
                    else if (t == typeof(long)) result = m != 0 || d == 0 ? (long)decimal.Truncate(m) : (long)d;
                    else if (t == typeof(ulong)) result = m != 0 || d == 0 ? (ulong)decimal.Truncate(m) : (ulong)d;
                    else result = Convert.ChangeType(Math.Truncate(d), t, CultureInfo.InvariantCulture);
                    return true;
                }
                if (typeof(Object).IsAssignableFrom(t)) return false;
                var el = Ser.ElementType(t);
                if (el != null)
                {
                    if (k != JsonValueKind.Array) return false;
                    var items = new List<object>();
                    foreach (var item in v.EnumerateArray())
                        items.Add(Read(item, el, null, depth + 1, out var r) ? r : (el.IsValueType ? Activator.CreateInstance(el) : IsNested(el) ? New(el) : null));
                    if (t.IsArray)
                    {
                        var arr = Array.CreateInstance(el, items.Count);
                        for (int i = 0; i < items.Count; i++) arr.SetValue(items[i], i);
                        result = arr;
                    }
                    else
                    {
                        var list = (IList)Activator.CreateInstance(t);
                        foreach (var it in items) list.Add(it);
                        result = list;
                    }
                    return true;
                }
                if (depth > MaxDepth) return false;
                var obj = existing ?? New(t);
                if (obj == null) return false;
                if (k == JsonValueKind.Object) ReadInto(obj, v, depth);
                result = obj;
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is OverflowException || ex is InvalidOperationException || ex is InvalidCastException)
            {
                return false;
            }
        }
    }
}
