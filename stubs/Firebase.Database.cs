// Stand-in for the Firebase Realtime Database SDK: a small working database on this machine. The tree is
// JSON, kept in the file StandIn.Engine.DatabasePath (in memory only when that is null), read when first
// used after the path changes and written after every set. Every call does its work at once and returns a
// completed Task; continuations that callers attach with ContinueWith then run on a pool thread, as in
// Unity. Queries follow Firebase's ordering.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Firebase.Database
{
    public class FirebaseDatabase
    {
        private static readonly FirebaseDatabase instance = new FirebaseDatabase();

        // Guards the tree, the loaded path and the push-id state; callers come from pool threads.
        private static readonly object gate = new object();
        private static JsonNode root;
        private static bool loaded;
        private static string loadedPath;

        private FirebaseDatabase()
        {
        }

        public static FirebaseDatabase DefaultInstance
        {
            get { return instance; }
        }

        public DatabaseReference RootReference
        {
            get { return new DatabaseReference(new string[0]); }
        }

        /// <summary>
        /// The path text is only split on '/', with no check of its characters; the Firebase SDK
        /// rejects paths holding '.', '#', '$', '[' or ']', which this stub keeps as ordinary keys.
        /// </summary>
        public DatabaseReference GetReference(string path)
        {
            return RootReference.Child(path);
        }

        /// <summary>Drops the tree held in memory; the next use reads the file again, if there is one.</summary>
        internal static void Reset()
        {
            lock (gate)
            {
                root = null;
                loaded = false;
                loadedPath = null;
            }
        }

        internal static DataSnapshot Read(Query query)
        {
            lock (gate)
            {
                Load();
                JsonNode node = Find(query.Path);
                JsonObject children = node as JsonObject;
                if (children == null)
                {
                    return new DataSnapshot(ToValue(node), 0);
                }

                List<KeyValuePair<string, JsonNode>> list = children.ToList();
                list.Sort((a, b) => Compare(query, a, b));
                if (query.EndAtValue.HasValue)
                {
                    list = list.Where(pair => CompareToNumber(OrderValue(query, pair.Value), query.EndAtValue.Value) <= 0).ToList();
                }
                if (query.Limit.HasValue && list.Count > query.Limit.Value)
                {
                    list = list.Skip(list.Count - query.Limit.Value).ToList();
                }

                // A Dictionary that only ever had entries added enumerates them in the order they were added.
                Dictionary<string, object> value = new Dictionary<string, object>();
                foreach (KeyValuePair<string, JsonNode> pair in list)
                {
                    value.Add(pair.Key, ToValue(pair.Value));
                }
                return new DataSnapshot(value.Count == 0 ? null : value, value.Count);
            }
        }

        internal static void Write(string[] path, JsonNode value)
        {
            lock (gate)
            {
                Load();
                value = Normalize(value);
                if (path.Length == 0)
                {
                    root = value;
                }
                else
                {
                    JsonObject parent = root as JsonObject;
                    if (parent == null)
                    {
                        parent = new JsonObject();
                        root = parent;
                    }
                    for (int i = 0; i < path.Length - 1; i++)
                    {
                        JsonObject next = parent[path[i]] as JsonObject;
                        if (next == null)
                        {
                            next = new JsonObject();
                            parent[path[i]] = next;
                        }
                        parent = next;
                    }
                    if (value == null)
                    {
                        parent.Remove(path[path.Length - 1]);
                    }
                    else
                    {
                        parent[path[path.Length - 1]] = value;
                    }
                    root = Normalize(root);
                }
                Save();
            }
        }

        private static void Load()
        {
            string path = StandIn.Engine.DatabasePath;
            if (loaded && path == loadedPath)
            {
                return;
            }
            root = null;
            if (path != null && File.Exists(path))
            {
                root = Normalize(JsonNode.Parse(File.ReadAllText(path)));
            }
            loaded = true;
            loadedPath = path;
        }

        private static void Save()
        {
            if (loadedPath == null)
            {
                return;
            }
            string text = root == null ? "null" : root.ToJsonString(new JsonSerializerOptions { WriteIndented = true });
            File.WriteAllText(loadedPath, text);
        }

        private static JsonNode Find(string[] path)
        {
            JsonNode node = root;
            foreach (string segment in path)
            {
                JsonObject parent = node as JsonObject;
                if (parent == null)
                {
                    return null;
                }
                node = parent[segment];
            }
            return node;
        }

        /// <summary>
        /// A copy of the node as Firebase stores it: no nulls, no empty objects (both mean "absent"), arrays
        /// as objects keyed "0", "1", ....
        /// </summary>
        private static JsonNode Normalize(JsonNode node)
        {
            if (node == null)
            {
                return null;
            }
            if (node is JsonObject || node is JsonArray)
            {
                IEnumerable<KeyValuePair<string, JsonNode>> pairs = node is JsonObject
                    ? ((JsonObject)node).ToList()
                    : ((JsonArray)node).Select((child, i) => new KeyValuePair<string, JsonNode>(i.ToString(CultureInfo.InvariantCulture), child)).ToList();
                JsonObject copy = new JsonObject();
                foreach (KeyValuePair<string, JsonNode> pair in pairs)
                {
                    JsonNode child = Normalize(pair.Value);
                    if (child != null)
                    {
                        copy[pair.Key] = child;
                    }
                }
                return copy.Count == 0 ? null : copy;
            }
            return node.GetValueKind() == JsonValueKind.Null ? null : JsonNode.Parse(node.ToJsonString());
        }

        /// <summary>Long for integral numbers, double, bool, string; Dictionary in key order for a node.</summary>
        private static object ToValue(JsonNode node)
        {
            if (node == null)
            {
                return null;
            }
            JsonObject children = node as JsonObject;
            if (children != null)
            {
                // Children keyed "0", "1", ... still come back here as a Dictionary, in
                // CompareKeys order; the Firebase SDK gives a List<object> for such array-like
                // nodes.
                Dictionary<string, object> value = new Dictionary<string, object>();
                List<string> keys = children.Select(pair => pair.Key).ToList();
                keys.Sort(CompareKeys);
                foreach (string key in keys)
                {
                    value.Add(key, ToValue(children[key]));
                }
                return value;
            }
            switch (node.GetValueKind())
            {
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                case JsonValueKind.Number:
                    long integral;
                    if (node.AsValue().TryGetValue(out integral))
                    {
                        return integral;
                    }
                    double number = node.GetValue<double>();
                    if (Math.Floor(number) == number && Math.Abs(number) < 9.2e18)
                    {
                        return (long)number;
                    }
                    return number;
                default:
                    return node.GetValue<string>();
            }
        }

        private static JsonNode OrderValue(Query query, JsonNode child)
        {
            if (query.OrderBy == null)
            {
                // Without OrderByChild Firebase orders by priority, which nothing here sets: all null, so by key.
                return null;
            }
            JsonNode node = child;
            foreach (string segment in Query.Split(query.OrderBy))
            {
                JsonObject parent = node as JsonObject;
                node = parent == null ? null : parent[segment];
            }
            return node;
        }

        // null, false, true, numbers, strings, objects.
        private static int Rank(JsonNode node)
        {
            if (node == null)
            {
                return 0;
            }
            if (node is JsonObject)
            {
                return 5;
            }
            switch (node.GetValueKind())
            {
                case JsonValueKind.False:
                    return 1;
                case JsonValueKind.True:
                    return 2;
                case JsonValueKind.Number:
                    return 3;
                default:
                    return 4;
            }
        }

        private static int Compare(Query query, KeyValuePair<string, JsonNode> a, KeyValuePair<string, JsonNode> b)
        {
            JsonNode x = OrderValue(query, a.Value);
            JsonNode y = OrderValue(query, b.Value);
            int result = Rank(x).CompareTo(Rank(y));
            if (result == 0 && Rank(x) == 3)
            {
                result = x.GetValue<double>().CompareTo(y.GetValue<double>());
            }
            if (result == 0 && Rank(x) == 4)
            {
                result = string.CompareOrdinal(x.GetValue<string>(), y.GetValue<string>());
            }
            return result != 0 ? result : CompareKeys(a.Key, b.Key);
        }

        private static int CompareToNumber(JsonNode value, double bound)
        {
            int rank = Rank(value);
            return rank != 3 ? rank.CompareTo(3) : value.GetValue<double>().CompareTo(bound);
        }

        // Keys that are 32-bit integers come first, in numeric order; then the rest, in ordinal order.
        private static int CompareKeys(string a, string b)
        {
            int x;
            int y;
            bool xIsInt = int.TryParse(a, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out x);
            bool yIsInt = int.TryParse(b, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out y);
            if (xIsInt && yIsInt)
            {
                return x.CompareTo(y);
            }
            if (xIsInt != yIsInt)
            {
                return xIsInt ? -1 : 1;
            }
            return string.CompareOrdinal(a, b);
        }

        // Push ids: the time in ticks, made larger than the last one, so that they sort in the order they were made.
        private static long lastPush;

        internal static string NewPushId()
        {
            lock (gate)
            {
                // These ids are "-" followed by 19 decimal digits of ticks, so under CompareKeys'
                // ordinal rule they sort in the order they were made. Firebase's push ids are
                // instead 20 characters built from a timestamp and random bits in its own
                // alphabet.
                lastPush = Math.Max(lastPush + 1, DateTime.UtcNow.Ticks);
                return "-" + lastPush.ToString("D19", CultureInfo.InvariantCulture);
            }
        }
    }

    public class Query
    {
        internal readonly string[] Path;
        internal readonly string OrderBy;
        internal readonly double? EndAtValue;
        internal readonly int? Limit;

        internal Query(string[] path, string orderBy, double? endAt, int? limit)
        {
            Path = path;
            OrderBy = orderBy;
            EndAtValue = endAt;
            Limit = limit;
        }

        public Query OrderByChild(string path)
        {
            return new Query(Path, path, EndAtValue, Limit);
        }

        public Query LimitToLast(int limit)
        {
            return new Query(Path, OrderBy, EndAtValue, limit);
        }

        public Query EndAt(double value)
        {
            return new Query(Path, OrderBy, value, Limit);
        }

        public Task<DataSnapshot> GetValueAsync()
        {
            try
            {
                return Task.FromResult(FirebaseDatabase.Read(this));
            }
            catch (Exception e)
            {
                return Task.FromException<DataSnapshot>(e);
            }
        }

        internal static string[] Split(string path)
        {
            return (path ?? string.Empty).Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }
    }

    public class DatabaseReference : Query
    {
        internal DatabaseReference(string[] path)
            : base(path, null, null, null)
        {
        }

        public string Key
        {
            get { return Path.Length == 0 ? null : Path[Path.Length - 1]; }
        }

        public DatabaseReference Child(string path)
        {
            return new DatabaseReference(Path.Concat(Split(path)).ToArray());
        }

        public DatabaseReference Push()
        {
            return Child(FirebaseDatabase.NewPushId());
        }

        public Task SetRawJsonValueAsync(string json)
        {
            try
            {
                FirebaseDatabase.Write(Path, JsonNode.Parse(json));
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                return Task.FromException(e);
            }
        }

        public Task SetValueAsync(object value)
        {
            try
            {
                FirebaseDatabase.Write(Path, ToNode(value));
                return Task.CompletedTask;
            }
            catch (Exception e)
            {
                return Task.FromException(e);
            }
        }

        // The values that the game sets: numbers.
        private static JsonNode ToNode(object value)
        {
            // Every value becomes a long. Convert.ToInt64 rounds a double such as 2.5 to 2, turns
            // true into 1 and null into 0, and throws on text that is no number, which faults the
            // returned Task. The Firebase SDK stores strings, doubles, bools and maps as they are,
            // and removes the location on null.
            return JsonValue.Create(Convert.ToInt64(value, CultureInfo.InvariantCulture));
        }
    }

    public class DataSnapshot
    {
        private readonly object value;
        private readonly long childrenCount;

        internal DataSnapshot(object value, long childrenCount)
        {
            this.value = value;
            this.childrenCount = childrenCount;
        }

        /// <summary>Null when absent; long, double, bool or string for a leaf; Dictionary for a node.</summary>
        public object Value
        {
            get { return value; }
        }

        public long ChildrenCount
        {
            get { return childrenCount; }
        }
    }
}
