// Stand-in for the platform side of MAUI Essentials, which throws on plain net10.0 (the host supplies it).
using System.Collections.Concurrent;
using Microsoft.Maui.Storage;

namespace Maui.Essentials.Host
{
    /// <summary>
    /// Secure storage kept in memory for the life of the process.
    /// </summary>
    public class HostSecureStorage : ISecureStorage
    {
        private readonly ConcurrentDictionary<string, string> _values = new();

        public Task<string> GetAsync(string key)
        {
            return Task.FromResult(_values.TryGetValue(key, out var value) ? value : null);
        }

        public Task SetAsync(string key, string value)
        {
            _values[key] = value;
            return Task.CompletedTask;
        }

        public bool Remove(string key)
        {
            return _values.TryRemove(key, out _);
        }

        public void RemoveAll()
        {
            _values.Clear();
        }
    }
}
