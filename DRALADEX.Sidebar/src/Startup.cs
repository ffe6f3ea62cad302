/*
 * Registers the sidebar's services, view models, flight mode factory and Bluetooth switch managers
 * with a dependency injection container through one extension method. AddSidebar hands the
 * collection to AddServices and returns it so callers can chain more registrations.
 */
using Microsoft.Extensions.DependencyInjection;
using DRALADEX.Sidebar.FlightMode;
using DRALADEX.Sidebar.Services;
using DRALADEX.Sidebar.Contracts;
using DRALADEX.Sidebar.Viewmodels;

namespace DRALADEX.Sidebar;

/// <summary>
/// Inits the sidebar module for dependency injection.
/// </summary>
public static class Startup
{
    /// <summary>
    /// Adds the sidebar services to the service collection.
    /// </summary>
    public static IServiceCollection AddSidebar(this IServiceCollection serviceCollection)
    {
        AddServices(serviceCollection);

        return serviceCollection;
    }

    private static void AddServices(IServiceCollection serviceCollection)
    {
        // Each interface maps to one implementation as transient, so every resolution builds a new
        // instance.
        serviceCollection.AddTransient<ILowBatteryIntervalService, LowBatteryIntervalService>();
        serviceCollection.AddTransient<IPowerOnDelayService, PowerOnDelayService>();
        serviceCollection.AddTransient<ICallControlService, CallControlService>();
        serviceCollection.AddTransient<IFlightModeService, FlightModeService>();
        serviceCollection.AddTransient<IHandsFreeService, HandsFreeService>();
        serviceCollection.AddTransient<IMotionDetectionService, MotionDetectionService>();
        serviceCollection.AddTransient<ITvSoundService, TvSoundService>();
        serviceCollection.AddTransient<IRemoteFineTuningService, RemoteFineTuningService>();
        serviceCollection.AddTransient<ITrackingEventDataService, TrackingEventDataService>();
        serviceCollection.AddTransient<ISoundFeedbackService, SoundFeedbackService>();

        serviceCollection.AddTransient<LowBatteryIntervalViewModel>();
        // Unlike the other view models, this one is a singleton: all consumers share one instance
        // and its state for the container's lifetime.
        serviceCollection.AddSingleton<PowerOnDelayViewModel>();
        serviceCollection.AddTransient<CallControlViewModel>();
        serviceCollection.AddTransient<TvSoundUnpairingViewModel>();
        serviceCollection.AddTransient<HandsFreeViewModel>();

        // The factory is also a singleton, reused by every resolver.
        serviceCollection.AddSingleton<IFlightModeSettingsItemFactory, FlightModeSettingsItemFactory>();
        // Both Bluetooth switch managers are transient, so each consumer gets its own instance.
        serviceCollection.AddTransient<IBluetoothSwitchStateManager, BluetoothSwitchStateManager>();

        serviceCollection.AddTransient<IBluetoothSwitchPopUpManager, BluetoothSwitchPopUpManager>();
    }
}
