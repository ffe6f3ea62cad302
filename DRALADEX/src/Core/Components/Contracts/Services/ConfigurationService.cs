using Component.Contracts;
using Component.Contracts.Models;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;

namespace DRALADEX.Core.Components.Contracts.Services;

/// <summary>
/// The app's configuration: each value is kept as JSON in the preferences under its key's id.
/// </summary>
public class ConfigurationService : IConfigurationService
{
    private readonly IPreferences _preferences;

    public ConfigurationService(IPreferences preferences)
    {
        _preferences = preferences;
    }

    /// <inheritdoc />
    public event EventHandler<ConfigurationChangedEventArgs> ConfigurationChanged;

    /// <inheritdoc />
    public Task<T> GetConfiguration<T>(ConfigurationKey<T> key)
    {
        var value = _preferences.Get<string>(key.Id, null);

        return Task.FromResult(string.IsNullOrEmpty(value) ? key.DefaultValue : JsonConvert.DeserializeObject<T>(value));
    }

    /// <inheritdoc />
    public Task SetConfiguration<T>(ConfigurationKey<T> key, T value)
    {
        _preferences.Set(key.Id, JsonConvert.SerializeObject(value));
        ConfigurationChanged?.Invoke(this, new ConfigurationChangedEventArgs(key.Id, value));
        return Task.CompletedTask;
    }

    /// <inheritdoc />
    public Task<bool> ContainsConfiguration<T>(ConfigurationKey<T> key)
    {
        return Task.FromResult(_preferences.ContainsKey(key.Id));
    }

    /// <inheritdoc />
    public Task DeleteConfiguration<T>(ConfigurationKey<T> key)
    {
        _preferences.Remove(key.Id);
        ConfigurationChanged?.Invoke(this, new ConfigurationChangedEventArgs(key.Id, key.DefaultValue));
        return Task.CompletedTask;
    }
}
