using System.Text.Json.Nodes;
using Component.Consent.Abstraction;
using Component.Consent.Abstraction.Models;
using Component.Consent.Abstraction.Services;
using Component.Consent.Maui.Views;
using Component.Consent.Maui.Views.General.Operational;
using Component.Consent.ViewModels;
using Component.Consent.ViewModels.PrivacyManagement;
using Component.Consent.ViewModels.PrivacyManagement.FeaturePrivacySettings;
using Component.Contracts;
using Component.Contracts.Models;
using Component.DataCollection.Models;
using Component.DataCollection.Services;
using Component.HearingAidConnection.Abstractions;
using Component.RemoteControl.ViewModels;
using DRALADEX.Maui.Tests;
using Maui.Essentials.Host;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Networking;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;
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
    public async Task General_data_collection_switched_on_in_its_privacy_settings_keeps_a_volume_change_that_the_next_resume_sends()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var configuration = Get<IConfigurationService>();
        var storage = Get<IStorageService>();
        var threshold = await configuration.GetConfiguration(DataCollectionConfigurationKeys.IntervalThreshold);
        var lastSync = await configuration.GetConfiguration(DataCollectionConfigurationKeys.LastSyncDate);
        await configuration.SetConfiguration(DataCollectionConfigurationKeys.IntervalThreshold, 1d);
        var volumeTab = Get<VolumeViewModel>();
        var volume = Get<IBleHearingSystemProvider>().BleHearingSystem.Volume();
        var left = await volume.GetAsync(Side.Left);
        var batches = (await StoredAsync("TelemetryBatches")).Count;
        var chosen = await ChooseCountryAsync("DE");
        try
        {
            await Ui(() => Get<IConsentManagementService>().ManageConsents());
            var settingsPage = await app.WaitForPageAsync<ConsentManagementSettingsPage>();
            var features = ((ConsentManagementSettingsPageViewModel)settingsPage.BindingContext).ConsentSettingsItems;
            await StartedApp.WaitAsync(() => Task.FromResult(features.Any()));
            await Ui(() => settingsPage.GetVisualTreeDescendants().OfType<ListView>().Single().NotifyRowTapped(features.ToList().FindIndex(item => item.FeatureKey == "General"), null));
            var privacy = (FeaturePrivacySettingsViewModel)(await app.WaitForPageAsync<FeaturePrivacySettingsPage>()).BindingContext;
            await StartedApp.WaitAsync(() => Task.FromResult(privacy.FeaturePrivacySettingsItems.Any()));
            var status = privacy.FeaturePrivacySettingsItems.Single().Content;
            await Ui(() => privacy.ItemTappedCommand.ExecuteAsync(privacy.FeaturePrivacySettingsItems.Single()));
            var consentSwitch = (ConsentSwitchViewModel)(await app.WaitForPageAsync<ConsentSwitchPage>()).BindingContext;
            await StartedApp.WaitAsync(() => Task.FromResult(consentSwitch.Languages != null));
            var activation = Ui(() => consentSwitch.ActivateFeatureCommand.ExecuteAsync(null));
            var welcome = (GeneralConsentViewModel)(await app.WaitForPageAsync<WelcomePage>()).BindingContext;
            await StartedApp.WaitAsync(() => Task.FromResult(welcome.SelectedCountry != null));
            await Ui(() => welcome.OperationalContinueCommand.ExecuteAsync(null));
            await activation;
            await StartedApp.WaitAsync(() => Task.FromResult(consentSwitch.IsLegalTextAvailable));
            await Ui(() => consentSwitch.IsToggled = true);
            await StartedApp.WaitAsync(() => Get<IConsentService>().IsDataCollectionAllowed("General"));

            await MoveLeftVolumeAsync(volumeTab, left.SliderValue == 3 ? 4 : 3);
            var kept = (await storage.GetAllAsync()).Select(data => data.Payload).ToList();
            await configuration.SetConfiguration(DataCollectionConfigurationKeys.LastSyncDate, DateTime.UtcNow);
            await Get<IFeatureTrackingService>().SendDataToRemote(false);
            var keptWithinTheInterval = (await storage.GetAllAsync()).Count();
            await configuration.SetConfiguration(DataCollectionConfigurationKeys.LastSyncDate, DateTime.UtcNow.AddDays(-1));
            await Ui(() =>
            {
                var window = (IWindow)Application.Current.Windows[0];
                window.Stopped();
                window.Resumed();
            });
            var sent = await BackendAdmin.WaitForStoredAsync(store => store["TelemetryBatches"]?.AsArray().Skip(batches).FirstOrDefault());
            await Ui(() => consentSwitch.IsToggled = false);
            await StartedApp.WaitAsync(async () => !await Get<IConsentService>().IsDataCollectionAllowed("General"));
            await MoveLeftVolumeAsync(volumeTab, left.SliderValue.Value);

            var payload = Assert.Single(sent["Payload"].AsArray());
            Assert.Equal(("General", Get<ILocalizationService>().GetLocalizedString("NotRequested")), (privacy.FeatureKey, status));
            Assert.Equal(("RCChange", "VolumeChangeValueLeft"), (Assert.Single(kept).EventType, kept[0].Fields.Single().Key));
            Assert.Equal(1, keptWithinTheInterval);
            Assert.Equal(("RCChange", "VolumeChangeValueLeft", kept[0].Fields.Single().Value), ((string)payload["EventType"], (string)payload["Key_0"], (string)payload["Value_0"]));
            var appInfo = Get<Microsoft.Maui.ApplicationModel.IAppInfo>();
            Assert.Equal((appInfo.PackageName, appInfo.VersionString), ((string)sent["ProductSource"], (string)sent["ProductSourceVersion"]));
            Assert.Empty(await storage.GetAllAsync());
        }
        finally
        {
            await volume.WriteAsync(left, CancellationToken.None, ReceiverSide.Left);
            await Ui(() => Get<INavigationService>().PopToRootAsync());
            await Get<IFittingCountryService>().SaveFittingCountry(chosen);
            await Get<IConsentService>().ResetAllConsentStatus();
            await configuration.SetConfiguration(DataCollectionConfigurationKeys.IntervalThreshold, threshold);
            await configuration.SetConfiguration(DataCollectionConfigurationKeys.LastSyncDate, lastSync);
        }

        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
    }

    private Task Ui(Func<Task> work) => app.Platform.MainThread.InvokeOnMainThreadAsync(work);

    private Task Ui(Action work) => app.Platform.MainThread.InvokeOnMainThreadAsync(work);

    private Task MoveLeftVolumeAsync(VolumeViewModel volumeTab, int value) => Ui(() =>
    {
        volumeTab.LeftSliderValue = value;
        return volumeTab.LeftSliderValueChangedCommand.ExecuteAsync();
    });
}
