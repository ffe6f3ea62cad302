using Component.Contracts;
using Component.HaDataProvider.Services;
using Component.HaDataProvider.Utils;
using Component.HearingAidConnection.Services;
using Component.HearingAidConnection.Tests;
using Component.HearingAidSimulation.Tests.App;
using DryIoc;
using FapiProtocol.Core.Contracts;
using FapiProtocol.Core.Internals;
using Microsoft.Extensions.DependencyInjection;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using Acoustic = RENBEVIA.Foundation.Acoustic.Abstractions;

namespace Component.HaDataProvider.Tests.App;

/// <summary>
/// The app's container with the HA data provider registered as its start does, the fake hearing
/// systems, 040's FAPI factories (their registration is left out with the device transport), the
/// phone's services and a local stand-in of the rt-app backend.
/// </summary>
internal sealed class HaDataProviderApp : IDisposable
{
    public HaDataProviderApp()
    {
        App = new TestApp(services =>
        {
            Startup.ConfigureServices(services);
            services.AddSingleton<Acoustic.IHearingSystemFactory, AcousticHearingSystemFactory>();
            services.AddSingleton<IFapiRequestGeneratorFactory, FapiRequestGeneratorFactory>();
            services.AddSingleton<IFapiSettingViewerFactory>(new FapiSettingViewerFactory(null, null));
            services.AddSingleton<IHttpClientFactory>(Backend);
            services.AddSingleton<ISecureConfigurationService>(Secrets);
            services.AddSingleton<ILocalizationService>(Phone);
            services.AddSingleton<IPopupNavigationService>(Popups);
            services.AddSingleton<IInternetConnectivityWatchdog>(Phone);
            services.AddSingleton<IAdapter>(Phone);
            services.AddSingleton<IPlatformService>(Phone);
            services.AddSingleton<IApplicationLifecycle>(Phone);
            services.AddSingleton<IApplicationLaunchHelper>(Phone);
            services.AddSingleton<ISettingPageService>(Phone);
            services.AddSingleton<IToastMessageService>(Phone);
        });
        Startup.Configure(App.Container);
        Secrets.Values[ConfigurationConstant.RtAppBasicAuthUsername.Id] = "rtapp";
        Secrets.Values[ConfigurationConstant.RtAppBasicAuthPassword.Id] = "secret";
    }

    public TestApp App { get; }

    public InMemoryConfigurationService Configuration => App.Configuration;

    public Backend Backend { get; } = new();

    public SecureStore Secrets { get; } = new();

    public Phone Phone { get; } = new();

    public PopupRecorder Popups { get; } = new();

    public T Get<T>() => App.Container.Resolve<T>();

    /// <summary>
    /// Makes the fake hearing system available and selects it as the Bluetooth hearing system.
    /// </summary>
    public async Task<IHearingSystem> ConnectFakeAsync()
    {
        var fake = await App.MakeFakesAvailableAsync();
        Get<IInternalHearingSystemProvider>().BleHearingSystem = fake;
        return fake;
    }

    public static async Task Until(Func<bool> condition)
    {
        for (var i = 0; i < 150 && !condition(); i++)
        {
            await Task.Delay(20);
        }

        Assert.True(condition());
    }

    public void Dispose() => App.Dispose();
}
