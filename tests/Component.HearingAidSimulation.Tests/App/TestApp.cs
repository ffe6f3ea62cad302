using Component.Contracts;
using Component.HearingAidConnection.Models;
using Component.HearingAidSimulation;
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Persistency;
using DryIoc;
using DryIoc.Microsoft.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Logger;
using ConnectionStartup = Component.HearingAidConnection.Startup;

namespace Component.HearingAidSimulation.Tests.App;

/// <summary>
/// The container as the app's start builds it (rules, MS.DI services, the SDK's discovery, the fakes),
/// with the simulation's database in a temporary file and in-test stand-ins for the platform.
/// </summary>
internal sealed class TestApp : IDisposable
{
    private readonly string _databasePath = Path.Combine(Path.GetTempPath(), $"fakes-{Guid.NewGuid()}.db");

    public TestApp(Action<IServiceCollection> addServices = null)
    {
        Container = new Container(rules => rules.WithoutThrowOnRegisteringDisposableTransient()
                .WithDefaultIfAlreadyRegistered(IfAlreadyRegistered.Replace)
                .With(FactoryMethod.ConstructorWithResolvableArguments))
            .WithDependencyInjectionAdapter();

        var services = new ServiceCollection().AddLogging();
        ConnectionStartup.ConfigureServices(services);
        services.AddSingleton<IConfigurationService>(Configuration);
        services.AddSingleton<INavigationService>(Navigation);
        services.AddSingleton<IAppPermissions, GrantedAppPermissions>();
        services.AddSingleton<IUiThreadService, ImmediateUiThreadService>();
        services.AddSingleton<IAppCenterTracker, RecordingAppCenterTracker>();
        addServices?.Invoke(services);
        Container.Populate(services);

        Container.Register<IDiscovery, RENBEVIA.Foundation.Bluetooth.Discovery>(Reuse.Singleton);
        Container.RegisterFakePersistency(_databasePath).RegisterFakes();
    }

    public IContainer Container { get; }

    public InMemoryConfigurationService Configuration { get; } = new();

    public RecordingNavigationService Navigation { get; } = new();

    public async Task<IHearingSystem> MakeFakesAvailableAsync()
    {
        await Container.Resolve<IFakeHearingSystemRepository>().MakeFakesAvailable(CancellationToken.None);
        return FakeHearingSystems.FakeBleHearingSystems.Single().HearingSystem;
    }

    /// <summary>
    /// Withdraws the fakes and removes the database file. The container, and with it the open
    /// database, is left to the process: the app's async void event handlers may still read it after
    /// a test has finished, as they may at any time in the running app.
    /// </summary>
    public void Dispose()
    {
        FakeHearingSystems.FakeBleHearingSystems = null;
        File.Delete(_databasePath);
    }
}
