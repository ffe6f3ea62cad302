/*
 * Builds the dependency-injection setup and startup of the app's feature components in three
 * phases. ConfigureComponentsServices and ConfigureServices add registrations before the app is
 * built: the shared core layer's first, then the app's own, then each component's, with the
 * platform hook last. Configure runs once a service provider exists; it configures each component
 * in a fixed order, then stores navigation and data-collection settings. The resource methods load
 * UI resources, partly at once and partly in a background task. The static RegisterNativeServices
 * delegate is the only shared state, and it is read each time Init or ConfigureServices runs.
 */
using AsyncAwaitBestPractices;
using Component.Branding.Abstractions.Constants;
using Component.Contracts.Models;
using Component.DataCollection.Models;
using IBrandingService = Component.Branding.Abstractions.IBrandingService;
using DRALADEX.Maui.Components.Onboarding;

namespace DRALADEX.Maui.Components;

public static class ComponentsStartup
{
    /// <summary>
    /// Platform code sets this before Init or ConfigureServices runs; when it is null, no platform
    /// registrations are added. Each of those methods invokes it once per call.
    /// </summary>
    public static Action<IServiceCollection> RegisterNativeServices { get; set; }

    /// <summary>
    /// The collection must hold every registration before Populate copies it into the container, so
    /// logging and the platform hook are added first.
    /// </summary>
    public static void Init(IContainer container, IServiceCollection collection)
    {
        collection.AddLogging();
        RegisterNativeServices?.Invoke(collection);
        container.Populate(collection);
    }

    public static MauiAppBuilder ConfigureComponentsServices(this MauiAppBuilder builder)
    {
        // Registrations from ConfigureServices go in before the shared core and the remote
        // control, data provider and wellbeing components add their builder-level setup.
        ConfigureServices(builder.Services);

        DRALADEX.Core.Components.ComponentsStartup.ConfigureComponentsServices(builder);
        Component.RemoteControl.MAUI.Platforms.Startup.AddRemoteControl(builder);
        Component.HaDataProvider.Maui.Platforms.Startup.AddHaDataProvider(builder);
        Component.Wellbeing.MAUI.Startup.AddWellbeing(builder);
        return builder;
    }

    /// <summary>
    /// With Microsoft dependency injection, a single resolve returns the last registration of a
    /// service type. Invoking the platform hook after the shared, app and component registrations
    /// therefore lets platform code replace any of them.
    /// </summary>
    internal static void ConfigureServices(IServiceCollection services)
    {
        DRALADEX.Core.Components.ComponentsStartup.ConfigureServices(services);
        RegisterCoreServices(services);
        RegisterComponentServices(services);

        RegisterNativeServices?.Invoke(services);
    }

    private static void RegisterComponentServices(IServiceCollection services)
    {
        Component.Telecare.Connection.MAUI.Startup.ConfigureServices(services);
        Component.Telecare.Chat.Maui.Startup.ConfigureServices(services);
        Component.Telecare.DailySatisfaction.Maui.Startup.ConfigureServices(services);
        Component.Telecare.Lessons.MAUI.Startup.ConfigureServices(services);
        Component.Telecare.AsyncRemoteFitting.Maui.Startup.ConfigureServices(services);
    }

    private static void RegisterCoreServices(IServiceCollection services)
    {
        // Registered as a singleton, so Configure and any other consumer get the same configurator
        // for the app's lifetime.
        services.AddSingleton<IOnboardingConfigurator, OnboardingConfigurator>();
    }

    /// <summary>
    /// Needs the built provider. The onboarding component is configured before the app's onboarding
    /// configurator runs, and the data-collection settings are written last.
    /// </summary>
    public static void Configure(IServiceProvider serviceProvider)
    {
        DRALADEX.Core.Components.ComponentsStartup.Configure(serviceProvider);
        Component.Onboarding.MAUI.Startup.ConfigureOnboarding(serviceProvider);
        // SafeFireAndForget starts the onboarding setup without awaiting it. Configure carries on
        // at once, and an exception from that task doesn't propagate into this method.
        serviceProvider.GetService<IOnboardingConfigurator>().ConfigureOnboarding().SafeFireAndForget();
        Component.HaDataProvider.Maui.Platforms.Startup.ConfigureHaDataProvider(serviceProvider);
        Component.RemoteControl.MAUI.Platforms.Startup.ConfigureRemoteControl(serviceProvider);
        Component.Telecare.Connection.MAUI.Startup.Configure(serviceProvider);
        Component.Telecare.Chat.Maui.Startup.Configure(serviceProvider);
        Component.Telecare.DailySatisfaction.Maui.Startup.Configure(serviceProvider);
        Component.Telecare.Lessons.MAUI.Startup.Configure(serviceProvider);
        Component.Wellbeing.MAUI.Startup.Configure(serviceProvider);
        Component.Telecare.AsyncRemoteFitting.Maui.Startup.Configure(serviceProvider);
        // Stores the app route "/rtapp/HomePage" under the connection component's key for where to
        // navigate once a connection succeeds.
        serviceProvider.GetRequiredService<Component.Contracts.IConfigurationService>().SetConfiguration(Component.Telecare.Connection.ConfigurationKeys.NavigationPathAfterSuccessfulConnection,
            "/rtapp/HomePage");
        ConfigureDataCollection(serviceProvider);
    }

