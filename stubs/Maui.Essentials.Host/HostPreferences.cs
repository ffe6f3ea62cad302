// Stand-in for the platform side of MAUI Essentials, which throws on plain net10.0 (the host supplies it).
using System.Collections.Concurrent;
using Microsoft.Maui.Storage;

namespace Maui.Essentials.Host
{
    /// <summary>
    /// Preferences kept in memory, one set per shared name.
    /// </summary>
    public class HostPreferences : IPreferences
    {
        private readonly ConcurrentDictionary<(string SharedName, string Key), object> _values = new();

        public bool ContainsKey(string key, string sharedName = null)
        {
            return _values.ContainsKey((sharedName, key));
        }

        public void Remove(string key, string sharedName = null)
        {
            _values.TryRemove((sharedName, key), out _);
        }

        public void Clear(string sharedName = null)
        {
            foreach (var entry in _values.Keys.Where(entry => entry.SharedName == sharedName))
            {
                _values.TryRemove(entry, out _);
            }
        }

        public void Set<T>(string key, T value, string sharedName = null)
        {
            _values[(sharedName, key)] = value;
        }

        public T Get<T>(string key, T defaultValue, string sharedName = null)
        {
            return _values.TryGetValue((sharedName, key), out var value) && value is T typedValue ? typedValue : defaultValue;
        }
    }
}
