using Component.Contracts;
using Component.Core.MAUI.Services;
using Component.Core.Services;
using Component.Core.MAUI.Wrappers.SecureStorageWrapper;
using Component.HearingAidSimulation.Persistency;
using Component.HearingAidSimulation;
using Component.Permission.Maui;
using Component.Telecare.AsyncRemoteFitting.Contracts;
using DRALADEX.Core.Services.AppRating;
using DRALADEX.Core.Services.Bootstrapper;
using DRALADEX.Core.Services.Branding;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;
using DRALADEX.Core.Services.PairingManager;
using DRALADEX.Core.Services.RateTheApp;
using DRALADEX.Core.Services.Utilities;
using DRALADEX.Core.ViewModels.Utilities;
using DRALADEX.Maui.ApplicationLayer.Managers;
using DRALADEX.Maui.Components;
using DRALADEX.Maui.CrashReporting;
using DRALADEX.Maui.Services.AsyncRemoteFitting;
using DRALADEX.Maui.Services.RateTheApp;
using DRALADEX.Maui.Services.Utilities;
using DRALADEX.Maui.Platform.Android.ApplicationLayer.Bluetooth;
using DRALADEX.Maui.Services.PushNotification;
using DRALADEX.Navigation.Contracts;
using DryIoc;
using Microsoft.Maui.Storage;
using Plugin.LocalNotification;
using RENBEVIA.Foundation.Audio;
using RENBEVIA.Foundation.Audio.Abstractions.Contracts;
using RENBEVIA.Foundation.Bluetooth;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Simulation;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Logger;
using VideoCall.Core.Models;
using HearingAidConnectionConfigurationKeys = Component.HearingAidConnection.ConfigurationKeys;

namespace DRALADEX.Maui
{
    /// <summary>
    /// The app's start on the phone: the app's own platform classes, the hearing-aid SDK's
    /// foundation, the app's database and the fake hearing aids of the debug menu.
    /// </summary>
    public class Bootstrapper : BootstrapperBase
    {
        /// <summary>
        /// Adds the app's own native services in front of the platform's, which the host hands in
        /// through ComponentsStartup.RegisterNativeServices.
        /// </summary>
        protected override void RegisterNativeServices()
        {
            var platformServices = ComponentsStartup.RegisterNativeServices;
            ComponentsStartup.RegisterNativeServices = services =>
            {
                services.AddSingleton<ISecureStorageWrapper, SecureStorageWrapper>();
                services.AddSingleton<ISecureConfigurationService, SecureConfigurationService>();
                services.AddSingleton<IViewRepository, ViewRepository>();
                services.AddSingleton<INavigationService, NavigationService>();
                services.AddSingleton<INotificationService, LocalNotificationCenter>();
                platformServices?.Invoke(services);
            };
        }

        /// <summary>
        /// The app record of the brand, and the home page as the page after a hearing-aid connection.
        /// </summary>
        protected override void InitializeAppConfiguration()
        {
            AppRecordConfig.AppRecord = BasicLocator.CurrentBasic.Resolve<IConfigurationManager>().AppRecord;
            BasicLocator.CurrentBasic.Resolve<IConfigurationService>()
                .SetConfiguration(HearingAidConnectionConfigurationKeys.PagePathToNavigateAfterHearingAidConnection, DraladexViewPaths.HomePage)
                .GetAwaiter().GetResult();
        }

        protected override void RegisterFoundationClasses(IBasicServiceCollection serviceCollection, IBasicLocator locator)
        {
            serviceCollection.RegisterSingleton<ISoundPlayManager, SoundPlayManager>();
            serviceCollection.RegisterSingleton<IAppCenterTracker, AppCenterTracker>();
            serviceCollection.RegisterSingleton<ILogHelper, LogHelper>();
            serviceCollection.RegisterSingleton<ILogEntryConfigurator, LogEntryConfigurator>();
            serviceCollection.RegisterSingleton<IAdapter, Adapter>();
            serviceCollection.RegisterSingleton<RENBEVIA.Plugin.BLE.Abstractions.Contracts.IBluetoothLE, RENBEVIA.Plugin.BLE.BluetoothLE>();
            serviceCollection.RegisterSingleton<RENBEVIA.Foundation.Shared.Abstractions.Contracts.IVolumeProvider, RENBEVIA.Foundation.Shared.Abstractions.Contracts.VolumeProvider>();
            serviceCollection.RegisterSingleton<IDiscovery, Discovery>();
            serviceCollection.RegisterSingleton<FapiAccessLayer.IUnknownStepCallback, DRALADEX.Core.Services.HearingSystem.UnknownStepCallback>();
            FapiProtocol.Droid.FapiProtocol.Init(serviceCollection);
        }

        /// <summary>
        /// Hands the branding component the app's container.
        /// </summary>
        protected override void PerformBranding()
        {
            Component.Branding.Maui.Startup.Configure(BasicLocator.CurrentBasic.Resolve<IServiceProvider>());
        }

