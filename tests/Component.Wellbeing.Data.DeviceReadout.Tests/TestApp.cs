using Component.Contracts;
using Component.Core.Services;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidConnection.Models;
using Component.HearingAidSimulation;
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Persistency;
using Component.Wellbeing.Contracts.Services;
using DryIoc;
using DryIoc.Microsoft.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions;
using SQLite;
using ProcessingStartup = Component.Wellbeing.Data.Processing.Startup;
using ReadoutStartup = Component.Wellbeing.Data.DeviceReadout.Startup;

namespace Component.Wellbeing.Data.DeviceReadout.Tests;

/// <summary>
/// The container as the app builds it (DryIoc with the MS.DI services of the processing and readout
/// Startups), the simulation's fake hearing aid given the wellbeing data logging, a SQLite database
/// in a temporary file and in-test stand-ins for the connection layer, telemetry and app version.
/// </summary>
internal sealed class TestApp : IDisposable, IBleHearingSystemProvider, IConnectionStateProvider, IWellbeingDataTrackingService, IApplicationVersionService
{
    private readonly string _fakesPath = Path.Combine(Path.GetTempPath(), $"fakes-{Guid.NewGuid()}.db");
    private readonly string _databasePath = Path.Combine(Path.GetTempPath(), $"wellbeing-{Guid.NewGuid()}.db");
    private readonly SQLiteConnection _connection;

    public TestApp()
    {
        _connection = new SQLiteConnection(_databasePath);
        Container = new Container(rules => rules.WithoutThrowOnRegisteringDisposableTransient()
                .WithDefaultIfAlreadyRegistered(IfAlreadyRegistered.Replace)
                .With(FactoryMethod.ConstructorWithResolvableArguments))
            .WithDependencyInjectionAdapter();

        var services = new ServiceCollection().AddLogging();
        ProcessingStartup.ConfigureServices(services);
        ReadoutStartup.ConfigureServices(services);
        services.AddSingleton(_connection);
        services.AddSingleton<IConfigurationService>(Configuration);
        services.AddSingleton<ITaskService, TaskService>();
        services.AddSingleton<ITimerFactory, TimerFactory>();
        services.AddSingleton<IDateTimeProvider, DateTimeProvider>();
        services.AddSingleton<IBleHearingSystemProvider>(this);
        services.AddSingleton<IConnectionStateProvider>(this);
        services.AddSingleton<IWellbeingDataTrackingService>(this);
        services.AddSingleton<IApplicationVersionService>(this);
        Container.Populate(services);

        Container.Register<IDiscovery, RENBEVIA.Foundation.Bluetooth.Discovery>(Reuse.Singleton);
        Container.RegisterFakePersistency(_fakesPath).RegisterFakes();
    }

    public IContainer Container { get; }

    public InMemoryConfigurationService Configuration { get; } = new();

    public FakeWellbeingExtension Wellbeing { get; } = new();

    public List<string> TrackedEvents { get; } = new();

    public IHearingSystem BleHearingSystem { get; private set; }

    public ConnectionState ConnectionState { get; private set; }

    public Version CurrentVersion { get; } = new(2, 5);

    public event EventHandler<BleHearingSystemChangedEventArgs> BleHearingSystemChanged;

    public event EventHandler<ConnectionStateEventArgs> ConnectionStateChanged;

    public T Get<T>() => Container.Resolve<T>();

    /// <summary>
    /// Makes the fake hearing aid available, gives it the wellbeing data logging and connects it.
    /// </summary>
    public async Task ConnectFakeAsync()
    {
        await Container.Resolve<IFakeHearingSystemRepository>().MakeFakesAvailable(CancellationToken.None);
        var fake = (IFakeBleHearingSystem)FakeHearingSystems.FakeBleHearingSystems.Single().HearingSystem;
        fake.AddExtension<IWellbeingExtension, FakeWellbeingExtension>(Wellbeing);
        BleHearingSystem = fake;
        ConnectionState = ConnectionState.Connected;
        ConnectionStateChanged?.Invoke(this, new ConnectionStateEventArgs(ConnectionState));
    }

    public Task TrackEvent(string eventType, IDictionary<string, object> parameters)
    {
        TrackedEvents.Add(eventType);
        return Task.CompletedTask;
    }

    public static async Task Eventually(Func<Task<bool>> condition)
    {
        for (var i = 0; i < 200 && !await condition(); i++)
        {
            await Task.Delay(50);
        }

        Assert.True(await condition());
    }

    public void Dispose()
    {
        FakeHearingSystems.FakeBleHearingSystems = null;
        Container.Dispose();
        _connection.Dispose();
        File.Delete(_fakesPath);
        File.Delete(_databasePath);
    }
}
