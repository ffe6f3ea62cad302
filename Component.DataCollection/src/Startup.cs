/*
 * Registers the data collection services with the dependency injection container, fixing which
 * ones are shared singletons and which are created per resolution.
 */
using Component.Consent.Abstraction;
using Component.Contracts;
using Component.DataCollection.Contracts;
using Component.DataCollection.Database;
using Component.DataCollection.Services;

using Microsoft.Extensions.DependencyInjection;
using System;

namespace Component.DataCollection;

/// <summary>
/// Service registration and integration configuration.
/// </summary>
public static class Startup
{
    /// <summary>
    /// Configure services.
    /// </summary>
    /// <param name="services"><see cref="IServiceCollection"/></param>
    public static void ConfigureServices(IServiceCollection services)
    {
        services.AddSingleton<IDataTrackingService, DataTrackingService>();
        // Resolves to the same singleton as IDataTrackingService; the cast throws
        // InvalidCastException if that registration maps to another type.
        services.AddSingleton<IFeatureTrackingService>(provider => (DataTrackingService)provider.GetRequiredService<IDataTrackingService>());
        services.AddTransient<IHITelemetryData, HITelemetryData>();
        services.AddTransient<IStorageData, StorageData>();
        // Transient, so each resolution creates a DeferredDataSender with its own DataSender,
        // although all of them share DataSender's static HttpClient.
        services.AddTransient<IDeferredDataSender, DeferredDataSender>();
        services.AddTransient<IDataSender, DataSender>();
        // Transient, but its SemaphoreSlim is static, so every instance is still serialised.
        services.AddTransient<IStorageService, DataSenderDbStorageService>();
        services.AddSingleton<IDataCollectionRepository, DataCollectionDatabase>();
        services.AddSingleton<IEventMetaDataFactory, EventMetaDataFactory>();
        services.AddSingleton<IEventMetaDataProvider, EventMetaDataProvider>();

        // The URL is read once, when the singleton is first resolved; new Uri throws
        // UriFormatException for a relative or malformed path.
        services.AddSingleton<IRegulatoryDataApi>(provider => new RegulatoryDataApiService(
            new Uri(provider.GetRequiredService<IRegulatoryDataApiUrl>().GetRegulatoryDataPathToApi)));
        services.AddSingleton<IRegulatoryDataTrackingService, RegulatoryDataTrackingService>();

    }
}
