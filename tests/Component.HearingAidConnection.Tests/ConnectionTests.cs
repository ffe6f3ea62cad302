using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidConnection.Services;
using Component.HearingAidConnection.ViewModels;
using Component.HearingAidConnection.Views;
using DRALADEX.Maui.Tests;
using DRALADEX.Maui.Views.Home;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Logger;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using Acoustic = RENBEVIA.Foundation.Acoustic;

namespace Component.HearingAidConnection.Tests;

/// <summary>
/// The hearing-aid connection of the started app, whose fake hearing aids are selected: the reconnect
/// page's branches and the provider's selection.
/// </summary>
[Collection(nameof(StartedApp))]
public class ConnectionTests(StartedApp app)
{
    private static T Resolve<T>() => BasicLocator.CurrentBasic.Resolve<T>();

    private static async Task<(string Left, string Right)> StoredIds()
    {
        var configuration = Resolve<IConfigurationService>();
        return (await configuration.GetConfiguration(ConfigurationKeys.LeftBluetoothGuid), await configuration.GetConfiguration(ConfigurationKeys.RightBluetoothGuid));
    }

    private async Task ShowAsync(string path) =>
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => Resolve<INavigationService>().SetRootView(path));

    [Fact]
    public async Task ReconnectPage_StopsScanning_WhenNoBondedSystemMatchesTheStoredIds()
    {
        await app.WaitForPageAsync<HomePage>();
        var configuration = Resolve<IConfigurationService>();
        var right = await configuration.GetConfiguration(ConfigurationKeys.RightBluetoothGuid);
        await configuration.DeleteConfiguration(ConfigurationKeys.RightBluetoothGuid);
        try
        {
            await ShowAsync(PageKeys.ReconnectPage);
            var reconnect = (ReconnectPageViewModel)(await app.WaitForPageAsync<ReconnectPage>()).BindingContext;

            await StartedApp.WaitAsync(() => Task.FromResult(!reconnect.IsScanning));
            await Task.Delay(500);
            Assert.IsType<ReconnectPage>(await app.Platform.ShownPageAsync());
            Assert.Null((await StoredIds()).Right);
        }
        finally
        {
            await configuration.SetConfiguration(ConfigurationKeys.RightBluetoothGuid, right);
            await ShowAsync(DRALADEX.Navigation.Contracts.DraladexViewPaths.HomePage);
            await app.WaitForPageAsync<HomePage>();
        }
    }

    [Fact]
    public async Task ReconnectPage_Forget_DeletesTheStoredIds_AndOpensTheScan()
    {
        await app.WaitForPageAsync<HomePage>();
        var stored = await StoredIds();

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => Resolve<ReconnectPageViewModel>().DeleteHisCommand.ExecuteAsync(null));

        var scan = (ScanPageViewModel)(await app.WaitForPageAsync<ScanPage>()).BindingContext;
        Assert.Equal((null, null), await StoredIds());
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => scan.StartScanCommand.ExecuteAsync(null));
        await StartedApp.WaitAsync(() => Task.FromResult(scan.DiscoveredHearingAids?.Any() == true));
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => scan.SelectCommand.ExecuteAsync(scan.DiscoveredHearingAids.First()));
        await app.WaitForPageAsync<HomePage>();
        Assert.Equal(stored, await StoredIds());
    }

    [Fact]
    public async Task Provider_SelectAsync_AfterADeselect_SetsTheSystem_StoresItsIds_AndSelectsItsAcousticTwin()
    {
        await app.WaitForPageAsync<HomePage>();
        var provider = Resolve<IHearingSystemProvider>();
        var fake = provider.BleHearingSystem;
        var stored = await StoredIds();
        var changes = new List<BleHearingSystemChangedEventArgs>();
        await provider.DeselectAsync(CancellationToken.None);
        Assert.Equal((null, null), await StoredIds());
        provider.BleHearingSystemChanged += (_, args) => changes.Add(args);
        Log.Instance.Clear(0);

        Assert.True(await provider.SelectAsync(fake, CancellationToken.None));

        Assert.Same(fake, Assert.Single(changes).NewHearingSystem);
        Assert.Equal(stored, await StoredIds());
        Assert.True(((Acoustic.HearingSystem)provider.ArcHearingSystem).IsSelected);
        Assert.Equal(stored.Left, await Resolve<IConfigurationService>().GetConfiguration(ConfigurationKeys.LeftAcousticGuid));
        Assert.True(provider.IsBinaural);
        Assert.Equal((Side.Left, Side.Right), (provider.MasterSide, provider.SlaveSide));
        Assert.Contains(Log.Instance.GetAllEntries(), entry => entry.Content.Contains("[EVENT] SerialNumber Left=FAKE0001L"));
    }

    [Fact]
    public async Task Provider_SelectAsync_OfTheSelectedSystem_KeepsItWithoutAnotherChange()
    {
        await app.WaitForPageAsync<HomePage>();
        var provider = Resolve<IHearingSystemProvider>();
        var fake = provider.BleHearingSystem;
        var changes = new List<BleHearingSystemChangedEventArgs>();
        provider.BleHearingSystemChanged += (_, args) => changes.Add(args);

        Assert.True(await provider.SelectAsync(fake, CancellationToken.None));

        Assert.Empty(changes);
        Assert.Same(fake, provider.BleHearingSystem);
    }
}
