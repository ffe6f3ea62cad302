using Component.Contracts;
using Component.Contracts.Models;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Component.Branding.Maui.Tests;

/// <summary>
/// Test fake of the app's configuration: values in memory, a change event on every set.
/// </summary>
public class InMemoryConfigurationService : IConfigurationService
{
    private readonly Dictionary<string, object> _values = new();

    public event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;

    public Task<T> GetConfiguration<T>(ConfigurationKey<T> key) => Task.FromResult(_values.TryGetValue(key.Id, out var value) ? (T)value : key.DefaultValue);

    public Task SetConfiguration<T>(ConfigurationKey<T> key, T value)
    {
        _values[key.Id] = value;
        ConfigurationChanged?.Invoke(this, new ConfigurationChangedEventArgs(key.Id, value));
        return Task.CompletedTask;
    }

    public Task<bool> ContainsConfiguration<T>(ConfigurationKey<T> key) => Task.FromResult(_values.ContainsKey(key.Id));

    public Task DeleteConfiguration<T>(ConfigurationKey<T> key) => Task.FromResult(_values.Remove(key.Id));
}
