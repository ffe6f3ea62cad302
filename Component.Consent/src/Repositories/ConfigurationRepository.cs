using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Component.Consent.Abstraction.Exceptions;
using Component.Consent.Abstraction.Models;
using Component.Consent.Abstraction.Repositories;
using Component.Consent.Util;

namespace Component.Consent.Repositories;

/// <summary>
/// Consent configurations per feature key: the built-in ones plus those registered at run time.
/// </summary>
internal class ConfigurationRepository : IConfigurationRepository
{
    private readonly ConcurrentDictionary<string, IConsentConfiguration> _configurations = new(ConfigurationsUtil.AllConfigurations);

    /// <summary>
    /// Throws <see cref="ConsentConfigurationNotRegisteredException"/> for an unknown key.
    /// </summary>
    public Task<IConsentConfiguration> Get(string featureKey)
    {
        if (featureKey == null || !_configurations.TryGetValue(featureKey, out var configuration))
        {
            throw new ConsentConfigurationNotRegisteredException(featureKey);
        }

        return Task.FromResult(configuration);
    }

    public Task InsertOrUpdate(string featureKey, IConsentConfiguration consentConfiguration)
    {
        ArgumentException.ThrowIfNullOrWhiteSpace(featureKey);
        ArgumentNullException.ThrowIfNull(consentConfiguration);
        _configurations[featureKey] = consentConfiguration;
        return Task.CompletedTask;
    }

    /// <summary>
    /// Throws <see cref="ArgumentException"/> for a key that is not registered.
    /// </summary>
    public Task Delete(string featureKey)
    {
        if (featureKey == null || !_configurations.TryRemove(featureKey, out _))
        {
            throw new ArgumentException($"No consent configuration registered for {featureKey}", nameof(featureKey));
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// The feature keys registered now.
    /// </summary>
    public string[] FeatureKeys => _configurations.Keys.ToArray();
}
