/*
 * Stores typed configuration values in platform secure storage as JSON text under the key's Id,
 * using Newtonsoft.Json in both directions.
 */
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.MAUI.Wrappers.SecureStorageWrapper;
using Newtonsoft.Json;

namespace Component.Core.MAUI.Services;

public class SecureConfigurationService : ISecureConfigurationService
{
    private readonly ISecureStorageWrapper _secureStorageWrapper;

    public SecureConfigurationService(ISecureStorageWrapper secureStorageWrapper)
    {
        _secureStorageWrapper = secureStorageWrapper;
    }

    public async Task<T> GetConfiguration<T>(ConfigurationKey<T> key)
    {
        var value = await _secureStorageWrapper.GetAsync(key.Id);

        // A missing or empty stored value yields the key's DefaultValue; anything else is
        // deserialized. A null saved through SetConfiguration is stored as JSON null text and
        // comes back as null, not DefaultValue.
        return string.IsNullOrEmpty(value) ? key.DefaultValue : JsonConvert.DeserializeObject<T>(value);
    }

    public async Task SetConfiguration<T>(ConfigurationKey<T> key, T value)
    {
        var rawValue = JsonConvert.SerializeObject(value);
        await _secureStorageWrapper.SetAsync(key.Id, rawValue);
    }

    public Task<bool> RemoveConfiguration<T>(ConfigurationKey<T> key)
    {
        // Remove is synchronous, so its bool is wrapped in a completed task.
        return Task.FromResult(_secureStorageWrapper.Remove(key.Id));
    }

    public Task RemoveAllConfigurations()
    {
        _secureStorageWrapper.RemoveAll();
        return Task.CompletedTask;
    }
}
