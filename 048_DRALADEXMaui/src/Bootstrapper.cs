using Component.Contracts;
using Component.Core.MAUI.Services;
using Component.Core.MAUI.Wrappers.SecureStorageWrapper;
using Component.HearingAidSimulation;
using Component.HearingAidSimulation.Persistency;
using Maui.Essentials.Host;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Storage;
using Plugin.LocalNotification;
using RENBEVIA.Foundation.Bluetooth.DigitalAssistant.Simulation;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui
{
    /// <summary>
    /// The app's start: the container with the platform services of the host, the fake hearing
    /// aids standing in for the devices and the app's database in the host's app-data folder.
    /// </summary>
    public class Bootstrapper : BootstrapperBase
    {
        private readonly IFileSystem _fileSystem;
        private readonly IAppInfo _appInfo;

        public Bootstrapper(IFileSystem fileSystem, IAppInfo appInfo)
        {
            _fileSystem = fileSystem;
            _appInfo = appInfo;
        }

        protected override void RegisterNativeServices()
        {
            ComponentsStartup.RegisterNativeServices = services =>
            {
                services.AddSingleton(_fileSystem);
                services.AddSingleton(_appInfo);
                services.AddSingleton<IPreferences, HostPreferences>();
                services.AddSingleton<ISecureStorage, HostSecureStorage>();
                services.AddSingleton<IVersionTracking, HostVersionTracking>();
                services.AddSingleton<IDeviceInfo, HostDeviceInfo>();
                services.AddSingleton<ISecureStorageWrapper, SecureStorageWrapper>();
                services.AddSingleton<ISecureConfigurationService, SecureConfigurationService>();
                services.AddSingleton<IViewRepository, ViewRepository>();
                services.AddSingleton<INavigationService, NavigationService>();
                services.AddSingleton<INotificationService, LocalNotificationCenter>();
            };
        }

        protected override void InitializeAppConfiguration()
        {
        }

        protected override void RegisterFoundationClasses(IBasicServiceCollection serviceCollection, IBasicLocator locator)
        {
        }

        protected override void PerformBranding()
        {
        }

        protected override void RegisterPlatformSpecificClasses(IServiceCollection serviceCollection)
        {
            ComponentsStartup.RegisterNativeServices?.Invoke(serviceCollection);
            Component.CloudProMobile.BleHearingAidAccess.Startup.ConfigureServices(serviceCollection);
            Component.CloudProMobile.CloudProgrammer.Startup.ConfigureServices(serviceCollection);
            Component.CloudProMobile.SignalRClient.Startup.ConfigureServices(serviceCollection);
        }

        protected override void RegisterAcousticClasses(IBasicServiceCollection serviceCollection, IBasicLocator locator)
        {
        }

        protected override void RegisterDatabase(IBasicServiceCollection serviceCollection)
        {
            App.Container.RegisterFakePersistency(Path.Combine(_fileSystem.AppDataDirectory, "FakeHearingSystems.db"))
                .RegisterFakes()
                .AddDigitalAssistantSimulation();
        }
    }
}
