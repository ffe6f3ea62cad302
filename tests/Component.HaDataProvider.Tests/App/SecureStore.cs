using Component.Contracts;
using Component.Contracts.Models;

namespace Component.HaDataProvider.Tests.App;

/// <summary>
/// The platform's secure storage, in memory.
/// </summary>
internal sealed class SecureStore : ISecureConfigurationService
{
    public Dictionary<string, object> Values { get; } = new();

    public Task<T> GetConfiguration<T>(ConfigurationKey<T> key) =>
        Task.FromResult(Values.TryGetValue(key.Id, out var value) ? (T)value : key.DefaultValue);

    public Task SetConfiguration<T>(ConfigurationKey<T> key, T value)
    {
        Values[key.Id] = value;
        return Task.CompletedTask;
    }

    public Task<bool> RemoveConfiguration<T>(ConfigurationKey<T> key) => Task.FromResult(Values.Remove(key.Id));

    public Task RemoveAllConfigurations()
    {
        Values.Clear();
        return Task.CompletedTask;
    }
}
