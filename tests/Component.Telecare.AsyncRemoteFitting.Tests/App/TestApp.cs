using Component.Consent.Abstraction;
using Component.Contracts;
using Component.HearingAidConnection.Models;
using Component.HearingAidConnection.Services;
using Component.HearingAidSimulation;
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Persistency;
using Component.HearingAidSimulation.Tests.App;
using Component.Http.Abstractions;
using Component.Http.Services.Contracts;
using Component.Http.Services.HttpManager;
using Component.Telecare.AsyncRemoteFitting.Contracts;
using DryIoc;
using DryIoc.Microsoft.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Logger;
using ConnectionStartup = Component.HearingAidConnection.Startup;
using FittingStartup = Component.Telecare.AsyncRemoteFitting.Startup;

namespace Component.Telecare.AsyncRemoteFitting.Tests.App;

/// <summary>
/// The app's container with the remote fitting registered as its Startup does, the hearing aids
/// simulated by the fakes, the backend inside the test and the app's own services recorded.
/// </summary>
internal sealed class TestApp : IDisposable
{
    private readonly string _databasePath = Path.Combine(Path.GetTempPath(), $"arf-{Guid.NewGuid()}.db");

    public TestApp()
    {
        Container = new Container(rules => rules.WithoutThrowOnRegisteringDisposableTransient()
                .WithDefaultIfAlreadyRegistered(IfAlreadyRegistered.Replace)
                .With(FactoryMethod.ConstructorWithResolvableArguments))
            .WithDependencyInjectionAdapter();

        var services = new ServiceCollection().AddLogging();
        ConnectionStartup.ConfigureServices(services);
        FittingStartup.ConfigureServices(services);
        services.AddSingleton<IHttpManager>(new HttpManager(new HttpClient(Backend)));
        services.AddSingleton<IConfigurationService>(new InMemoryConfigurationService());
        services.AddSingleton<INavigationService>(Host);
        services.AddSingleton<IPopupNavigationService>(Host);
        services.AddSingleton<IFeatureTrackingService>(Host);
        services.AddSingleton<IAuthenticationService>(Host);
        services.AddSingleton<ICorrelationService>(Host);
        services.AddSingleton<ILocalizationService>(Host);
        services.AddSingleton<IPairingTypeService>(Host);
        services.AddSingleton<IAsyncRemoteFittingActionService>(Host);
        services.AddSingleton(Host.ConsentService);
        services.AddSingleton<IAppPermissions, GrantedAppPermissions>();
        services.AddSingleton<IUiThreadService, ImmediateUiThreadService>();
        services.AddSingleton<IAppCenterTracker, RecordingAppCenterTracker>();
        services.AddSingleton<RENBEVIA.Foundation.Acoustic.Abstractions.IHearingSystemFactory, Component.HearingAidConnection.Tests.AcousticHearingSystemFactory>();
        Container.Populate(services);

        Container.Register<IDiscovery, RENBEVIA.Foundation.Bluetooth.Discovery>(Reuse.Singleton);
        Container.RegisterFakePersistency(_databasePath).RegisterFakes();
    }

    public DryIoc.IContainer Container { get; }

    public FakeBackend Backend { get; } = new();

    public HostServices Host { get; } = new();

    /// <summary>
    /// Makes the fake hearing aids available and pairs them.
    /// </summary>
    public async Task<IHearingSystem> PairFakeHearingAidsAsync()
    {
        await Container.Resolve<IFakeHearingSystemRepository>().MakeFakesAvailable(CancellationToken.None);
        var hearingSystem = FakeHearingSystems.FakeBleHearingSystems.Single().HearingSystem;
        Container.Resolve<IInternalHearingSystemProvider>().BleHearingSystem = hearingSystem;
        return hearingSystem;
    }

    public T Resolve<T>() => Container.Resolve<T>();

    public void Dispose()
    {
        FakeHearingSystems.FakeBleHearingSystems = null;
        Container.Dispose();
        File.Delete(_databasePath);
    }
}