    /// <summary>
    /// The data collection's deployment settings: the telemetry intake on the app's backend host, the
    /// tracking events' document type, and the app as the product that the events come from.
    /// </summary>
    private static void ConfigureDataCollection(IServiceProvider serviceProvider)
    {
        var configurationService = serviceProvider.GetRequiredService<Component.Contracts.IConfigurationService>();
        var appInfo = serviceProvider.GetRequiredService<IAppInfo>();
        configurationService.SetConfiguration(DataCollectionConfigurationKeys.BackendUrl,
            serviceProvider.GetRequiredService<DRALADEX.Core.Services.Backend.BackendUrlService>().DataCollectionPathToApi);
        configurationService.SetConfiguration(DataCollectionConfigurationKeys.DocumentType, "SduTrackingEvents");
        // The package name and version come from the MAUI app info, so events carry the installed
        // build's identity.
        configurationService.SetConfiguration(DataCollectionConfigurationKeys.ProductSource, appInfo.PackageName);
        configurationService.SetConfiguration(DataCollectionConfigurationKeys.ProductSourceVersion, appInfo.VersionString);
        // The client and organization identifiers both get the same fixed value.
        configurationService.SetConfiguration(DataCollectionConfigurationKeys.ClientId, "DRALADEX");
        configurationService.SetConfiguration(DataCollectionConfigurationKeys.OrganizationId, "DRALADEX");
    }

    /// <summary>
    /// The shared core, remote control and data provider resources load synchronously into the
    /// given dictionary. Everything else runs in a task started through ITaskService, so it may
    /// still be loading when this method returns; when no ITaskService is registered, that whole
    /// block is skipped.
    /// </summary>
    public static void RegisterResourceDictionary(IContainer container, ResourceDictionary resources)
    {
        DRALADEX.Core.Components.ComponentsStartup.RegisterResourceDictionary(container, resources);
        Component.RemoteControl.MAUI.Helpers.ResourceDictionaryLoader.Init(resources);
        Component.HaDataProvider.Maui.Startup.LoadResources(resources);

        ((IServiceProvider)container).GetService<ITaskService>()?.Run(async () =>
        {
            // The connection and remote fitting loaders are called without await, while chat,
            // daily satisfaction and lessons are awaited one after another in this order.
            Component.Telecare.Connection.MAUI.Startup.LoadResources();
            await Component.Telecare.Chat.Maui.Startup.LoadResources();
            await Component.Telecare.DailySatisfaction.Maui.Startup.LoadResources();
            await Component.Telecare.Lessons.MAUI.Startup.LoadResources();
            Component.Telecare.AsyncRemoteFitting.Maui.Startup.LoadResources();
            // Wellbeing resources load only when a branding service is registered and reports the
            // wellbeing feature as Available; otherwise they are not loaded at all.
            var brandingService = ((IServiceProvider)container).GetService<IBrandingService>();
            if (brandingService != null)
            {
                if (await brandingService.GetFeatureStatus(ToggleFeatureConstantKeys.Wellbeing) ==
                    FeatureStatus.Available)
                {
                    await Component.Wellbeing.MAUI.Startup.InitResources(resources);
                }
            }
        });
    }

    /// <summary>
    /// Loads the same five component resources as RegisterResourceDictionary's background task, in
    /// the same order, but without the shared, remote control, data provider or wellbeing
    /// resources. Nothing runs when ITaskService can't be resolved.
    /// </summary>
    public static void RegisterTelecareResourceDictionary(IContainer container)
    {
        ((IServiceProvider)container).GetService<ITaskService>()?.Run(async () =>
        {
            Component.Telecare.Connection.MAUI.Startup.LoadResources();
            await Component.Telecare.Chat.Maui.Startup.LoadResources();
            await Component.Telecare.DailySatisfaction.Maui.Startup.LoadResources();
            await Component.Telecare.Lessons.MAUI.Startup.LoadResources();
            Component.Telecare.AsyncRemoteFitting.Maui.Startup.LoadResources();
        });
    }

}
