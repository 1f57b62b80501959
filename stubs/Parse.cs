// Stand-in for the Parse game server (not on these machines): objects are kept per class in a JSON
// file named by PARSE_STORE_FILE (in memory when unset). Queries really filter, sort and limit, and
// every answer comes at once: ContinueWith runs its callback on the calling thread.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace Parse
{
    public class ParseObject
    {
        static Dictionary<string, List<ParseObject>> store;

        readonly string className;
        Dictionary<string, object> data = new Dictionary<string, object>();
        ParseObject stored;

        public ParseObject(string className)
        {
            this.className = className;
        }

        public object this[string key]
        {
            get { return data[key]; }
            set { data[key] = value; }
        }

        public T Get<T>(string key)
        {
            return (T)Convert.ChangeType(data[key], typeof(T), CultureInfo.InvariantCulture);
        }

        public void Remove(string key)
        {
            data.Remove(key);
        }

        /// <summary>
        /// SaveAsync here writes the row and the file at once and returns nothing; the Parse SDK's
        /// SaveAsync returns a Task and gives the object an objectId.
        /// </summary>
        public void SaveAsync()
        {
            if (stored == null)
            {
                stored = new ParseObject(className);
                Rows(className).Add(stored);
            }
            stored.data = new Dictionary<string, object>(data);
            string file = Environment.GetEnvironmentVariable("PARSE_STORE_FILE");
            if (file != null)
            {
                File.WriteAllText(file, JsonSerializer.Serialize(store.ToDictionary(c => c.Key, c => c.Value.Select(o => o.data)), new JsonSerializerOptions { WriteIndented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
            }
        }

        public static ParseQuery<ParseObject> GetQuery(string className)
        {
            return new ParseQuery<ParseObject>(Rows(className).Select(o => new ParseObject(className) { data = new Dictionary<string, object>(o.data), stored = o }));
        }

        static List<ParseObject> Rows(string className)
        {
            if (store == null)
            {
                string file = Environment.GetEnvironmentVariable("PARSE_STORE_FILE");
                Dictionary<string, List<Dictionary<string, JsonElement>>> rows = file != null && File.Exists(file)
                    ? JsonSerializer.Deserialize<Dictionary<string, List<Dictionary<string, JsonElement>>>>(File.ReadAllText(file))
                    : new Dictionary<string, List<Dictionary<string, JsonElement>>>();
                store = rows.ToDictionary(c => c.Key, c => c.Value.Select(row => new ParseObject(c.Key) { data = row.ToDictionary(v => v.Key, v => Value(v.Value)) }).ToList());
            }
            if (!store.ContainsKey(className))
            {
                store[className] = new List<ParseObject>();
            }
            return store[className];
        }

        static object Value(JsonElement element)
        {
            if (element.ValueKind == JsonValueKind.Number)
            {
                return element.TryGetInt64(out long number) ? number : element.GetDouble();
            }
            return element.ValueKind == JsonValueKind.String ? element.GetString() : element.ToString();
        }

        /// <summary>A stored value made comparable: numbers as double, text as text.</summary>
        internal static IComparable Key(ParseObject row, string key)
        {
            if (!row.data.TryGetValue(key, out object value))
            {
                return null;
            }
            return value is string text ? text : (IComparable)Convert.ToDouble(value, CultureInfo.InvariantCulture);
        }
    }

    public class ParseQuery<T> where T : ParseObject
    {
        readonly IEnumerable<T> rows;

        internal ParseQuery(IEnumerable<T> rows)
        {
            this.rows = rows;
        }

        public ParseQuery<T> WhereEqualTo(string key, object value)
        {
            IComparable wanted = value is string ? (IComparable)value : Convert.ToDouble(value, CultureInfo.InvariantCulture);
            return new ParseQuery<T>(rows.Where(row => wanted.Equals(ParseObject.Key(row, key))));
        }

        public ParseQuery<T> OrderBy(string key)
        {
            return new ParseQuery<T>(rows.OrderBy(row => ParseObject.Key(row, key), Comparer<IComparable>.Default));
        }

        public ParseQuery<T> OrderByDescending(string key)
        {
            return new ParseQuery<T>(rows.OrderByDescending(row => ParseObject.Key(row, key), Comparer<IComparable>.Default));
        }

        public ParseQuery<T> Limit(int count)
        {
            // With no Limit call every match is returned, unlike the Parse server, which returns
            // at most 100 by default.
            return new ParseQuery<T>(rows.Take(count));
        }

        public ParseTask<IEnumerable<T>> FindAsync()
        {
            return new ParseTask<IEnumerable<T>>(rows.ToList());
        }

        public ParseTask<int> CountAsync()
        {
            return new ParseTask<int>(rows.Count());
        }
    }

    /// <summary>An answer that is already there.</summary>
    public class ParseTask<TResult>
    {
        public TResult Result { get; private set; }

        internal ParseTask(TResult result)
        {
            Result = result;
        }

        public void ContinueWith(Action<ParseTask<TResult>> continuation)
        {
            continuation(this);
        }
    }
}
