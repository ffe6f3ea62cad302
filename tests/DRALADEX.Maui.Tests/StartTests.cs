using Component.Consent.Maui.Views.General.Operational;
using Component.Consent.ViewModels;
using Component.HearingAidConnection.ViewModels;
using Component.HearingAidConnection.Views;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Host;
using DRALADEX.Maui.Views.Home;
using DRALADEX.Navigation.Contracts;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The app's start on the host, through the application class, the Bootstrapper and App.
/// </summary>
public class StartTests
{
    [Fact]
    public async Task StartAsksForTheCountryThenConnectsTheFakeHearingAidsAndShowsHome()
    {
        var platform = await HostPlatform.StartAsync(Path.Combine(Path.GetTempPath(), $"draladex-start-{Guid.NewGuid()}"));

        var welcome = await WaitForPageAsync<WelcomePage>(platform);
        var consent = (GeneralConsentViewModel)welcome.BindingContext;
        await platform.MainThread.InvokeOnMainThreadAsync(async () =>
        {
            consent.SelectedCountry = consent.Countries.First();
            await consent.OperationalContinueCommand.ExecuteAsync(null);
        });

        await WaitForPageAsync<ScanPage>(platform);

        await platform.NavigateAsync(DraladexViewPaths.FakeHearingAidsPage);
        var fakes = (FakeHearingAidsViewModel)(await platform.ShownPageAsync()).BindingContext;
        await platform.MainThread.InvokeOnMainThreadAsync(() => fakes.FakeHearingSystemAvailable = true);
        await WaitAsync(() => !fakes.IsBusy);
        await platform.MainThread.InvokeOnMainThreadAsync(() => fakes.NavigateToSetupPageCommand.ExecuteAsync(null));

        var scan = (ScanPageViewModel)(await WaitForPageAsync<ScanPage>(platform)).BindingContext;
        await platform.MainThread.InvokeOnMainThreadAsync(() => scan.StartScanCommand.ExecuteAsync(null));
        await WaitAsync(() => scan.DiscoveredHearingAids?.Any() == true);
        await platform.MainThread.InvokeOnMainThreadAsync(() => scan.SelectCommand.ExecuteAsync(scan.DiscoveredHearingAids.First()));

        await WaitForPageAsync<HomePage>(platform);
    }

    private static async Task<TPage> WaitForPageAsync<TPage>(HostPlatform platform)
    {
        TPage page = default;
        await WaitAsync(async () => (page = await platform.ShownPageAsync() is TPage shown ? shown : default) != null);
        return page;
    }

    private static Task WaitAsync(Func<bool> condition) => WaitAsync(() => Task.FromResult(condition()));

    private static async Task WaitAsync(Func<Task<bool>> condition)
    {
        for (var attempt = 0; attempt < 200 && !await condition(); attempt++)
        {
            await Task.Delay(50);
        }

        Assert.True(await condition());
    }
}
