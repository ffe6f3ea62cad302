using System.Text.Json;
using Component.Consent.Abstraction.Services;
using Component.Contracts;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;
using DRALADEX.Navigation.Contracts;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// Crashes of the started app reported to its Sentry project (the local listener).
/// </summary>
[Collection(nameof(StartedApp))]
public class CrashReportingTests(StartedApp app)
{
    [Fact]
    public async Task CrashFromTheDebugMenu_WhereTheCountryAllowsDataCollection_SendsOneReportWithTheHearingSystem()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        var pairingType = BasicLocator.CurrentBasic.Resolve<IFoundationConfigurationManager>().PairingType;
        var country = await BasicLocator.CurrentBasic.Resolve<IFittingCountryService>().GetFittingCountry();
        await app.Platform.NavigateAsync(DraladexViewPaths.DebugPage);
        var debugMenu = (DebugViewModel)(await app.WaitForPageAsync<DebugPage>()).BindingContext;

        TapCrashTheApp(debugMenu);

        await StartedApp.WaitAsync(() => Task.FromResult(CrashReports().Count == 1));
        var hearingSystem = CrashReports()[0].GetProperty("contexts").GetProperty("Hearing System");
        Assert.Equal("AF", country.Alpha2Code);
        Assert.Equal(pairingType.ToString(), hearingSystem.GetProperty("ha_pairing").GetString());
        Assert.Equal("Unknown", CrashReports()[0].GetProperty("tags").GetProperty("HA Platform").GetString());
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().GoBackAsync());
        await app.WaitForPageAsync<Views.Home.HomePage>();
    }

    /// <summary>
    /// A tap on the menu's entry, as the platform delivers it on the main thread.
    /// </summary>
    private void TapCrashTheApp(DebugViewModel debugMenu) =>
        app.Platform.MainThread.BeginInvokeOnMainThread(() => debugMenu.SelectedOption = debugMenu.Options.Single(item => item.Title == "Crash The App"));

    private static List<JsonElement> CrashReports() => SentryListener.Envelopes
        .SelectMany(envelope => envelope.Split('\n'))
        .Where(line => line.StartsWith('{') && line.Contains("System.NotImplementedException"))
        .Select(line => JsonDocument.Parse(line).RootElement)
        .Where(item => item.TryGetProperty("exception", out _))
        .ToList();
}