        /// <summary>
        /// The app's Android classes: notifications, push, app links, platform utilities, Bluetooth,
        /// rating and crash reporting; the platform's services again, so they
        /// replace the defaults of RegisterEssentials.
        /// </summary>
        protected override void RegisterPlatformSpecificClasses(IServiceCollection serviceCollection)
        {
            serviceCollection.AddSingleton<PushNotificationHandler>();
            serviceCollection.AddSingleton<PushNotificationProcessorFacade>();
            serviceCollection.AddSingleton<PushNotificationProcessorFactory>();
            serviceCollection.AddSingleton<NotificationFactory>();
            serviceCollection.AddTransient<VoipNotifier>();
            serviceCollection.AddSingleton<Component.AudioVideoCall.Services.LiveSwitch.ILiveSwitchAdapter, FM.LiveSwitch.LiveSwitchAdapter>();
            serviceCollection.AddTransient<FittingNotifier>();
            serviceCollection.AddTransient<AsyncRemoteFittingNotifier>();
            serviceCollection.AddSingleton<IAsyncRemoteFittingActionService, AsyncRemoteFittingActionService>();
            serviceCollection.AddSingleton<Func<PushNotificationType, TextNotifier>>(_ => type => new TextNotifier(type));

            serviceCollection.AddSingleton<AndroidPlatformService>();
            serviceCollection.AddSingleton<PlatformServices>(sp => sp.GetRequiredService<AndroidPlatformService>());
            serviceCollection.AddSingleton<IPlatformService>(sp => sp.GetRequiredService<AndroidPlatformService>());
            serviceCollection.AddSingleton<Component.Telecare.Chat.Services.Interfaces.IPlatformNotificationManager>(sp => sp.GetRequiredService<AndroidPlatformService>());
            serviceCollection.AddSingleton<Component.Telecare.Chat.Services.Interfaces.IDateTimeHelper>(sp => sp.GetRequiredService<AndroidPlatformService>());
            serviceCollection.AddSingleton<PlatformUtility>();
            serviceCollection.AddSingleton<IPlatformUtility>(sp => sp.GetRequiredService<PlatformUtility>());
            serviceCollection.AddSingleton<Component.AudioVideoCall.Services.Platform.IPlatformPermissionService, PlatformPermissionService>();
            serviceCollection.AddSingleton<Component.HaDataProvider.Services.ISettingPageService, SettingPageService>();
            serviceCollection.AddSingleton<DraladexDroidUtility>();
            serviceCollection.AddSingleton<IEmailService, EmailService>();
            serviceCollection.AddSingleton<Component.Telecare.Chat.Services.Interfaces.IPhoneCallService, PhoneCallService>();

            serviceCollection.AddSingleton<IGoogleLocationApiClientManager, GoogleLocationApiClientManager>();
            serviceCollection.AddSingleton<BluetoothDiscoveryService>();
            serviceCollection.AddSingleton<IBluetoothDiscoveryService>(sp => sp.GetRequiredService<BluetoothDiscoveryService>());
            serviceCollection.AddSingleton<IGooglePlayServicesAvailability>(sp => sp.GetRequiredService<BluetoothDiscoveryService>());
            serviceCollection.AddSingleton<IBluetoothPermissionService, BluetoothPermissionService>();
            serviceCollection.AddSingleton<BluetoothAdapterService>();
            serviceCollection.AddSingleton<BluetoothAdapterServiceBase>(sp => sp.GetRequiredService<BluetoothAdapterService>());

            serviceCollection.AddSingleton<IRateTheAppManager, RateTheAppManager>();
            serviceCollection.AddSingleton<INativeAppRatingPopupService, NativeAppRatingPopupService>();
            serviceCollection.AddSingleton<IUpdateInfoService, UpdateInfoService>();

            serviceCollection.Init();
            serviceCollection.AddSingleton<IBluetoothPermissionManager, Component.Permission.Maui.Android.Bluetooth.BluetoothPermissionManager>();
            serviceCollection.AddSingleton<INotificationsPermissionManager, Component.Permission.Maui.Android.Notifications.NotificationsPermissionManager>();

            serviceCollection.AddSingleton<IHearingAidContextProvider, HearingAidContextProvider>();
            serviceCollection.AddSingleton<SentryCrashReportService>();

            ComponentsStartup.RegisterNativeServices?.Invoke(serviceCollection);
        }

        protected override void RegisterAcousticClasses(IBasicServiceCollection serviceCollection, IBasicLocator locator)
        {
            serviceCollection.RegisterSingleton<RENBEVIA.Foundation.Acoustic.Abstractions.IHearingSystemFactory, RENBEVIA.Foundation.Acoustic.HearingSystemFactory>();
        }

        /// <summary>
        /// The app's database and the fake hearing aids' database in the app's data folder.
        /// </summary>
        protected override void RegisterDatabase(IBasicServiceCollection serviceCollection)
        {
            var appDataDirectory = App.Container.Resolve<IFileSystem>().AppDataDirectory;
            var databasePath = Path.Combine(appDataDirectory, DatabaseFileName);
            App.Container.RegisterInstance(new FoundationDatabase(databasePath));
            App.Container.RegisterInstance(new SQLite.SQLiteAsyncConnection(databasePath));
            App.Container.Register<IDatabaseStorageService, DatabaseStorageService>(Reuse.Singleton);
            App.Container.Register<IRepository, DatabaseStorageService>(Reuse.Singleton);
            App.Container.RegisterFakePersistency(Path.Combine(appDataDirectory, "FakeHearingSystems.db"))
                .RegisterFakes()
                .AddDigitalAssistantSimulation();
        }
    }
}
