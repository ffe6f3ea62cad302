using System.Net;
using Component.Contracts;
using Component.HaDataProvider.Models;
using Component.HaDataProvider.Services;
using Component.HaDataProvider.Tests.App;
using Component.HearingAidConnection.Abstractions;
using Component.HearingAidSimulation.Extensions;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using static Component.HaDataProvider.Tests.App.HaDataProviderApp;
using Environment = Component.Contracts.Models.Environment;

namespace Component.HaDataProvider.Tests;

public class DataExchangeTests
{
    private static readonly Dictionary<string, WearingTimeData> WearingTime = new()
    {
        ["FAKE0001L"] = new WearingTimeData { SerialNumber = "FAKE0001L", WearingTimeCounter = 42, RecordingTime = "2025-01-02T10:00:00", UtcOffset = "+01:00" }
    };

    [Fact]
    public async Task Wearing_time_goes_to_the_environments_backend_only_with_consent()
    {
        using var app = new HaDataProviderApp();
        await app.Configuration.SetConfiguration(GlobalConfigurationKeys.Environment, Environment.Dev);
        var exchange = app.Get<IWearingTimeDataExchangeService>();
        var results = new List<bool>();
        exchange.WearingTimePushResult += (_, success) => results.Add(success);

        await exchange.ShareWearingTimeDataAsync(WearingTime);
        Assert.Empty(app.Backend.Requests);

        await app.Configuration.SetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen, true);
        await exchange.ShareWearingTimeDataAsync(WearingTime);

        var push = Assert.Single(app.Backend.Requests);
        Assert.Equal("https://rtapp-api.cloudapi-dev.taltalin.com/api/data-provider/fenroren/wearing-time", push.Uri.ToString());
        Assert.Equal(42, push.Body.GetProperty("FAKE0001L").GetProperty("WearingTimeCounter").GetInt32());
        Assert.Equal(new[] { true }, results);
    }

    [Fact]
    public async Task Wearing_time_refused_by_the_backend_is_reported_as_failed()
    {
        using var app = new HaDataProviderApp();
        app.Backend.Status = HttpStatusCode.Unauthorized;
        await app.Configuration.SetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen, true);
        var exchange = app.Get<IWearingTimeDataExchangeService>();
        var results = new List<bool>();
        exchange.WearingTimePushResult += (_, success) => results.Add(success);

        await exchange.ShareWearingTimeDataAsync(WearingTime);

        Assert.Equal(new[] { false }, results);
    }

    [Fact]
    public async Task Consent_without_a_hearing_system_is_not_sent()
    {
        using var app = new HaDataProviderApp();

        var error = await Assert.ThrowsAsync<ConsentNotSetException>(() => app.Get<IConsentDataExchangeService>().ShareConsentDataAsync(true));

        Assert.True(error.Consent);
        Assert.Empty(app.Backend.Requests);
    }

    [Fact]
    public async Task Connecting_hearing_aids_stores_and_validates_their_serial_numbers()
    {
        using var app = new HaDataProviderApp();
        app.Get<IHearingAidsDetailsService>();
        var connection = app.Get<IConnectionStateProvider>();

        var fake = await app.ConnectFakeAsync();

        Assert.Equal(ConnectionState.Connected, connection.ConnectionState);
        await Until(() => app.Configuration.Values.ContainsKey(ConfigurationKeys.IsHearingAidsSerialNumberValid.Id));
        Assert.Equal("FAKE0001L", await app.Configuration.GetConfiguration(ConfigurationKeys.SerialNumberLeft));
        Assert.Equal("FAKE0001R", await app.Configuration.GetConfiguration(ConfigurationKeys.SerialNumberRight));
        Assert.True(await app.Configuration.GetConfiguration(ConfigurationKeys.IsHearingAidsSerialNumberValid));

        ((FakeDeviceStateExtension)fake.DeviceState()).SetConnectionStatus(ReceiverSide.Left, ConnectionStatus.Disconnected);
        Assert.Equal(ConnectionState.NotConnected, connection.ConnectionState);
    }

    [Fact]
    public async Task Reset_returns_the_stored_provider_state_to_unset()
    {
        using var app = new HaDataProviderApp();
        await app.Configuration.SetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen, true);
        await app.Configuration.SetConfiguration(ConfigurationKeys.SerialNumberLeft, "FAKE0001L");
        await app.Configuration.SetConfiguration(ConfigurationKeys.PreviousNumberTwo, 7);

        Startup.ResetHaDataProviderConfiguration(app.Configuration);

        Assert.False(await app.Configuration.GetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen));
        Assert.Null(await app.Configuration.GetConfiguration(ConfigurationKeys.SerialNumberLeft));
        Assert.Equal(0, await app.Configuration.GetConfiguration(ConfigurationKeys.PreviousNumberTwo));
    }
}
