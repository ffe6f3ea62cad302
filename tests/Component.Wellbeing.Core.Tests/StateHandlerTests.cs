using Component.Branding.Abstractions;
using Component.Branding.Abstractions.ColorPalette;
using Component.Branding.Abstractions.Models;
using Component.Contracts;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidConnection.Models;
using Component.HearingAidSimulation;
using Component.HearingAidSimulation.Abstraction;
using Component.HearingAidSimulation.Persistency;
using Component.Wellbeing.Abstractions.Interfaces;
using Component.Wellbeing.Abstractions.Models;
using Component.Wellbeing.Core;
using Component.Wellbeing.Data.DeviceReadout.Tests;
using DryIoc;
using DryIoc.Microsoft.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Wellbeing.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.Wellbeing.Core.Tests;

using IBrandingService = Component.Branding.Abstractions.IBrandingService;

public class StateHandlerTests : IDisposable, IBleHearingSystemProvider, IConnectionStateProvider, IBrandingService
{
    private readonly string _fakesPath = Path.Combine(Path.GetTempPath(), $"fakes-{Guid.NewGuid()}.db");
    private readonly IContainer _container;
    private readonly InMemoryConfigurationService _configuration = new();
    private readonly WellbeingFeatureRequirements _requirements = new() { MinimumPlatform = Platform.P4, MinimumFirmwareVersion = new Version(1, 0) };

    public StateHandlerTests()
    {
        _container = new Container(rules => rules.WithoutThrowOnRegisteringDisposableTransient()
                .WithDefaultIfAlreadyRegistered(IfAlreadyRegistered.Replace)
                .With(FactoryMethod.ConstructorWithResolvableArguments))
            .WithDependencyInjectionAdapter();
        var services = new ServiceCollection().AddLogging();
        services.AddWellbeingCore();
        services.AddSingleton<IConfigurationService>(_configuration);
        services.AddSingleton<IBleHearingSystemProvider>(this);
        services.AddSingleton<IConnectionStateProvider>(this);
        services.AddSingleton<IBrandingService>(this);
        _container.Populate(services);
        _container.Register<IDiscovery, RENBEVIA.Foundation.Bluetooth.Discovery>(Reuse.Singleton);
        _container.RegisterFakePersistency(_fakesPath).RegisterFakes();
    }

    public IHearingSystem BleHearingSystem { get; private set; }
    public ConnectionState ConnectionState { get; private set; }
    public event EventHandler<BleHearingSystemChangedEventArgs> BleHearingSystemChanged;
    public event EventHandler<ConnectionStateEventArgs> ConnectionStateChanged;

    [Fact]
    public async Task Connecting_HearingAidsThatMeetTheBrandsRequirements_SwitchesWellbeingOn()
    {
        _requirements.SupportedBrandsIds.Add(Brand.BelmerexMore);
        var handler = _container.Resolve<IWellbeingComponentStateHandler>();
        var changed = new TaskCompletionSource<IsActiveChangedEventArgs>();
        handler.IsActiveChanged += (_, e) => changed.TrySetResult(e);

        await ConnectFakeAsync();

        var change = await changed.Task.WaitAsync(TimeSpan.FromSeconds(10));
        Assert.Equal((false, true), (change.PreviousState, change.NewState));
        Assert.True(await handler.IsActive());
    }

    [Theory]
    [InlineData(false, 1)]
    [InlineData(true, 2)]
    public async Task Connecting_HearingAidsOfAnotherBrandOrOlderFirmware_SwitchesWellbeingOff(bool brandSupported, int minimumMajorVersion)
    {
        await _configuration.SetConfiguration(Contracts.ConfigurationKeys.IsWellbeingActive, true);
        _requirements.SupportedBrandsIds.Add(brandSupported ? Brand.BelmerexMore : (Brand)99);
        _requirements.MinimumFirmwareVersion = new Version(minimumMajorVersion, 0);
        var handler = _container.Resolve<IWellbeingComponentStateHandler>();
        var changed = new TaskCompletionSource<IsActiveChangedEventArgs>();
        handler.IsActiveChanged += (_, e) => changed.TrySetResult(e);

        await ConnectFakeAsync();

        Assert.False((await changed.Task.WaitAsync(TimeSpan.FromSeconds(10))).NewState);
        Assert.False(await handler.IsActive());
    }

    private async Task ConnectFakeAsync()
    {
        await _container.Resolve<IFakeHearingSystemRepository>().MakeFakesAvailable(CancellationToken.None);
        var fake = (IFakeBleHearingSystem)FakeHearingSystems.FakeBleHearingSystems.Single().HearingSystem;
        fake.AddExtension<IWellbeingExtension, FakeWellbeingExtension>(new FakeWellbeingExtension());
        BleHearingSystem = fake;
        ConnectionState = ConnectionState.Connected;
        ConnectionStateChanged?.Invoke(this, new ConnectionStateEventArgs(ConnectionState));
    }

    public Task<FeatureStatus> GetFeatureStatus(string featureName) => Task.FromResult(featureName == "Wellbeing" ? FeatureStatus.On : FeatureStatus.Off);
    public Task<Tuple<bool, T>> GetMetaDataIfExists<T>(string key) => Task.FromResult(Tuple.Create(key == "WellbeingFeatureRequirements", (T)(object)_requirements));
    public Task<BrandInfo> GetBrandInfo() => throw new NotSupportedException();
    public Task<System.Drawing.Color> GetColor(string colorName) => throw new NotSupportedException();
    public Task<string> GetBrandImageName(string imageName) => throw new NotSupportedException();
    public Task<IColorPalette> GetColorPalette() => throw new NotSupportedException();

    public void Dispose()
    {
        FakeHearingSystems.FakeBleHearingSystems = null;
        _container.Dispose();
        File.Delete(_fakesPath);
    }
}
