// Stand-in for Prism.Common parameters (Prism 8 is not served by the registry).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Common
{
    public interface IParameters : IEnumerable<KeyValuePair<string, object>>
    {
        void Add(string key, object value);
        bool ContainsKey(string key);
        bool Remove(string key);
        int Count { get; }
        IEnumerable<string> Keys { get; }
        T GetValue<T>(string key);
        bool TryGetValue<T>(string key, out T value);
    }

    public abstract class ParametersBase : IParameters
    {
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        protected ParametersBase() { }

        /// <summary>Reads "a=1&amp;b=2" query text.</summary>
        protected ParametersBase(string query)
        {
            if (string.IsNullOrWhiteSpace(query)) return;
            foreach (var pair in query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                // A pair without '=' is added here with an empty value; Prism's parser drops such
                // a pair.
                if (eq < 0) Add(Uri.UnescapeDataString(pair), string.Empty);
                else Add(Uri.UnescapeDataString(pair.Substring(0, eq)), Uri.UnescapeDataString(pair.Substring(eq + 1)));
            }
        }

        public object this[string key]
        {
            get => _entries.FirstOrDefault(e => e.Key == key).Value;
        }

        public int Count => _entries.Count;
        public IEnumerable<string> Keys => _entries.Select(e => e.Key);

        public void Add(string key, object value) => _entries.Add(new KeyValuePair<string, object>(key, value));
        public bool ContainsKey(string key) => _entries.Any(e => e.Key == key);
        public bool Remove(string key) => _entries.RemoveAll(e => e.Key == key) > 0;

        public T GetValue<T>(string key)
        {
            foreach (var e in _entries)
                if (e.Key == key) return ConvertValue<T>(e.Value);
            return default;
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            foreach (var e in _entries)
            {
                if (e.Key != key) continue;
                try { value = ConvertValue<T>(e.Value); return true; }
                catch (Exception) { break; }
            }
            value = default;
            return false;
        }

        private static T ConvertValue<T>(object value)
        {
            if (value == null) return default;
            if (value is T t) return t;
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            if (target.IsEnum) return (T)(value is string s ? Enum.Parse(target, s) : Enum.ToObject(target, value));
            return (T)Convert.ChangeType(value, target);
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
