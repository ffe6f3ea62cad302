/*
 * Holds navigation arguments as a string-keyed bag of objects with typed reads. Add keeps the
 * first value stored for a key and reports a duplicate by returning false. GetValue and
 * TryGetValue cast when reading and fall back to the default of T when the key is missing or the
 * stored object is not a T.
 */
using System.Collections;
using System.Collections.Generic;
using Component.Contracts.Models;

namespace Component.Core.Navigation
{
    public class NavigationParameters : INavigationParameters, IEnumerable<KeyValuePair<string, object>>, IEnumerable
    {
        private readonly IDictionary<string, object> _internalParameters = new Dictionary<string, object>();

        public bool Add(string key, object value)
        {
            if (_internalParameters.ContainsKey(key))
            {
                return false;
            }

            _internalParameters.Add(key, value);
            return true;
        }

        public bool ContainsKey(string key)
        {
            return _internalParameters.ContainsKey(key);
        }

        public int Count => _internalParameters.Count;

        public IEnumerable<string> Keys { get { return _internalParameters.Keys; } }

        public T? GetValue<T>(string key)
        {
            if (_internalParameters.ContainsKey(key))
            {
                var value = _internalParameters[key];
                // The check is exact on the boxed type: a stored int 5 read as long gives 0, and a
                // stored null gives default.
                if (value is T typed)
                    return typed;
            }

            return default;
        }

        public bool TryGetValue<T>(string key, out T? value)
        {
            // Unlike GetValue, this tells a matching value apart from a miss, but a key that holds
            // null still returns false.
            if (_internalParameters.TryGetValue(key, out var obj) && obj is T typed)
            {
                value = typed;
                return true;
            }

            value = default!;
            return false;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return _internalParameters.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _internalParameters.GetEnumerator();
        }
    }
}
