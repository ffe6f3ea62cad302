// Stand-in for the platform side of MAUI Essentials, which throws on plain net10.0 (the host supplies it).
using System.Text.Json;
using Microsoft.Maui.Storage;

namespace Maui.Essentials.Host
{
    /// <summary>
    /// Secure storage kept in a file as a phone keeps it across launches: read when created, written on
    /// each change.
    /// </summary>
    public class HostSecureStorage : ISecureStorage
    {
        private readonly string _file;
        private readonly Dictionary<string, string> _values;

        public HostSecureStorage(string file)
        {
            _file = file;
            _values = File.Exists(file)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
                : new Dictionary<string, string>();
        }

        public Task<string> GetAsync(string key)
        {
            lock (_values)
            {
                return Task.FromResult(_values.TryGetValue(key, out var value) ? value : null);
            }
        }

        public Task SetAsync(string key, string value)
        {
            Change(values => values[key] = value);
            return Task.CompletedTask;
        }

        public bool Remove(string key)
        {
            var removed = false;
            Change(values => removed = values.Remove(key));
            return removed;
        }

        public void RemoveAll()
        {
            Change(values => values.Clear());
        }

        private void Change(Action<Dictionary<string, string>> change)
        {
            lock (_values)
            {
                change(_values);
                File.WriteAllText(_file, JsonSerializer.Serialize(_values));
            }
        }
    }
}
