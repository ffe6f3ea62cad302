/*
 * Contract for a string-keyed parameter bag: Add returns a bool, and values are read back typed
 * through GetValue or TryGetValue.
 */
using System.Collections.Generic;

namespace Component.Contracts.Models
{
    public interface INavigationParameters
    {
        bool Add(string key, object value);
        bool ContainsKey(string key);
        int Count { get; }
        IEnumerable<string> Keys { get; }
        T GetValue<T>(string key);
        bool TryGetValue<T>(string key, out T value);
    }
}
