using System.Net;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Enum;
using Component.Contracts;
using Component.Contracts.Models;
using Component.DataCollection.Models;
using Component.DataCollection.Services;
using Newtonsoft.Json.Linq;

namespace Component.DataCollection.Tests;

public class DataCollectionTests
{
    private static Task Track(TestApp app, string eventName) =>
        app.Get<IRegulatoryDataTrackingService>().TrackRegulatoryData(eventName, new Dictionary<string, string> { ["Pairing"] = "BLE" });

    private static async Task Configure(TestApp app)
    {
        var configuration = app.Configuration;
        await configuration.SetConfiguration(DataCollectionConfigurationKeys.DocumentType, "SduTrackingEvents");
        await configuration.SetConfiguration(DataCollectionConfigurationKeys.ProductSource, "App");
        await configuration.SetConfiguration(DataCollectionConfigurationKeys.ClientId, "client");
        await configuration.SetConfiguration(DataCollectionConfigurationKeys.ProductSourceVersion, "3.1");
        await configuration.SetConfiguration(DataCollectionConfigurationKeys.OrganizationId, "org");
        await configuration.SetConfiguration(DataCollectionConfigurationKeys.HttpFunctionsKey, "fkey");
        await configuration.SetConfiguration(DataCollectionConfigurationKeys.BackendUrl, app.Server.Url + "telemetry");
        await configuration.SetConfiguration(DataCollectionConfigurationKeys.IntervalThreshold, 1d);
    }

    private static DataTrackingEvent ProgramChange()
    {
        var dataTrackingEvent = new DataTrackingEvent("RCChange");
        dataTrackingEvent.Add("Program", "Music");
        return dataTrackingEvent;
    }

    [Fact]
    public async Task Regulatory_event_is_posted_with_hearing_aid_metadata()
    {
        using var app = new TestApp();
        await app.ConsentToDataCollection("General");

        await Track(app, "Setup Selection");

        var (path, headers, body) = Assert.Single(app.Server.Posts);
        var json = JObject.Parse(body);
        Assert.Equal("/regulatory", path);
        Assert.Equal(("app", "3.1"), (headers["client-name"], headers["client-version"]));
        Assert.Equal(("SN-L", "SN-R", "1.2"), ((string)json["metadata"]["ha_serial_no_l"], (string)json["metadata"]["ha_serial_no_r"], (string)json["metadata"]["ha_fw_version_l"]));
        Assert.Equal(("Setup Selection", "BLE", "c1"), ((string)json["maindata"][0]["event_type"], (string)json["maindata"][0]["Pairing"], (string)json["maindata"][0]["client_id"]));
    }

    [Fact]
    public async Task Regulatory_events_are_queued_offline_and_after_a_failure_then_sent_together()
    {
        using var app = new TestApp();
        await app.ConsentToDataCollection("General");

        app.Server.PostStatus = HttpStatusCode.InternalServerError;
        await Track(app, "Refused");
        app.Connectivity.IsConnected = false;
        await Track(app, "Offline");
        app.Connectivity.IsConnected = true;
        app.Server.PostStatus = HttpStatusCode.OK;
        await Track(app, "Accepted");
        await Track(app, "Alone");

        var sent = app.Server.Posts.Select(p => JObject.Parse(p.Body)["maindata"].Select(m => (string)m["event_type"]).ToArray()).ToList();
        Assert.Equal(new[] { "Refused" }, sent[0]);
        Assert.Equal(new[] { "Accepted", "Refused", "Offline" }, sent[1]);
        Assert.Equal(new[] { "Alone" }, sent[2]);
    }

    [Fact]
    public async Task Regulatory_event_is_dropped_where_the_country_forbids_anonymous_collection()
    {
        using var app = new TestApp(countryAllows: false);
        await app.ConsentToDataCollection("General");

        await Track(app, "Setup Selection");
        app.Connectivity.IsConnected = false;
        await Track(app, "Offline");

        Assert.Empty(app.Server.Posts);
    }

    [Fact]
    public async Task Feature_events_are_stored_with_consent_and_sent_in_intervals()
    {
        using var app = new TestApp();
        await Configure(app);
        await app.ConsentToDataCollection("Telecare");
        var tracking = app.Get<IFeatureTrackingService>();

        await tracking.TrackEvent(DataTrackingContext.Telecare, ProgramChange());
        await tracking.TrackEvent(DataTrackingContext.DigitalAssistant, new DataTrackingEvent("NotConsented"));
        await tracking.SendDataToRemote(false);
        await tracking.TrackEvent(DataTrackingContext.ConnectedClinic, ProgramChange());
        await tracking.SendDataToRemote(false);
        var withinInterval = app.Server.Posts.Count;
        await tracking.SendDataToRemote(true);

        var (path, headers, body) = app.Server.Posts[0];
        var payload = Assert.Single(JObject.Parse(body)["Payload"]);
        Assert.Equal(("/telemetry", "fkey", "SduTrackingEvents"), (path, headers["x-functions-key"], (string)JObject.Parse(body)["TaltalinDocumentType"]));
        Assert.Equal(("RCChange", "Program", "Music"), ((string)payload["EventType"], (string)payload["Key_0"], (string)payload["Value_0"]));
        Assert.Equal(1, withinInterval);
        Assert.Equal(2, app.Server.Posts.Count);
        Assert.Empty(await app.Get<IStorageService>().GetAllAsync());
    }

    [Fact]
    public async Task Deferred_data_stays_stored_unless_the_backend_answers_created()
    {
        using var app = new TestApp();
        await Configure(app);
        await app.ConsentToDataCollection("General");
        await app.Get<IFeatureTrackingService>().TrackEvent(DataTrackingContext.General, ProgramChange());
        app.Server.PostStatus = HttpStatusCode.OK;

        var sent = await app.Get<IDeferredDataSender>().SendDeferredDataAsync();

        Assert.False(sent);
        Assert.Single(await app.Get<IStorageService>().GetAllAsync());
    }

    [Fact]
    public async Task Forced_sync_with_nothing_stored_answers_without_posting_and_counts_as_synced()
    {
        using var app = new TestApp();
        await Configure(app);

        Assert.False(await app.Get<IDeferredDataSender>().SendDeferredDataAsync());
        await app.Get<IFeatureTrackingService>().SendDataToRemote(true);

        Assert.Empty(app.Server.Posts);
        Assert.NotEqual(default, await app.Get<IConfigurationService>().GetConfiguration(DataCollectionConfigurationKeys.LastSyncDate));
    }
}
