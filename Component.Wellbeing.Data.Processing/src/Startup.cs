/*
 * Registers the wellbeing data processing services and debug-page view models with the dependency
 * injection container, then starts the background pieces once the provider is built.
 * ConfigureServices must run first, because Configure resolves types registered there. Most
 * registrations are singletons, so every consumer shares one instance. Configure creates the sync
 * trigger, initializes the data lifetime service, runs one purge straight away and then starts the
 * periodic purge timer.
 */
using System;
using Component.Wellbeing.Data.Processing.Services;
using Component.Wellbeing.Data.Processing.Services.MissingActivityHandling;
using Component.Wellbeing.Data.Processing.ViewModels;
using Component.Wellbeing.Data.Processing.ViewModels.DebugPages;
using Component.Wellbeing.Contracts.Services;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Wellbeing.Data.Processing;

public static class Startup
{
    public static void ConfigureServices(IServiceCollection serviceCollection)
    {
        serviceCollection.AddSingleton<IActivityCalculator, ActivityCalculator>();
        serviceCollection.AddSingleton<IWellbeingDataService, WellbeingDataService>();

        // Debug pages
        serviceCollection.AddSingleton<RawDataViewModel>();
        serviceCollection.AddSingleton<FitbitPackageViewModel>();
        serviceCollection.AddSingleton<IFitbitPackageRepository, FitbitPackageSqLiteRepository>();

        serviceCollection.AddSingleton<IMissingActivityCalculator, MissingActivityCalculator>();
        serviceCollection.AddSingleton<IDateTimeConverter, DateTimeConverter>();

        serviceCollection.AddSingleton<SyncTimeTrigger>();
        // Transient, so each resolve builds a fresh view model, unlike the singleton pages around
        // it.
        serviceCollection.AddTransient<SyncReminderDebugPageViewModel>();

        serviceCollection.AddSingleton<LongTermActivityDebugPageViewModel>();
        serviceCollection.AddTransient<DebugDataPageViewModel>();
        serviceCollection.AddSingleton<ISyncTimeSpanCalculator, SyncTimeSpanCalculator>();
        serviceCollection.AddSingleton<IMissingActivityDistributor, MissingActivityDistributor>();



        serviceCollection.AddSingleton<IPurgeStaleDataTrigger, PurgeStaleDataTrigger>();
        serviceCollection.AddSingleton<IDataLifetimeService, DataLifetimeService>();
    }

    public static void Configure(IServiceProvider serviceProvider)
    {
        // Resolving the singleton builds it now rather than on first use; the result is discarded
        // because only the construction is wanted here.
        _ = serviceProvider.GetService<SyncTimeTrigger>();

        // The null-forgiving operator relies on the registration above; GetService returns null
        // for an unregistered type.
        var datalifetimeService = serviceProvider.GetService<IDataLifetimeService>()!;
        datalifetimeService.Initialize();

        var purgeStaleDataTrigger = serviceProvider.GetService<IPurgeStaleDataTrigger>()!;
        // One purge runs at startup, before the timer begins its schedule.
        purgeStaleDataTrigger.ForcePurgeOldData();
        purgeStaleDataTrigger.StartTriggerTimer();
    }
}
