using Component.DigitalAssistant.Interfaces;
using Component.DigitalAssistant.Services;
using Component.Contracts;
using Component.Http.Services;
using Component.Http.Services.Contracts;
using Component.Telecare.Core.Abstractions;
using Component.Telecare.Core.Services;
using DRALADEX.Core.Services;
using DRALADEX.Core.Services.Branding;
using DRALADEX.Core.Services.DigitalAssistant;
using DRALADEX.Core.Services.Repositories;
using DRALADEX.Core.Services.Telecare;
using DRALADEX.Core.Services.Utilities;
using DRALADEX.Navigation.Contracts;
using DRALADEX.Navigation.MainDrawer;
using DryIoc;
using Microsoft.Extensions.DependencyInjection;

namespace DRALADEX.Core.Components;

/// <summary>
/// Wires the app core's components into the app: the components that the app head does not
/// start itself.
/// </summary>
public static class ComponentsStartup
{
    /// <summary>
    /// The top pages the drawer lists, by title and route.
    /// </summary>
    private static readonly (string Title, string Path)[] DrawerPages =
    [
        ("Home", DraladexViewPaths.HomePage),
        ("Hearing aid settings", DraladexViewPaths.HearingAidSettingsPage),
        ("Settings", DraladexViewPaths.SettingsPage),
        ("Wellbeing", DraladexViewPaths.ActiveHealthPage),
        ("Help", DraladexViewPaths.HelpPage),
        ("Debug", DraladexViewPaths.DebugPage)
    ];

    /// <summary>
    /// Adds the app core's services to the MAUI builder.
    /// </summary>
    public static MauiAppBuilder ConfigureComponentsServices(MauiAppBuilder builder)
    {
        builder.Services.AddSingleton<DynamicBrandingResource>();
        return builder;
    }

    /// <summary>
    /// Adds the services of the components the app core starts.
    /// </summary>
    public static void ConfigureServices(IServiceCollection services)
    {
        Component.Branding.Maui.Startup.ConfigureServices(services);
        Component.HearingAidConnection.Startup.ConfigureServices(services);
        Component.Consent.Startup.ConfigureServices(services);
        Component.DataCollection.Startup.ConfigureServices(services);
        Component.AudioVideoCall.Maui.Startup.ConfigureServices(services);
        Component.DigitalAssistant.Startup.ConfigureServices(services, serviceProvider => serviceProvider.GetRequiredService<IConfigurationManager>().AppRecord);
        Component.DigitalAssistant.MAUI.Startup.ConfigureServices(services);
        Component.CloudProMobile.BleHearingAidAccess.Startup.ConfigureServices(services);
        Component.CloudProMobile.CloudProgrammer.Startup.ConfigureServices(services);
        Component.CloudProMobile.SignalRClient.Startup.ConfigureServices(services);
        Component.Onboarding.MAUI.Startup.ConfigureServices(services);

        services.AddSingleton<ITaskService, Component.Core.Services.TaskService>();
        services.AddSingleton<IDateTimeProvider, Component.Core.Services.DateTimeProvider>();
        services.AddSingleton<IColorRepository, Component.Core.Repositories.ColorRepository>();
        services.AddHttpClient();
        services.AddSingleton(serviceProvider =>
        {
            var backendUrlService = serviceProvider.GetRequiredService<DRALADEX.Core.Services.Backend.BackendUrlService>();
            Task.Run(backendUrlService.EvaluateBaseUri).GetAwaiter().GetResult();
            var httpClient = serviceProvider.GetRequiredService<IHttpClientFactory>().CreateClient();
            httpClient.BaseAddress = new Uri(backendUrlService.BaseUri);
            return httpClient;
        });
        services.AddSingleton(serviceProvider => Refit.RestService.For<Component.DataCollection.Contracts.IRegulatoryDataApi>(serviceProvider.GetRequiredService<HttpClient>()));
        services.AddSingleton<IRestClientService, Component.Core.Services.RestClientService>();
        services.AddSingleton<IAlertService, AlertService>();
        services.AddSingleton<IToastMessageService, ToastMessageService>();
        services.AddSingleton<IFileStorageService, FileStorageService>();
        services.AddSingleton<IUiThreadService, UiThreadService>();
        services.AddSingleton<IDeviceInformationService, DeviceInformationService>();
        services.AddSingleton<IAppPermissions, AppPermissions>();
        services.AddSingleton<IInternetConnectivityWatchdog, InternetConnectivityWatchdog>();
        services.AddSingleton<IApplicationLifecycle, ApplicationLifecycle>();
        services.AddSingleton<IAppRatingService, AppRatingService>();
        services.AddSingleton<IDialogService, DialogService>();
        services.AddSingleton<IAudiologistRepository, AudiologistRepository>();
        services.AddSingleton<ISerializationService, SerializationService>();

        services.AddSingleton<IDialogGraphService, DialogGraphService>();
        services.AddSingleton<ICloudPersistencyService, CloudPersistencyService>();
        services.AddSingleton<ISyncInteractionService, SyncInteractionService>();
        services.AddSingleton<INoSolutionHandler, NoSolutionHandler>();
        services.AddSingleton<IMlBackendService, MlBackendService>();
        services.AddSingleton<IEnvironmentHandler, EnvironmentHandler>();
        services.AddSingleton<IDigitalAssistantConsentAdapter, DigitalAssistantConsentAdapter>();
        services.AddSingleton<IDigitalAssistantPopupHelper, DigitalAssistantPopupHelper>();
    }

    /// <summary>
    /// Configures the app core's components once the container is built, with the app's drawer as
    /// the root page that the components navigate in.
    /// </summary>
    public static void Configure(IServiceProvider serviceProvider)
    {
        var drawer = serviceProvider.GetRequiredService<MainDrawerPageViewModel>();
        var navigationService = serviceProvider.GetRequiredService<INavigationService>();
        foreach (var (title, path) in DrawerPages)
        {
            drawer.MasterPageViewModel.Items.Add(new MasterPageItem(drawer, null, null, title, false, null, () => navigationService.SetRootView(path)));
        }

        Application.Current.MainPage = new MainDrawerPage(drawer);
        Component.Branding.Maui.Startup.Configure(serviceProvider);
        Component.HearingAidConnection.Startup.Configure(serviceProvider);
        Component.Consent.Startup.Configure(serviceProvider);
        Component.AudioVideoCall.Maui.Startup.Configure(serviceProvider);
        Component.DigitalAssistant.MAUI.Startup.Configure(serviceProvider);
        Component.Consent.Maui.Startup.RegisterViews(serviceProvider.GetRequiredService<IViewRepository>()).GetAwaiter().GetResult();
    }

    /// <summary>
    /// Adds the app core's resources to the app's resources.
    /// </summary>
    public static void RegisterResourceDictionary(DryIoc.IContainer container, ResourceDictionary resources)
    {
    }
}
