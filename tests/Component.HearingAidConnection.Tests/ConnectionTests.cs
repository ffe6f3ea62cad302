using Component.HearingAidConnection.Abstractions;
using Component.HearingAidConnection.Models;
using Component.HearingAidConnection.Services;
using Component.HearingAidConnection.ViewModels;
using Component.HearingAidSimulation.Tests.App;
using DryIoc;
using Microsoft.Extensions.DependencyInjection;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Logger;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Acoustic = RENBEVIA.Foundation.Acoustic.Abstractions;

namespace Component.HearingAidConnection.Tests;

public class ConnectionTests
{
    private const string HomePage = "/home";

    private static TestApp CreateApp() =>
        new(services => services.AddSingleton<Acoustic.IHearingSystemFactory, AcousticHearingSystemFactory>());

    private static async Task<IHearingSystem> MakeFakesAvailableAsync(TestApp app)
    {
        var fake = await app.MakeFakesAvailableAsync();
        await app.Configuration.SetConfiguration(ConfigurationKeys.PagePathToNavigateAfterHearingAidConnection, HomePage);
        return fake;
    }

    private static (string Left, string Right) StoredIds(TestApp app) =>
        ((string)app.Configuration.Values.GetValueOrDefault(ConfigurationKeys.LeftBluetoothGuid.Id),
         (string)app.Configuration.Values.GetValueOrDefault(ConfigurationKeys.RightBluetoothGuid.Id));

    private static (string Left, string Right) Ids(IHearingSystem hearingSystem) =>
        (hearingSystem.DiscoveryInformation().GetGuid(Side.Left).ToString(), hearingSystem.DiscoveryInformation().GetGuid(Side.Right).ToString());

    private static async Task WaitForRootView(TestApp app, string viewPath)
    {
        for (var i = 0; i < 200 && !app.Navigation.RootViews.Contains(viewPath); i++)
        {
            await Task.Delay(50);
        }

        Assert.Contains(viewPath, app.Navigation.RootViews);
    }

    [Fact]
    public async Task ScanPage_ListsTheFakes_ScansAndSelectsOne_StoringItsIds()
    {
        using var app = CreateApp();
        var fake = await MakeFakesAvailableAsync(app);
        var provider = app.Container.Resolve<IBleHearingSystemProvider>();
        var changes = new List<BleHearingSystemChangedEventArgs>();
        provider.BleHearingSystemChanged += (_, args) => changes.Add(args);
        var scanPage = app.Container.Resolve<ScanPageViewModel>();
        Assert.True(Assert.Single(scanPage.DiscoveredHearingAids).IsFake);

        await scanPage.StartScanCommand.ExecuteAsync(null);
        var found = Assert.Single(scanPage.DiscoveredHearingAids);
        Assert.False(scanPage.IsScanning);
        Assert.True(scanPage.SelectCommand.CanExecute(found));
        await scanPage.SelectCommand.ExecuteAsync(found);

        Assert.Same(fake, provider.BleHearingSystem);
        Assert.Single(changes);
        Assert.Equal(Ids(fake), StoredIds(app));
        Assert.Equal(new[] { HomePage }, app.Navigation.RootViews);
    }

    [Fact]
    public async Task ReconnectPage_SelectsTheStoredSystem_AndForgetsItOnceADeviceIsGone()
    {
        using var app = CreateApp();
        var fake = await MakeFakesAvailableAsync(app);
        await app.Container.Resolve<IBleHearingSystemPersistenceService>().StoreHearingSystem(fake);
        var reconnectPage = app.Container.Resolve<ReconnectPageViewModel>();

        await reconnectPage.OnNavigatedTo(null);
        await WaitForRootView(app, HomePage);
        Assert.Same(fake, app.Container.Resolve<IBleHearingSystemProvider>().BleHearingSystem);
        Assert.False(reconnectPage.IsScanning);

        FakeHearingSystems.FakeBleHearingSystems = null;
        await reconnectPage.OnNavigatedTo(null);
        await WaitForRootView(app, PageKeys.ScanPage);
        Assert.Equal((null, null), StoredIds(app));
    }

    [Fact]
    public async Task ReconnectPage_StopsScanning_WhenNoBondedSystemMatchesTheStoredIds()
    {
        using var app = CreateApp();
        var fake = await MakeFakesAvailableAsync(app);
        await app.Container.Resolve<IBleHearingSystemPersistenceService>().StoreHearingSystem(fake);
        await app.Configuration.DeleteConfiguration(ConfigurationKeys.RightBluetoothGuid);
        var reconnectPage = app.Container.Resolve<ReconnectPageViewModel>();

        await reconnectPage.OnNavigatedTo(null);
        for (var i = 0; i < 200 && reconnectPage.IsScanning; i++)
        {
            await Task.Delay(50);
        }

        Assert.False(reconnectPage.IsScanning);
        Assert.Empty(app.Navigation.RootViews);
    }

    [Fact]
    public async Task ReconnectPage_Forget_DeletesTheStoredIds()
    {
        using var app = CreateApp();
        var fake = await MakeFakesAvailableAsync(app);
        await app.Container.Resolve<IBleHearingSystemPersistenceService>().StoreHearingSystem(fake);

        await app.Container.Resolve<ReconnectPageViewModel>().DeleteHisCommand.ExecuteAsync(null);

        Assert.Equal((null, null), StoredIds(app));
        Assert.Equal(new[] { PageKeys.ScanPage }, app.Navigation.RootViews);
    }

    [Fact]
    public async Task Provider_SelectAsync_SetsTheSystem_StoresItsIds_AndSelectsItsAcousticTwin()
    {
        using var app = CreateApp();
        var fake = await MakeFakesAvailableAsync(app);
        var provider = app.Container.Resolve<IHearingSystemProvider>();
        var changes = new List<BleHearingSystemChangedEventArgs>();
        provider.BleHearingSystemChanged += (_, args) => changes.Add(args);

        Assert.True(await provider.SelectAsync(fake, CancellationToken.None));

        Assert.Same(fake, Assert.Single(changes).NewHearingSystem);
        Assert.Equal(Ids(fake), StoredIds(app));
        Assert.True(((RENBEVIA.Foundation.Acoustic.HearingSystem)provider.ArcHearingSystem).IsSelected);
        Assert.Equal(Ids(fake).Left, app.Configuration.Values[ConfigurationKeys.LeftAcousticGuid.Id]);
        Assert.True(provider.IsBinaural);
        Assert.Equal((Side.Left, Side.Right), (provider.MasterSide, provider.SlaveSide));
        var tracked = ((RecordingAppCenterTracker)app.Container.Resolve<IAppCenterTracker>()).Events;
        Assert.Equal("FAKE0001L", Assert.Single(tracked).Properties[nameof(Side.Left)]);
    }

    [Fact]
    public async Task Provider_SelectAsync_OfTheSelectedSystem_KeepsItWithoutAnotherChange()
    {
        using var app = CreateApp();
        var fake = await MakeFakesAvailableAsync(app);
        var provider = app.Container.Resolve<IHearingSystemProvider>();
        await provider.SelectAsync(fake, CancellationToken.None);
        var changes = new List<BleHearingSystemChangedEventArgs>();
        provider.BleHearingSystemChanged += (_, args) => changes.Add(args);

        Assert.True(await provider.SelectAsync(fake, CancellationToken.None));

        Assert.Empty(changes);
        Assert.Same(fake, provider.BleHearingSystem);
    }
}
