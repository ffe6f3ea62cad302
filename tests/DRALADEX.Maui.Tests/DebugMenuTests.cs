using Component.Contracts;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Core.Services.Utilities;
using DRALADEX.Navigation.Contracts;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The started app's debug menu: its entries and the log page.
/// </summary>
[Collection(nameof(StartedApp))]
public class DebugMenuTests(StartedApp app)
{
    [Fact]
    public async Task EveryDebugMenuEntryWithAPage_OpensIt()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        await app.Platform.NavigateAsync(DraladexViewPaths.DebugPage);
        var debug = (DebugViewModel)(await app.WaitForPageAsync<DebugPage>()).BindingContext;
        var opened = new Dictionary<string, string>();

        foreach (var option in debug.Options.Where(option => !new[] { "TelecareConsent", "Digital Assistant Context Information", "Digital Assistant", "Onboarding", "Crash The App" }.Contains(option.Title)).ToList())
        {
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => debug.SelectedOption = option);
            Type shown = null;
            await StartedApp.WaitAsync(async () => (shown = (await app.Platform.ShownPageAsync()).GetType()) != typeof(DebugPage));
            opened[option.Title] = shown.Name;
            await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().GoBackAsync());
            await app.WaitForPageAsync<DebugPage>();
        }

        Assert.Equal(new Dictionary<string, string>
        {
            ["Logs"] = "LogPage", ["Select Environment"] = "EnvironmentSwitchDebugPage", ["Data Collection"] = "DataCollectionDebugPage",
            ["DA Events"] = "EventDebugPage", ["Generate Logs"] = "LogGeneratorDebugPage", ["Foreground Service Control"] = "ForegroundServiceControlPage",
            ["Push Notification"] = "PushNotificationDebugPage", ["Video Call"] = "VideoCallDebugPage", ["Data Sender"] = "DataSenderDebugPage",
            ["Log Switch"] = "LogSwitchPage", ["Loaded Assemblies"] = "LoadedAssembliesPage", ["User Rating Request"] = "UserRatingRequestDebugPage",
            ["Wellbeing Data"] = "WellbeingDataDebugView", ["Firmware Update Notification"] = "FirmwareUpdateNotificationDebugPage",
            ["Data Logging Readout"] = "DataLoggingReadoutDebugPage",
        }, opened);
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().SetRootView(DraladexViewPaths.HomePage));
        await app.WaitForPageAsync<Views.Home.HomePage>();
    }

    [Fact]
    public async Task LogPageExport_WritesTheAppsLogToTheDownloadFolder()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        await app.Platform.NavigateAsync(DraladexViewPaths.LogPage);
        var log = (LogViewModel)(await app.WaitForPageAsync<LogPage>()).BindingContext;
        var before = Directory.Exists(FileStorageService.DownloadFolder) ? Directory.GetFiles(FileStorageService.DownloadFolder, "AppLog_*.txt") : [];

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => log.ExportLogCommand.ExecuteAsync(null));

        var exported = Directory.GetFiles(FileStorageService.DownloadFolder, "AppLog_*.txt").Except(before).Single();
        var text = await File.ReadAllTextAsync(exported);
        File.Delete(exported);
        Assert.Contains("fake", text, StringComparison.OrdinalIgnoreCase);
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().GoBackAsync());
        await app.WaitForPageAsync<Views.Home.HomePage>();
    }
}
