/*
 * Registers the component's services and view models with the dependency-injection container,
 * keeps the built provider in a static property, and can reset the component's stored
 * configuration. ConfigureServices runs while the container is being set up, and Configure runs
 * after the provider is built. Until Configure runs, ServiceProvider is null.
 */
using System;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.HaDataProvider.Abstractions;
using Component.HaDataProvider.DataLoggingReadout;
using Component.HaDataProvider.Services;
using Component.HaDataProvider.Utils;
using Component.HaDataProvider.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using RENBEVIA.Foundation.Bluetooth.Abstractions;

namespace Component.HaDataProvider;

public static class Startup
{
    public static IServiceProvider ServiceProvider { get; private set; }
    public static void ConfigureServices(IServiceCollection services)
    {

        // A singleton is created on its first resolution from a provider and is then shared by
        // every consumer of that provider.
        services.AddSingleton<IConnectionStateProvider, ConnectionStateProvider>();
        services.AddSingleton<IHearingAidsDetailsService, HearingAidsDetailsService>();
        // Both interfaces are registered as separate singletons, so each resolves its own
        // FenroRenDataExchangeService instance rather than sharing one.
        services.AddSingleton<IWearingTimeDataExchangeService, FenroRenDataExchangeService>();
        services.AddSingleton<IConsentDataExchangeService, FenroRenDataExchangeService>();

        //MVVm Viewmodels
        services.AddTransient<FenroRenConsentPageViewModel>();
        // Transient view models give each resolution a fresh instance, so two pages never share
        // view-model state.
        services.AddTransient<DataSyncPageViewModel>();

        services.AddSingleton<IAuthenticationHelper, AuthenticationHelper>();
        services.AddSingleton<IDateTimeHelper, DateTimeHelper>();
        services.AddSingleton<IErrorService, ErrorService>();
        services.AddSingleton<IDataLoggingRequest, DataLoggingRequest>();

        services.AddSingleton<IDataLoggingExtension, DataLoggingExtension>();
        services.AddSingleton<IExtensionFactory<IDataLoggingExtension>, DataLoggingExtensionFactory>();

    }

    public static void Configure(IServiceProvider serviceProvider)
    {
        // The private setter means this is the only place ServiceProvider gets assigned.
        ServiceProvider = serviceProvider;
    }

    public static void ResetHaDataProviderConfiguration(IConfigurationService configurationService)
    {
        // A null service makes the reset a silent no-op instead of throwing.
        if (configurationService != null)
        {
            // Every key declared in ConfigurationKeys is written back to its own default(T) value
            // (false, null or 0), which returns the stored state to the keys' declared defaults.
            configurationService.SetConfiguration(ConfigurationKeys.ConsentSyncedWithFenroRen, false);
            configurationService.SetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen, false);
            configurationService.SetConfiguration(ConfigurationKeys.IsHearingAidsSerialNumberValid, false);
            // The cast gives the null a string type, which matches the key's type parameter.
            configurationService.SetConfiguration(ConfigurationKeys.SerialNumberLeft, (string)null);
            configurationService.SetConfiguration(ConfigurationKeys.SerialNumberRight, (string)null);
            configurationService.SetConfiguration(ConfigurationKeys.PreviousNumberTwo, 0);

        }
    }
}
