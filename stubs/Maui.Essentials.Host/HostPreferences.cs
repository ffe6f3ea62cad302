// Stand-in for the platform side of MAUI Essentials, which throws on plain net10.0 (the host supplies it).
using System.Text.Json;
using Microsoft.Maui.Storage;

namespace Maui.Essentials.Host
{
    /// <summary>
    /// Preferences, one set per shared name, kept in a file as a phone keeps them across launches: read
    /// when created, written on each change.
    /// </summary>
    public class HostPreferences : IPreferences
    {
        private readonly string _file;
        private readonly Dictionary<string, Dictionary<string, object>> _values;

        public HostPreferences(string file)
        {
            _file = file;
            _values = File.Exists(file)
                ? JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, object>>>(File.ReadAllText(file))
                : new Dictionary<string, Dictionary<string, object>>();
        }

        public bool ContainsKey(string key, string sharedName = null)
        {
            lock (_values)
            {
                return _values.TryGetValue(sharedName ?? string.Empty, out var values) && values.ContainsKey(key);
            }
        }

        public void Remove(string key, string sharedName = null)
        {
            Change(sharedName, values => values.Remove(key));
        }

        public void Clear(string sharedName = null)
        {
            Change(sharedName, values => values.Clear());
        }

        public void Set<T>(string key, T value, string sharedName = null)
        {
            Change(sharedName, values => values[key] = value);
        }

        public T Get<T>(string key, T defaultValue, string sharedName = null)
        {
            lock (_values)
            {
                if (!_values.TryGetValue(sharedName ?? string.Empty, out var values) || !values.TryGetValue(key, out var value))
                {
                    return defaultValue;
                }

                return value switch
                {
                    T typedValue => typedValue,
                    JsonElement stored => stored.Deserialize<T>(),
                    _ => defaultValue,
                };
            }
        }

        private void Change(string sharedName, Action<Dictionary<string, object>> change)
        {
            lock (_values)
            {
                if (!_values.TryGetValue(sharedName ?? string.Empty, out var values))
                {
                    _values[sharedName ?? string.Empty] = values = new Dictionary<string, object>();
                }

                change(values);
                File.WriteAllText(_file, JsonSerializer.Serialize(_values));
            }
        }
    }
}
