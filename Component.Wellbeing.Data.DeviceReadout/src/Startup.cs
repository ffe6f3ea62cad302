using System;
using Component.Wellbeing.Contracts.Services;
using Component.Wellbeing.Data.DeviceReadout.Interfaces.Services;
using Component.Wellbeing.Data.DeviceReadout.Interfaces.Utils;
using Component.Wellbeing.Data.DeviceReadout.Persistence;
using Component.Wellbeing.Data.DeviceReadout.Services;
using Component.Wellbeing.Data.DeviceReadout.Services.ActivityHandling;
using Component.Wellbeing.Data.DeviceReadout.Utils;
using Component.Wellbeing.Data.DeviceReadout.ViewModels;
using Microsoft.Extensions.DependencyInjection;

namespace Component.Wellbeing.Data.DeviceReadout;

/// <summary>
/// Startup configuration for the Devicefile Readout component (<see cref="FitDataReadout"/>).
/// </summary>
public static class Startup
{
  /// <summary>
  /// Dependency injection: Collection of services for DI container.
  /// </summary>
  /// <param name="services"></param>
  public static void ConfigureServices(IServiceCollection services)
  {
    // Persistence for "old" fit-packet (used to estimate missed timeslots)
    services.AddSingleton<IFitPacketPersistence, FitPacketPersistence>();

    // Activity-handling
    services.AddSingleton<IActivityDistributionTimeProvider, ActivityDistributionTimeProvider>();
    // Order within this method does not matter; the container resolves dependencies when a service
    // is first requested, not at registration.
    services.AddSingleton<IActivityDistributionHandler, ActivityDistributionHandler>();

    // Core services
    services.AddSingleton<IFitDataService, FitDataService>();
    // Each service is a singleton, so all consumers share one instance and any state it holds
    // lives for the whole container lifetime.
    services.AddSingleton<IFitDataStoreService, FitDataStoreService>();
    services.AddSingleton<IFitPacketReadoutTrigger, FitPacketReadoutTrigger>();
    services.AddSingleton<IFitDataReadout, FitDataReadout>();
    services.AddSingleton<IHearingAidChangeService, HearingAidChangeService>();
    services.AddSingleton<DeviceReadoutDebugViewModel>();

    // Utils:
    services.AddHearingSystemFeatures();
    // The reset detector and changes handler are shared singletons, so a detected logging reset is
    // seen by every service that depends on them.
    services.AddSingleton<IDataLoggingResetDetector, DataLoggingResetDetector>();
    services.AddSingleton<IDataLoggingChangesHandler, DataLoggingChangesHandler>();
    services.AddSingleton<IHearingSystemFacade, HearingSystemFacade>();
    services.AddSingleton<IDataReadoutLifecycle, DataReadoutLifecycle>();


    // Helpers:
    services.AddSingleton<ActivityDistributionCustomLogger>();
    // Registered by concrete type, so consumers must request these classes directly rather than
    // through an interface.
    services.AddSingleton<ActivityDistributionAggregationHelper>();
  }

  /// <summary>
  /// Dependency injection: Configuration of services for DI container.
  /// </summary>
  /// <param name="serviceProvider"></param>
  public static void Configure(IServiceProvider serviceProvider)
  {
    // Trigger full service construction: Ensures all services are created and event subscriptions are set up.
    // Must use the interface to ensure the implementation instance is created.
    serviceProvider.GetService<IFitDataService>();
    // Runs after IFitDataService is resolved, so its dependency graph and subscriptions already
    // exist when the hearing system features are activated.
    serviceProvider.UseHearingSystemFeatures();

  }

}
