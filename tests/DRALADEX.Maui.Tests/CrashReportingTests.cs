using System.Text.Json;
using Component.Consent.Abstraction.Services;
using Component.Contracts;
using Component.Consent.Abstraction.Models;
using DRALADEX.Core.DebugPages.ViewModels;
using DRALADEX.Core.DebugPages.Views;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;
using DRALADEX.Maui.CrashReporting;
using Component.HearingAidConnection.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using DRALADEX.Navigation.Contracts;
using Sentry;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// Crashes of the started app reported to its Sentry project (the local listener).
/// </summary>
[Collection(nameof(StartedApp))]
public class CrashReportingTests(StartedApp app)
{
    [Fact]
    public async Task CrashFromTheDebugMenu_WhereTheCountryAllowsDataCollection_SendsOneReportWithTheConnectedHearingAids()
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
        var fakes = BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem;
        foreach (var (side, suffix) in new[] { (Side.Left, "l"), (Side.Right, "r") })
        {
            Assert.Equal(fakes.DiscoveryInformation().GetSerialNumber(side), hearingSystem.GetProperty($"ha_serial_{suffix}").GetString());
            Assert.Equal(await fakes.GetExtension<IModelNumberExtension>().GetAsync(side), hearingSystem.GetProperty($"ha_model_{suffix}").GetString());
            Assert.Equal((await fakes.Platform().GetAsync(side)).ToString(), hearingSystem.GetProperty($"ha_platform_{suffix}").GetString());
            Assert.Equal((await fakes.FirmwareVersion().GetAsync(side)).ToString(), hearingSystem.GetProperty($"ha_fw_{suffix}").GetString());
        }

        Assert.Equal((await fakes.DiscoveryInformation().GetBrandAsync(Side.Left)).ToString(), hearingSystem.GetProperty("ha_manufacturer").GetString());
        Assert.Equal((await fakes.Platform().GetAsync(Side.Left)).ToString(), CrashReports()[0].GetProperty("tags").GetProperty("HA Platform").GetString());
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().GoBackAsync());
        await app.WaitForPageAsync<Views.Home.HomePage>();
    }

    [Fact]
    public async Task CrashReportService_DropsLoggedErrors_AndCrashesWhereTheFittingCountryRefusesDataCollection()
    {
        var countries = BasicLocator.CurrentBasic.Resolve<IFittingCountryService>();
        var country = await countries.GetFittingCountry();
        var service = new SentryCrashReportService(BasicLocator.CurrentBasic.Resolve<IHearingAidContextProvider>(),
            BasicLocator.CurrentBasic.Resolve<Microsoft.Extensions.Logging.ILogger<SentryCrashReportService>>(),
            BasicLocator.CurrentBasic.Resolve<IFoundationConfigurationManager>(), countries);
        try
        {
            await countries.SaveFittingCountry(new IsoCountry { Alpha2Code = "CN", EnglishShortName = "China" });

            Assert.Null(service.BeforeSend(new SentryEvent(new InvalidOperationException()) { Logger = "App" }));
            Assert.Null(service.BeforeSend(new SentryEvent(new InvalidOperationException())));
        }
        finally
        {
            await countries.SaveFittingCountry(country);
        }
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
