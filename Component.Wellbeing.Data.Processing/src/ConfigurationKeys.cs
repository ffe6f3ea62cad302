/*
 * Declares the typed configuration keys owned by the WellbeingData service. Every key is built
 * through one helper that fixes the service name, so only the key name differs between them.
 */
using System;
using Component.Contracts.Models;


namespace Component.Wellbeing.Data.Processing;

public static class ConfigurationKeys
{
    public const string ServiceName = "WellbeingData";

    /// <summary>
    /// The third argument is default(T), so the keys start at false, null, 0 and DateTime.MinValue
    /// respectively.
    /// </summary>
    private static ConfigurationKey<T> CreateConfigurationKey<T>(string configName) =>
        new(ServiceName, configName, default);

    public static readonly ConfigurationKey<bool> UseWellbeingMockData = CreateConfigurationKey<bool>("UseWellbeingMockData");
    /// <summary>
    /// Nullable, so null can stand for a value that has not been determined yet, separate from true
    /// or false.
    /// </summary>
    public static readonly ConfigurationKey<bool?> IsStepCountSupported = CreateConfigurationKey<bool?>("IsStepCountSupported");
    public static readonly ConfigurationKey<uint> LastKnownStepCount = CreateConfigurationKey<uint>("LastKnownStepCount");
    /// <summary>
    /// Set when the last purge of old FitbitPackages has taken place
    /// </summary>
    public static readonly ConfigurationKey<DateTime> LastDataPurgeDateTime = CreateConfigurationKey<DateTime>("LastDataPurgeDateTime");
    }
