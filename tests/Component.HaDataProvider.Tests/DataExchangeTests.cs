using Component.Contracts;
using Component.HaDataProvider.Models;
using Component.HaDataProvider.Services;
using Component.HaDataProvider.Utils;
using Component.HearingAidConnection.Abstractions;
using DRALADEX.Maui.Tests;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.HaDataProvider.Tests;

/// <summary>
/// The HA data provider's exchange with the partner stand-in in the started app, with the fake
/// hearing aids connected.
/// </summary>
[Collection(nameof(StartedApp))]
public class DataExchangeTests(StartedApp app)
{
    private static T Get<T>() => BasicLocator.CurrentBasic.Resolve<T>();

    private static Dictionary<string, WearingTimeData> WearingTime(string serialNumber) => new()
    {
        ["Left"] = new WearingTimeData { SerialNumber = serialNumber, WearingTimeCounter = 42, RecordingTime = "2025-01-02T10:00:00", UtcOffset = "+01:00" }
    };

    /// <summary>
    /// Shares the wearing time with the stored partner consent set as given, and returns the push
    /// results reported; the stored consent is given back.
    /// </summary>
    private static async Task<List<bool>> ShareAsync(bool consentGranted, string serialNumber)
    {
        var configuration = Get<IConfigurationService>();
        var secureConfiguration = Get<ISecureConfigurationService>();
        var partner = await BackendAdmin.WaitForStoredAsync(store => store["HaDataProvider"]);
        var granted = await configuration.GetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen);
        var exchange = Get<IWearingTimeDataExchangeService>();
        var results = new List<bool>();
        EventHandler<bool> onResult = (_, success) => results.Add(success);
        exchange.WearingTimePushResult += onResult;
        try
        {
            await secureConfiguration.SetConfiguration(ConfigurationConstant.RtAppBasicAuthUsername, (string)partner["Username"]);
            await secureConfiguration.SetConfiguration(ConfigurationConstant.RtAppBasicAuthPassword, (string)partner["Password"]);
            await configuration.SetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen, consentGranted);
            await exchange.ShareWearingTimeDataAsync(WearingTime(serialNumber));
            return results;
        }
        finally
        {
            exchange.WearingTimePushResult -= onResult;
            await configuration.SetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen, granted);
        }
    }

    [Fact]
    public async Task Wearing_time_is_not_shared_without_the_partner_consent()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var left = Get<IBleHearingSystemProvider>().BleHearingSystem.DiscoveryInformation().GetSerialNumber(Side.Left);

        var results = await ShareAsync(false, left);

        Assert.Empty(results);
    }

    [Fact]
    public async Task Wearing_time_refused_by_the_backend_is_reported_as_failed()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();

        var results = await ShareAsync(true, "NOCONSENT1");

        Assert.Equal(new[] { false }, results);
    }

    [Fact]
    public async Task Connecting_hearing_aids_stores_and_validates_their_serial_numbers()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var configuration = Get<IConfigurationService>();
        var discovery = Get<IBleHearingSystemProvider>().BleHearingSystem.DiscoveryInformation();

        await StartedApp.WaitAsync(() => configuration.GetConfiguration(ConfigurationKeys.IsHearingAidsSerialNumberValid));

        Assert.Equal(discovery.GetSerialNumber(Side.Left), await configuration.GetConfiguration(ConfigurationKeys.SerialNumberLeft));
        Assert.Equal(discovery.GetSerialNumber(Side.Right), await configuration.GetConfiguration(ConfigurationKeys.SerialNumberRight));
    }

    [Fact]
    public async Task Reset_returns_the_stored_provider_state_to_unset()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var configuration = Get<IConfigurationService>();
        var synced = await configuration.GetConfiguration(ConfigurationKeys.ConsentSyncedWithFenroRen);
        var granted = await configuration.GetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen);
        var valid = await configuration.GetConfiguration(ConfigurationKeys.IsHearingAidsSerialNumberValid);
        var left = await configuration.GetConfiguration(ConfigurationKeys.SerialNumberLeft);
        var right = await configuration.GetConfiguration(ConfigurationKeys.SerialNumberRight);
        var previous = await configuration.GetConfiguration(ConfigurationKeys.PreviousNumberTwo);
        await configuration.SetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen, true);
        await configuration.SetConfiguration(ConfigurationKeys.PreviousNumberTwo, 7);
        try
        {
            Startup.ResetHaDataProviderConfiguration(configuration);

            await StartedApp.WaitAsync(async () => await configuration.GetConfiguration(ConfigurationKeys.PreviousNumberTwo) == 0);
            Assert.False(await configuration.GetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen));
            Assert.Null(await configuration.GetConfiguration(ConfigurationKeys.SerialNumberLeft));
        }
        finally
        {
            await configuration.SetConfiguration(ConfigurationKeys.ConsentSyncedWithFenroRen, synced);
            await configuration.SetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen, granted);
            await configuration.SetConfiguration(ConfigurationKeys.IsHearingAidsSerialNumberValid, valid);
            await configuration.SetConfiguration(ConfigurationKeys.SerialNumberLeft, left);
            await configuration.SetConfiguration(ConfigurationKeys.SerialNumberRight, right);
            await configuration.SetConfiguration(ConfigurationKeys.PreviousNumberTwo, previous);
        }
    }
}
