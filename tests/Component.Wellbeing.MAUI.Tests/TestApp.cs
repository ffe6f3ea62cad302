using Component.Branding.Abstractions.ColorPalette;
using Component.Branding.Abstractions.Models;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Core.Services;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidConnection.Models;
using Component.HearingAidSimulation;
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Persistency;
using Component.Onboarding;
using Component.Wellbeing.Abstractions.Models;
using Component.Wellbeing.Contracts.Services;
using Component.Wellbeing.Data.DeviceReadout.Tests;
using DryIoc;
using DryIoc.Microsoft.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.Hosting;
using NSubstitute;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using SQLite;
using IContainer = DryIoc.IContainer;
using Platform = RENBEVIA.Foundation.Shared.Abstractions.Models.Platform;
using IBrandingService = Component.Branding.Abstractions.IBrandingService;

namespace Component.Wellbeing.MAUI.Tests;

/// <summary>
/// The container as the app builds it (DryIoc with what the wellbeing Startup adds to the MAUI
/// builder), the simulation's fake hearing aid given the wellbeing data logging, the wellbeing
/// database in a temporary file and in-test stand-ins for the connection layer, branding and the
/// app's UI services.
/// </summary>
internal sealed class TestApp : IDisposable, IBleHearingSystemProvider, IConnectionStateProvider, IBrandingService, IApplicationVersionService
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

        var builder = MauiApp.CreateBuilder();
        var mauiServices = builder.Services.Count;
        builder.AddWellbeing();
        var services = new ServiceCollection().AddLogging();
        foreach (var service in builder.Services.Skip(mauiServices))
        {
            ((ICollection<ServiceDescriptor>)services).Add(service);
        }

        var uiThread = Substitute.For<IUiThreadService>();
        uiThread.ExecuteOnUiThread(Arg.Any<Action>()).Returns(c => { c.ArgAt<Action>(0)(); return Task.CompletedTask; });
        var localization = Substitute.For<ILocalizationService>();
        localization.GetLocalizedString(Arg.Any<string>()).Returns(c => c.ArgAt<string>(0));
        services.AddSingleton(_connection);
        services.AddSingleton<IConfigurationService>(Configuration);
        services.AddSingleton<ITaskService, TaskService>();
        services.AddSingleton<ITimerFactory, TimerFactory>();
        services.AddSingleton<IDateTimeProvider, DateTimeProvider>();
        services.AddSingleton<IBleHearingSystemProvider>(this);
        services.AddSingleton<IConnectionStateProvider>(this);
        services.AddSingleton<IBrandingService>(this);
        services.AddSingleton<IApplicationVersionService>(this);
        services.AddSingleton(uiThread);
        services.AddSingleton(localization);
        services.AddSingleton(Substitute.For<IWellbeingDataTrackingService>());
        services.AddSingleton(Substitute.For<IPopupNavigationService>());
        services.AddSingleton(Substitute.For<INavigationService>());
        services.AddSingleton(Substitute.For<IOnboardingService>());
        services.AddSingleton(Substitute.For<IDeviceInformationService>());
        services.AddSingleton(Substitute.For<ICultureInfoService>());
        services.AddSingleton(Substitute.For<IApplicationLifecycle>());
        Container.Populate(services);

        Container.Register<IDiscovery, RENBEVIA.Foundation.Bluetooth.Discovery>(Reuse.Singleton);
        Container.RegisterFakePersistency(_fakesPath).RegisterFakes();
    }

    public IContainer Container { get; }

    public InMemoryConfigurationService Configuration { get; } = new();

    public FakeWellbeingExtension Wellbeing { get; } = new();

    /// <summary>
    /// What the brand asks of the hearing aids; the simulation's brand is supported.
    /// </summary>
    public WellbeingFeatureRequirements Requirements { get; } = new()
    {
        MinimumPlatform = Platform.P4,
        MinimumFirmwareVersion = new Version(1, 0),
        WellbeingTheme = new Abstractions.Models.Theming.WellbeingTheme(Abstractions.Models.Theming.ColorScheme.Colorful, Abstractions.Models.Theming.GraphicScheme.Flat),
        SupportedBrandsIds = { Brand.BelmerexMore },
    };

    public bool HasRequirements { get; set; } = true;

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

    public static async Task Eventually(Func<Task<bool>> condition)
    {
        for (var i = 0; i < 1200 && !await condition(); i++)
        {
            await Task.Delay(50);
        }

        Assert.True(await condition());
    }

    public Task<FeatureStatus> GetFeatureStatus(string featureName) => Task.FromResult(featureName == "Wellbeing" ? FeatureStatus.On : FeatureStatus.Off);
    public Task<Tuple<bool, T>> GetMetaDataIfExists<T>(string key) => Task.FromResult(Tuple.Create(HasRequirements && key == "WellbeingFeatureRequirements", (T)(object)Requirements));
    public Task<IColorPalette> GetColorPalette() => Task.FromResult<IColorPalette>(new ColorPalette());
    public Task<BrandInfo> GetBrandInfo() => throw new NotSupportedException();
    public Task<System.Drawing.Color> GetColor(string colorName) => throw new NotSupportedException();
    public Task<string> GetBrandImageName(string imageName) => throw new NotSupportedException();

    public void Dispose()
    {
        FakeHearingSystems.FakeBleHearingSystems = null;
        Container.Dispose();
        _connection.Dispose();
        File.Delete(_fakesPath);
        File.Delete(_databasePath);
    }
}
