namespace Component.DataCollection.Models;

using Component.Contracts.Models;
using System;

/// <summary>
/// Registration: Configuration Keys
/// </summary>
public static class DataCollectionConfigurationKeys
{
    /// <summary>
    /// Service name
    /// </summary>
    public const string ServiceName = nameof(DataCollection);

    /// <summary>
    /// Creates configuration key with combined service and configuration name
    /// </summary>
    /// <typeparam name="T">Template type of configuration</typeparam>
    /// <param name="configName">Configuration name</param>
    /// <returns>Returns new <see cref="ConfigurationKey{T}"/> instance</returns>
    private static ConfigurationKey<T?> CreateConfigurationKey<T>(string configName)
    {
        // Every key is scoped under ServiceName and defaults to default(T), e.g. false for bool
        // and null for string.
        return new ConfigurationKey<T?>(ServiceName, configName, default);
    }
    /// <summary>
    /// Last data usage statistics sync date
    /// </summary>
    public static readonly ConfigurationKey<DateTime> LastSyncDate = CreateConfigurationKey<DateTime>(nameof(LastSyncDate));
    /// <summary>
    /// Is service able to collects or not
    /// </summary>
    public static readonly ConfigurationKey<bool> IsUsageStatisticsEnabled = CreateConfigurationKey<bool>(nameof(IsUsageStatisticsEnabled));
    /// <summary>
    /// Country ID used for CSV file naming and sync request
    /// </summary>
    public static readonly ConfigurationKey<string> Country = CreateConfigurationKey<string>(nameof(Country));
    /// <summary>
    /// Account Hi unique ID for CSV file naming
    /// </summary>
    public static readonly ConfigurationKey<string> AnonymousHiId = CreateConfigurationKey<string>(nameof(AnonymousHiId));
    /// <summary>
    /// Sync interval threshold in days used for IntervalTrigger of Azure imports
    /// Data collection data file will be imported after this date
    /// </summary>
    public static readonly ConfigurationKey<double> IntervalThreshold = CreateConfigurationKey<double>(nameof(IntervalThreshold));
    /// <summary>
    /// API key of Azure imports service when calling it via HTTP trigger
    /// </summary>
    public static readonly ConfigurationKey<string> HttpFunctionsKey = CreateConfigurationKey<string>(nameof(HttpFunctionsKey));
    /// <summary>
    /// Base URL of Azure Backend Service
    /// </summary>
    public static readonly ConfigurationKey<string> BackendUrl = CreateConfigurationKey<string>(nameof(BackendUrl));
    /// <summary>
    /// Supported document types: SduProtocolRecords, SduAggregated, SduUsages, SduTuningIntervall, SduTrackingEvents
    /// </summary>
    public static readonly ConfigurationKey<string> DocumentType = CreateConfigurationKey<string>(nameof(DocumentType));
    /// <summary>
    /// Product source identifier.
    /// </summary>
    public static readonly ConfigurationKey<string> ProductSource = CreateConfigurationKey<string>(nameof(ProductSource));
    /// <summary>
    /// Customer id.
    /// </summary>
    public static readonly ConfigurationKey<string> ClientId = CreateConfigurationKey<string>(nameof(ClientId));
    /// <summary>
    /// Product source version.
    /// </summary>
    public static readonly ConfigurationKey<string> ProductSourceVersion = CreateConfigurationKey<string>(nameof(ProductSourceVersion));
    /// <summary>
    /// ID that identifies the HI-Telemetry tenant.
    /// </summary>
    public static readonly ConfigurationKey<string> OrganizationId = CreateConfigurationKey<string>(nameof(OrganizationId));
}
