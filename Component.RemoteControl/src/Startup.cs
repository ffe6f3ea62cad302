/*
 * Registers the remote-control component's services and view models in a dependency-injection
 * container, then finishes setup once the container has been built. The host calls
 * RegisterRemoteControlCore on the IServiceCollection before building the provider, and calls
 * ConfigureRemoteControlCore with the built provider afterwards. That second call stores the
 * provider in a static property and sends exceptions from fire-and-forget tasks to the logger.
 * Stateful services are singletons shared by every view model. Helpers, handlers and view models
 * are transient and rely on those singletons for shared state.
 */
using AsyncAwaitBestPractices;
using Component.Branding.Abstractions;
using Component.Consent.Abstraction;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.Contracts;
using Component.RemoteControl.Contracts.Internals;
using Component.RemoteControl.Handlers.Volume;
using Component.RemoteControl.Helpers;
using Component.RemoteControl.Helpers.Tab;
using Component.RemoteControl.Services;
using Component.RemoteControl.ViewModels;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Maui.Accessibility;
using System;
using RENBEVIA.Foundation.General;

namespace Component.RemoteControl;

public static class Startup
{
    /// <summary>
    /// This is initialised to null! to satisfy the non-nullable type, so it stays null until
    /// ConfigureRemoteControlCore runs. Reading it earlier returns null.
    /// </summary>
    public static IServiceProvider ServiceProvider { get; private set; } = null!;

    public static void RegisterRemoteControlCore(IServiceCollection services)
    {

        RegisterCoreServices(services);
        RegisterViewModels(services);
    }

    public static void ConfigureRemoteControlCore(IServiceProvider serviceProvider)
    {
        ServiceProvider = serviceProvider;

        // This must follow the assignment above, because InitializeSafeFireAndForget resolves its
        // logger from ServiceProvider.
        InitializeSafeFireAndForget();
    }

    private static void RegisterCoreServices(IServiceCollection services)
    {
        RegisterTransients();
        RegisterSingletons();
        // This return ends the executable statements, and the local functions are declared below
        // it.
        return;

        void RegisterTransients()
        {
            // Each resolution of a transient creates a new instance, so these helpers and handlers
            // hold no state shared between consumers.
            services.AddTransient<IRemoteControlService, RemoteControlService>();
            services.AddTransient<IVolumeViewModelHelper, VolumeViewModelHelper>();
            services.AddTransient<IDirectionalHearingResourcesMapper, DirectionalHearingResourcesMapper>();
            services.AddTransient<IInformationProvider, InformationProvider>();
            services.AddTransient<IModesBannerViewModelHelper, ModesBannerViewModelHelper>();
            services.AddTransient<IDirectionalHearingViewModelHelper, DirectionalHearingViewModelHelper>();
            services.AddTransient<ITopBannerViewModelHelper, TopBannerViewModelHelper>();
            services.AddTransient<IVolumeCommandsHandler, VolumeCommandsHandler>();
            services.AddTransient<IVolumeQueryHandler, VolumeQueryHandler>();
        }

        void RegisterSingletons()
        {
            // A singleton is created once per provider and shared by every consumer, so state kept
            // here outlives the transient view models that use it.
            services.AddSingleton<ITinnitusVolumeService, TinnitusVolumeService>();
            services.AddSingleton<ISoundBalanceService, SoundBalanceService>();
            services.AddSingleton<ICrosVolumeService, CrosVolumeService>();
            services.AddSingleton<IVolumeService, VolumeService>();
            services.AddSingleton<INotifyVolumeChangedService, NotifyVolumeChangedService>();
            // This forwarding factory makes INotifyVolumeChanged resolve to the same singleton as
            // INotifyVolumeChangedService, instead of creating a second NotifyVolumeChangedService
            // with its own subscribers. The ! relies on the registration on the line above.
            services.AddSingleton<Component.Contracts.INotifyVolumeChanged>(sp => sp.GetService<INotifyVolumeChangedService>()!);
            services.AddSingleton<IIntelliZoomService, IntelliZoomService>();
            services.AddSingleton<IDirectionalHearingService, DirectionalHearingService>();
            services.AddSingleton<IProgramService, ProgramService>();
            services.AddSingleton<IMaskService, MaskService>();
            services.AddSingleton<ISideLookNarrowFocusService, SideLookNarrowFocusService>();
            services.AddSingleton<IBabyBoomerService, BabyBoomerService>();
            services.AddSingleton<IAmbientModeService, AmbientModeService>();
            services.AddSingleton<ITabControlViewModelHelper, TabControlViewModelHelper>();
            services.AddSingleton<IMyModeService, MyModeService>();
            services.AddSingleton<IStreamService, StreamService>();
            services.AddSingleton<IBannerAlertService, BannerAlertService>();
            services.AddSingleton<IFeatureAvailabilityService, FeatureAvailabilityService>();
            services.AddSingleton<IVolumeEventsHandler, VolumeEventsHandler>();
            services.AddSingleton<IAudioStreamingSource, AudioStreamingSource>();
            services.AddSingleton<ITvSource, TvSource>();
            services.AddSingleton<IStreamingEventsHandler, StreamingEventsHandler>();
            services.AddSingleton<ITabViewCacheManager, TabViewCacheManager>();
            services.AddSingleton<IExceptionHandler, ExceptionHandler>();
            // Although this registration is transient, the factory returns
            // SemanticScreenReader.Default, so every resolution yields the same platform instance.
            services.AddTransient<ISemanticScreenReader>(_ => SemanticScreenReader.Default);
        }
    }

    /// <summary>
    /// Each resolution produces a fresh view model, and view models see each other's changes only
    /// through the singleton services.
    /// </summary>
    private static void RegisterViewModels(IServiceCollection services)
    {
        services.AddTransient<SoundBalanceViewModel>();
        services.AddTransient<ProgramListingViewModel>();
        services.AddTransient<VolumeViewModel>();
        services.AddTransient<TinnitusVolumeViewModel>();
        services.AddTransient<StreamingViewModel>();
        services.AddTransient<DirectionalHearingViewModel>();
        services.AddTransient<CrosBiCrosViewModel>();
        services.AddTransient<HomeViewModel>();
        services.AddTransient<ModesBannerViewModel>();
        services.AddTransient<MyModeListViewModel>();
        services.AddTransient<TopBannerViewModel>();
        services.AddTransient<TabControlViewModel>();
        services.AddTransient<BannerAlertViewModel>();
    }

    private static void InitializeSafeFireAndForget()
    {
        // The ! assumes logging is registered in the container. The ILogger<object> type gives the
        // category name for these log entries.
        var logger = ServiceProvider.GetService<ILogger<object>>()!;

        // This sets the process-wide default for SafeFireAndForget calls. Any exception raised in
        // those tasks is logged with its message as the structured "{Message}" value.
        SafeFireAndForgetExtensions.SetDefaultExceptionHandling(ex => logger.LogError(ex, "{Message}", ex.Message));
    }
}
