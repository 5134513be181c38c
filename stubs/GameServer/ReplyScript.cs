// Stands in for the game server's logic: a reply script (JSON) saying what to send on connect and in answer to each request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace GameServer
{
    internal sealed class ReplyScript
    {
        sealed class Entry
        {
            public JsonNode Cmd, Subcmd;
            public List<KeyValuePair<string, JsonNode>> When = new List<KeyValuePair<string, JsonNode>>();
            public List<JsonNode> Send = new List<JsonNode>();
        }

        static readonly JsonSerializerOptions Compact = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly Regex Placeholder = new Regex(@"\$req\.([A-Za-z0-9_]+(?:\.[A-Za-z0-9_]+)*)");
        static readonly Regex SeqPlaceholder = new Regex(@"\$seq\b");

        // "$seq" gives one more than the last "$seq" did (a logic sequence number that goes up with every frame that carries it)
        int seq;

        readonly bool hasHeartbeat;
        readonly JsonNode heartbeatCmd, heartbeatReply;
        readonly List<JsonNode> onConnect = new List<JsonNode>();
        readonly List<Entry> replies = new List<Entry>();

        public ReplyScript(string json)
        {
            JsonObject root = JsonNode.Parse(string.IsNullOrWhiteSpace(json) ? "{}" : json,
                documentOptions: new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }) as JsonObject
                ?? throw new FormatException("reply script: top level must be an object");
            if (root["heartbeat"] is JsonObject hb)
            {
                hasHeartbeat = true;
                heartbeatCmd = hb["cmd"];
                heartbeatReply = hb["reply"];
            }
            if (root["onConnect"] is JsonArray oc) onConnect.AddRange(oc);
            if (root["replies"] is JsonArray rs)
            {
                foreach (JsonObject r in rs.OfType<JsonObject>())
                {
                    var e = new Entry { Cmd = r["cmd"], Subcmd = r["subcmd"] };
                    if (r["when"] is JsonObject w) foreach (var kv in w) e.When.Add(new KeyValuePair<string, JsonNode>(kv.Key, kv.Value));
                    if (r["send"] is JsonArray s) e.Send.AddRange(s);
                    replies.Add(e);
                }
            }
            // "when" entries first, then those with a subcmd, then plain ones; script order otherwise (stable sort).
            List<Entry> sorted = replies.OrderBy(e => e.When.Count > 0 ? 0 : 1).ThenBy(e => e.Subcmd != null ? 0 : 1).ToList();
            replies.Clear();
            replies.AddRange(sorted);
        }

        public List<string> OnConnect() => onConnect.Select(n => Render(n, null)).ToList();

        /// <summary>The frames to send in answer to a request; empty if nothing matches.</summary>
        public List<string> Answer(string requestText)
        {
            var result = new List<string>();
            JsonNode req;
            try { req = JsonNode.Parse(requestText); } catch (JsonException) { return result; }
            if (req == null) return result;
            JsonNode cmd = Get(req, "cmd");
            if (hasHeartbeat && Same(cmd, heartbeatCmd))
            {
                result.Add(heartbeatReply is JsonValue v && v.TryGetValue(out string raw) ? raw : (heartbeatReply?.ToJsonString(Compact) ?? "null"));
                return result;
            }
            foreach (Entry e in replies)
            {
                if (!Same(cmd, e.Cmd)) continue;
                if (e.Subcmd != null && !Same(Get(req, "subcmd"), e.Subcmd) && !Same(Get(req, "body.subcmd"), e.Subcmd)) continue;
                if (!e.When.All(w => Same(Get(req, w.Key), w.Value))) continue;
                result.AddRange(e.Send.Select(n => Render(n, req)));
                break;
            }
            return result;
        }

        /// <summary>The text of a frame for logs: the values of "token" and "password" fields become "***".</summary>
        public static string Redact(string text)
        {
            if (text == null || (text.IndexOf("token", StringComparison.OrdinalIgnoreCase) < 0 && text.IndexOf("password", StringComparison.OrdinalIgnoreCase) < 0)) return text;
            try
            {
                JsonNode n = JsonNode.Parse(text);
                if (n is JsonObject || n is JsonArray) { RedactNode(n); return n.ToJsonString(Compact); }
            }
            catch (JsonException) { }
            return text;
        }

        static void RedactNode(JsonNode n)
        {
            if (n is JsonObject o)
            {
                foreach (string key in o.Select(kv => kv.Key).ToList())
                {
                    if (key.Equals("token", StringComparison.OrdinalIgnoreCase) || key.Equals("password", StringComparison.OrdinalIgnoreCase)) o[key] = "***";
                    else RedactNode(o[key]);
                }
            }
            else if (n is JsonArray a) foreach (JsonNode c in a) RedactNode(c);
        }

        // A JSON string element is sent as that raw string; anything else as compact JSON. "$req.path" and "$seq" placeholders are filled in.
        string Render(JsonNode template, JsonNode req)
        {
            if (template is JsonValue v && v.TryGetValue(out string raw)) return req == null ? raw : FillText(raw, req);
            JsonNode filled = req == null ? template?.DeepClone() : Fill(template, req);
            return filled?.ToJsonString(Compact) ?? "null";
        }

        JsonNode Fill(JsonNode t, JsonNode req)
        {
            switch (t)
            {
                case JsonObject o:
                    var no = new JsonObject();
                    foreach (var kv in o) no[kv.Key] = Fill(kv.Value, req);
                    return no;
                case JsonArray a:
                    var na = new JsonArray();
                    foreach (JsonNode c in a) na.Add(Fill(c, req));
                    return na;
                case JsonValue v when v.TryGetValue(out string s):
                    Match m = Placeholder.Match(s);
                    if (m.Success && m.Index == 0 && m.Length == s.Length) return Get(req, m.Groups[1].Value)?.DeepClone();
                    if (s == "$seq") return JsonValue.Create(System.Threading.Interlocked.Increment(ref seq));
                    return JsonValue.Create(FillText(s, req));
                default:
                    return t?.DeepClone();
            }
        }

        string FillText(string s, JsonNode req)
        {
            if (s.Contains("$seq")) s = SeqPlaceholder.Replace(s, m => System.Threading.Interlocked.Increment(ref seq).ToString());
            return s.Contains("$req.") ? Placeholder.Replace(s, m => Text(Get(req, m.Groups[1].Value)) ?? "") : s;
        }

        /// <summary>Value at a dotted path; a string holding JSON (such as privatedata) is looked into as well.</summary>
        internal static JsonNode Get(JsonNode node, string path)
        {
            foreach (string seg in path.Split('.'))
            {
                if (node is JsonValue v && v.TryGetValue(out string s) && s.TrimStart().StartsWith("{"))
                {
                    try { node = JsonNode.Parse(s); } catch (JsonException) { return null; }
                }
                if (node is JsonObject o) node = o.TryGetPropertyValue(seg, out JsonNode c) ? c : null;
                else if (node is JsonArray a && int.TryParse(seg, out int i) && i >= 0 && i < a.Count) node = a[i];
                else return null;
            }
            return node;
        }

        static string Text(JsonNode n)
        {
            if (n == null) return null;
            if (n is JsonValue v && v.TryGetValue(out string s)) return s;
            return n.ToJsonString(Compact);
        }

        // Scalars compare by text, numbers by value, so that "1" matches 1.
        static bool Same(JsonNode a, JsonNode b)
        {
            if (a == null || b == null) return a == null && b == null;
            string ta = Text(a), tb = Text(b);
            if (decimal.TryParse(ta, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out decimal da)
                && decimal.TryParse(tb, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out decimal db))
                return da == db;
            return ta == tb;
        }
    }
}
