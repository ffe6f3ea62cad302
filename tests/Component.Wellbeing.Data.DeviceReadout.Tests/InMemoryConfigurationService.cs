using Component.Contracts;
using Component.Contracts.Models;

namespace Component.Wellbeing.Data.DeviceReadout.Tests;

/// <summary>
/// Configuration kept in memory, keyed by the configuration key's id.
/// </summary>
internal sealed class InMemoryConfigurationService : IConfigurationService
{
    public Dictionary<string, object> Values { get; } = new();

    public event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;

    public Task<T> GetConfiguration<T>(ConfigurationKey<T> key) =>
        Task.FromResult(Values.TryGetValue(key.Id, out var value) ? (T)value : key.DefaultValue);

    public Task SetConfiguration<T>(ConfigurationKey<T> key, T value)
    {
        Values[key.Id] = value;
        ConfigurationChanged?.Invoke(this, new ConfigurationChangedEventArgs(key.Id, value));
        return Task.CompletedTask;
    }

    public Task<bool> ContainsConfiguration<T>(ConfigurationKey<T> key) => Task.FromResult(Values.ContainsKey(key.Id));

    public Task DeleteConfiguration<T>(ConfigurationKey<T> key)
    {
        Values.Remove(key.Id);
        return Task.CompletedTask;
    }
}
