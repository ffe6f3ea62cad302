using Component.Consent.Maui.Views.General.Operational;
using Component.Consent.ViewModels;
using Component.HearingAidConnection.ViewModels;
using Component.HearingAidConnection.Views;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Host;
using DRALADEX.Maui.Views.Home;
using DRALADEX.Navigation.Contracts;
using Microsoft.Maui.Controls;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The app started once on the host, as a user starts it, pointed at the backend stand-in started
/// in-process on a free port, with its own local app-data folder: the country chosen on the first page, the fake hearing aids switched on
/// in the debug menu, found by the scan and selected; the pages shown on the way are kept in order.
/// </summary>
public sealed class StartedApp : IAsyncLifetime
{
    public HostPlatform Platform { get; private set; }

    public List<Type> ShownPages { get; } = new();

    /// <summary>
    /// The folder the app keeps its data in.
    /// </summary>
    public string DataDirectory { get; private set; }

    public async Task InitializeAsync()
    {
        DataDirectory = Path.Combine(Path.GetTempPath(), $"draladex-start-{Guid.NewGuid()}");
        System.Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(DataDirectory, "local")).FullName);
        BackendAdmin.Start();
        Platform = await HostPlatform.StartAsync(DataDirectory);

        var welcome = await WaitForPageAsync<WelcomePage>();
        var consent = (GeneralConsentViewModel)welcome.BindingContext;
        await Platform.MainThread.InvokeOnMainThreadAsync(async () =>
        {
            consent.SelectedCountry = consent.Countries.First();
            await consent.OperationalContinueCommand.ExecuteAsync(null);
        });
        await WaitForPageAsync<ScanPage>();

        await Platform.NavigateAsync(DraladexViewPaths.FakeHearingAidsPage);
        var fakes = (FakeHearingAidsViewModel)(await WaitForPageAsync<FakeHearingAidsPage>()).BindingContext;
        await Platform.MainThread.InvokeOnMainThreadAsync(() => fakes.FakeHearingSystemAvailable = true);
        await WaitAsync(() => Task.FromResult(!fakes.IsBusy));
        await Platform.MainThread.InvokeOnMainThreadAsync(() => fakes.NavigateToSetupPageCommand.ExecuteAsync(null));

        var scan = (ScanPageViewModel)(await WaitForPageAsync<ScanPage>()).BindingContext;
        await Platform.MainThread.InvokeOnMainThreadAsync(() => scan.StartScanCommand.ExecuteAsync(null));
        await WaitAsync(() => Task.FromResult(scan.DiscoveredHearingAids?.Any() == true));
        await Platform.MainThread.InvokeOnMainThreadAsync(() => scan.SelectCommand.ExecuteAsync(scan.DiscoveredHearingAids.First()));
        await WaitForPageAsync<HomePage>();
    }

    public Task DisposeAsync() => Task.CompletedTask;

    /// <summary>
    /// Waits until the shown page is of the type.
    /// </summary>
    public async Task<TPage> WaitForPageAsync<TPage>() where TPage : Page
    {
        TPage page = null;
        await WaitAsync(async () =>
        {
            var shown = await Platform.ShownPageAsync();
            if (shown != null && ShownPages.LastOrDefault() != shown.GetType())
            {
                ShownPages.Add(shown.GetType());
            }

            return (page = shown as TPage) != null;
        });
        return page;
    }

    /// <summary>
    /// Waits until the condition holds, and fails the test when it does not in time; a condition that held is not asked again.
    /// </summary>
    public static async Task WaitAsync(Func<Task<bool>> condition)
    {
        var held = false;
        for (var attempt = 0; attempt < 400 && !(held = await condition()); attempt++)
        {
            await Task.Delay(50);
        }

        Assert.True(held);
    }
}

[CollectionDefinition(nameof(StartedApp))]
public class StartedAppCollection : ICollectionFixture<StartedApp>
{
}
