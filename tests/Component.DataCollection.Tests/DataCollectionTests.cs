using System.Text.Json.Nodes;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Consent.Abstraction.Models;
using Component.Consent.Abstraction.Services;
using Component.Contracts;
using Component.Contracts.Models;
using Component.DataCollection.Models;
using Component.DataCollection.Services;
using DRALADEX.Maui.Tests;
using Maui.Essentials.Host;
using Microsoft.Maui.Networking;
using RENBEVIA.Foundation.Locator.Basic;
using SQLite;

namespace Component.DataCollection.Tests;

/// <summary>
/// The data collection of the started app with the fake hearing aids connected: regulatory events
/// under the fitting country's rules and feature events under the feature's consent, delivered to
/// the data-collection stand-in.
/// </summary>
[Collection(nameof(StartedApp))]
public class DataCollectionTests(StartedApp app)
{
    private static T Get<T>() => BasicLocator.CurrentBasic.Resolve<T>();

    private static Task Track(string eventName) =>
        Get<IRegulatoryDataTrackingService>().TrackRegulatoryData(eventName, new Dictionary<string, string> { ["Pairing"] = "BLE" });

    private static async Task<JsonArray> StoredAsync(string name) =>
        (JsonArray)(await BackendAdmin.WaitForStoredAsync(store => store[name] ?? new JsonArray()));

    private static async Task<bool> DeliveredAsync(string eventName) =>
        (await StoredAsync("RegulatoryDeliveries")).Any(delivery => delivery["Body"]["maindata"].AsArray().Any(main => (string)main["event_type"] == eventName));

    /// <summary>
    /// Makes the country the fitting country, and returns the one chosen before.
    /// </summary>
    private static async Task<IsoCountry> ChooseCountryAsync(string code)
    {
        var countries = Get<IFittingCountryService>();
        var chosen = await countries.GetFittingCountry();
        await countries.SaveFittingCountry(new IsoCountry { Alpha2Code = code, EnglishShortName = code });
        return chosen;
    }

    [Fact]
    public async Task Regulatory_event_is_dropped_where_the_country_forbids_anonymous_collection()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var connectivity = (HostConnectivity)Get<IConnectivity>();
        var database = new SQLiteConnection(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "DataCollection.db"));

        var chosen = await ChooseCountryAsync("CN");
        try
        {
            await Track("Forbidden");
            connectivity.NetworkAccess = NetworkAccess.None;
            await Track("ForbiddenOffline");
        }
        finally
        {
            connectivity.NetworkAccess = NetworkAccess.Internet;
            await Get<IFittingCountryService>().SaveFittingCountry(chosen);
        }

        await Track("Allowed");
        await BackendAdmin.WaitForStoredAsync(store => store["RegulatoryDeliveries"]?.AsArray()
            .LastOrDefault(delivery => delivery["Body"]["maindata"].AsArray().Any(main => (string)main["event_type"] == "Allowed")));

        Assert.False(await DeliveredAsync("Forbidden"));
        Assert.False(await DeliveredAsync("ForbiddenOffline"));
        Assert.DoesNotContain(database.QueryScalars<string>("select EventDataJson from RegulatoryDatabaseModel"), json => json.Contains("Forbidden"));
    }

    [Fact]
    public async Task Feature_events_are_stored_with_the_features_consent_and_sent_in_intervals()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var configuration = Get<IConfigurationService>();
        var consent = Get<IConsentService>();
        var tracking = Get<IFeatureTrackingService>();
        var storage = Get<IStorageService>();
        var settings = new (ConfigurationKey<string> Key, string Value)[]
        {
            (DataCollectionConfigurationKeys.DocumentType, "SduTrackingEvents"),
            (DataCollectionConfigurationKeys.ProductSource, "App"),
            (DataCollectionConfigurationKeys.ClientId, "client"),
            (DataCollectionConfigurationKeys.ProductSourceVersion, "3.1"),
            (DataCollectionConfigurationKeys.OrganizationId, "org"),
            (DataCollectionConfigurationKeys.BackendUrl, "https://telemetry.taltalin.com/api/data-collection/telemetry")
        };
        var before = new List<string>();
        foreach (var (key, value) in settings)
        {
            before.Add(await configuration.GetConfiguration(key));
            await configuration.SetConfiguration(key, value);
        }

        var threshold = await configuration.GetConfiguration(DataCollectionConfigurationKeys.IntervalThreshold);
        var lastSync = await configuration.GetConfiguration(DataCollectionConfigurationKeys.LastSyncDate);
        await configuration.SetConfiguration(DataCollectionConfigurationKeys.IntervalThreshold, 1d);
        var batches = (await StoredAsync("TelemetryBatches")).Count;
        var chosen = await ChooseCountryAsync("DE");
        try
        {
            await consent.UpdateConsent("Telecare", ConsentStatus.Consented);
            await consent.UpdateDataCollectionConsent("Telecare", ConsentStatus.Consented);
            var programChange = new DataTrackingEvent("RCChange");
            programChange.Add("Program", "Music");

            await tracking.TrackEvent(DataTrackingContext.Telecare, programChange);
            await tracking.TrackEvent(DataTrackingContext.DigitalAssistant, new DataTrackingEvent("NotConsented"));
            await tracking.SendDataToRemote(false);
            var sent = await BackendAdmin.WaitForStoredAsync(store => store["TelemetryBatches"]?.AsArray().Skip(batches).FirstOrDefault());
            await tracking.TrackEvent(DataTrackingContext.Telecare, programChange);
            await tracking.SendDataToRemote(false);
            var keptWithinTheInterval = (await storage.GetAllAsync()).Count();
            await tracking.SendDataToRemote(true);
            await tracking.SendDataToRemote(true);

            var payload = Assert.Single(sent["Payload"].AsArray());
            Assert.Equal("SduTrackingEvents", (string)sent["TaltalinDocumentType"]);
            Assert.Equal(("RCChange", "Program", "Music"), ((string)payload["EventType"], (string)payload["Key_0"], (string)payload["Value_0"]));
            Assert.Equal(1, keptWithinTheInterval);
            Assert.Equal(batches + 2, (await StoredAsync("TelemetryBatches")).Count);
            Assert.Empty(await storage.GetAllAsync());
        }
        finally
        {
            await Get<IFittingCountryService>().SaveFittingCountry(chosen);
            await consent.ResetAllConsentStatus();
            for (var i = 0; i < settings.Length; i++)
            {
                await configuration.SetConfiguration(settings[i].Key, before[i]);
            }

            await configuration.SetConfiguration(DataCollectionConfigurationKeys.IntervalThreshold, threshold);
            await configuration.SetConfiguration(DataCollectionConfigurationKeys.LastSyncDate, lastSync);
        }
    }
}
