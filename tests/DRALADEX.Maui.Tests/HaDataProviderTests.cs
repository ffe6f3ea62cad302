using Component.Contracts;
using Component.HaDataProvider;
using Component.HaDataProvider.Models;
using Component.HaDataProvider.Services;
using Component.HaDataProvider.Utils;
using Component.HearingAidConnection.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The HA data provider in the started app: the partner consent is pushed for the connected fake
/// hearing aids to the stand-in with the partner credentials of the app's secure settings, and the
/// stand-in then takes their wearing time.
/// </summary>
[Collection(nameof(StartedApp))]
public class HaDataProviderTests(StartedApp app)
{
    [Fact]
    public async Task GrantingThePartnerConsent_PushesItForTheConnectedHearingAids_AndTheirWearingTimeIsThenTaken()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        var hearingSystem = BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem;
        var (left, right) = (hearingSystem.DiscoveryInformation().GetSerialNumber(Side.Left), hearingSystem.DiscoveryInformation().GetSerialNumber(Side.Right));
        var partner = await BackendAdmin.WaitForStoredAsync(store => store["HaDataProvider"]);
        var secureConfiguration = BasicLocator.CurrentBasic.Resolve<ISecureConfigurationService>();
        await secureConfiguration.SetConfiguration(ConfigurationConstant.RtAppBasicAuthUsername, (string)partner["Username"]);
        await secureConfiguration.SetConfiguration(ConfigurationConstant.RtAppBasicAuthPassword, (string)partner["Password"]);
        var configuration = BasicLocator.CurrentBasic.Resolve<IConfigurationService>();

        await BasicLocator.CurrentBasic.Resolve<IConsentDataExchangeService>().ShareConsentDataAsync(true);
        var consent = await BackendAdmin.WaitForStoredAsync(store => store["PartnerConsents"]?[$"{left}|{right}"]);
        await configuration.SetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen, true);

        var wearingTime = BasicLocator.CurrentBasic.Resolve<IWearingTimeDataExchangeService>();
        var pushed = new TaskCompletionSource<bool>();
        wearingTime.WearingTimePushResult += (_, result) => pushed.TrySetResult(result);
        await wearingTime.ShareWearingTimeDataAsync(new Dictionary<string, WearingTimeData>
        {
            ["Left"] = new() { SerialNumber = left, WearingTimeCounter = 731, HearingDeviceModel = "Fake", RecordingTime = "2026-12-14T08:00:00Z", UtcOffset = "+01:00" }
        });
        var stored = await BackendAdmin.WaitForStoredAsync(store => store["WearingTimes"]?.AsArray().LastOrDefault(entry => (string)entry["Left"]?["SerialNumber"] == left));

        Assert.True((bool)consent["IsConsentGranted"]);
        Assert.True(await pushed.Task.WaitAsync(TimeSpan.FromSeconds(10)));
        Assert.Equal(731, (int)stored["Left"]["WearingTimeCounter"]);
    }
}
