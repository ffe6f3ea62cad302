using System.Text.Json.Nodes;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Maui.Networking;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
using SQLite;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// Regulatory data collection in the started app: the event the hearing-aid selection tracks goes
/// through the app's event tracker to the data-collection stand-in once the fitting country's rules
/// allow it; an event tracked offline waits in the app's store and goes out with the next one.
/// </summary>
[Collection(nameof(StartedApp))]
public class DataCollectionTests(StartedApp app)
{
    [Fact]
    public async Task SelectingTheHearingAids_DeliversTheirSerialNumbers_AndOfflineTheyWaitForTheNextDelivery()
    {
        await app.WaitForPageAsync<Views.Home.HomePage>();
        var connectivity = (global::Maui.Essentials.Host.HostConnectivity)BasicLocator.CurrentBasic.Resolve<IConnectivity>();
        var hearingSystemProvider = BasicLocator.CurrentBasic.Resolve<IHearingSystemProvider>();
        var hearingSystem = BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem;
        var serialNumber = hearingSystem.DiscoveryInformation().GetSerialNumber(Side.Left);
        var database = new SQLiteConnection(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "DataCollection.db"));
        string queued = null;

        await hearingSystemProvider.SelectAsync(hearingSystem, CancellationToken.None);
        await BackendAdmin.WaitForStoredAsync(store => store["RegulatoryDeliveries"]?.AsArray()
            .LastOrDefault(delivery => delivery["Body"]["maindata"].AsArray().Any(main => (string)main["event_type"] == "SerialNumber")));
        connectivity.NetworkAccess = NetworkAccess.None;
        try
        {
            await hearingSystemProvider.SelectAsync(hearingSystem, CancellationToken.None);
            await StartedApp.WaitAsync(() => Task.FromResult((queued = database.QueryScalars<string>("select EventDataJson from RegulatoryDatabaseModel")
                .LastOrDefault(json => json.Contains(serialNumber) && json.Contains("SerialNumber"))) != null));
        }
        finally
        {
            connectivity.NetworkAccess = NetworkAccess.Internet;
        }

        var queuedDate = (DateTime)JsonNode.Parse(queued)["EventDate"];
        await hearingSystemProvider.SelectAsync(hearingSystem, CancellationToken.None);
        var delivery = await BackendAdmin.WaitForStoredAsync(store => store["RegulatoryDeliveries"]?.AsArray()
            .LastOrDefault(delivery => delivery["Body"]["maindata"].AsArray().Any(main => (string)main["event_type"] == "SerialNumber" && (DateTime)main["date"] == queuedDate)));
        var events = delivery["Body"]["maindata"].AsArray().Where(main => (string)main["event_type"] == "SerialNumber" && (string)main["Left"] == serialNumber).ToList();

        Assert.True(events.Count >= 2);
        Assert.Equal("com.privatelabel.app", (string)delivery["ClientName"]);
        Assert.Equal("complainthandling", (string)delivery["Body"]["metadata"]["regulatory_data_category"]);
        Assert.DoesNotContain(database.QueryScalars<string>("select EventDataJson from RegulatoryDatabaseModel"), json => json == queued);
    }
}
