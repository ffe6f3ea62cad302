using Component.HearingAidConnection.Services;
using Component.HearingAidConnection.ViewModels;
using Component.HearingAidConnection.Views;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Core.Interfaces.Services.Managers;
using DRALADEX.Navigation.Contracts;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The hearing-aid connection of the started app once the fake hearing aids are stored: the launch
/// sequence reconnects them, and forgets them when they are gone.
/// </summary>
[Collection(nameof(StartedApp))]
public class ConnectionTests(StartedApp app)
{
    [Fact]
    public async Task LaunchWithStoredHearingAids_ReconnectsThem_AndShowsANewHome()
    {
        var home = await app.WaitForPageAsync<Views.Home.HomePage>();
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<IAppLaunchManager>().InitiateLaunchSequence());

        await StartedApp.WaitAsync(async () => await app.Platform.ShownPageAsync() is Views.Home.HomePage page && page != home);
        Assert.Equal(2, (await BasicLocator.CurrentBasic.Resolve<IBleHearingSystemPersistenceService>().GetStoredIds()).Count);
    }

    [Fact]
    public async Task LaunchWhenTheStoredHearingAidsAreGone_ForgetsThem_AndOpensTheScan()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        var fakes = await OpenFakeHearingAidsAsync();
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => fakes.FakeHearingSystemAvailable = false);
        await StartedApp.WaitAsync(() => Task.FromResult(!fakes.IsBusy));

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<IAppLaunchManager>().InitiateLaunchSequence());

        await app.WaitForPageAsync<ScanPage>();
        Assert.Empty(await BasicLocator.CurrentBasic.Resolve<IBleHearingSystemPersistenceService>().GetStoredIds());
        fakes = await OpenFakeHearingAidsAsync();
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => fakes.FakeHearingSystemAvailable = true);
        await StartedApp.WaitAsync(() => Task.FromResult(!fakes.IsBusy));
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => fakes.NavigateToSetupPageCommand.ExecuteAsync(null));
        var scan = (ScanPageViewModel)(await app.WaitForPageAsync<ScanPage>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => scan.StartScanCommand.ExecuteAsync(null));
        await StartedApp.WaitAsync(() => Task.FromResult(scan.DiscoveredHearingAids?.Any() == true));
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => scan.SelectCommand.ExecuteAsync(scan.DiscoveredHearingAids.First()));
        await app.WaitForPageAsync<Views.Home.HomePage>();
    }

    private async Task<FakeHearingAidsViewModel> OpenFakeHearingAidsAsync()
    {
        await app.Platform.NavigateAsync(DraladexViewPaths.FakeHearingAidsPage);
        var fakes = (FakeHearingAidsViewModel)(await app.WaitForPageAsync<FakeHearingAidsPage>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(!fakes.IsBusy));
        return fakes;
    }
}
