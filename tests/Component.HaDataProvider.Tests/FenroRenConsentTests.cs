using System.Net;
using Component.HaDataProvider.Models;
using Component.HaDataProvider.Tests.App;
using Component.HaDataProvider.Utils;
using Component.HaDataProvider.ViewModels;
using static Component.HaDataProvider.Tests.App.HaDataProviderApp;

namespace Component.HaDataProvider.Tests;

public class FenroRenConsentTests
{
    private const string ConsentPush = "https://rtapp-api.cloudapi.taltalin.com/api/data-provider/fenroren/consent";

    /// <summary>
    /// The consent page opened with the fake hearing system connected and the stored consent
    /// already synced.
    /// </summary>
    private static async Task<FenroRenConsentPageViewModel> OpenPage(HaDataProviderApp app, bool storedConsent)
    {
        await app.ConnectFakeAsync();
        await app.Configuration.SetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen, storedConsent);
        await app.Configuration.SetConfiguration(ConfigurationKeys.ConsentSyncedWithFenroRen, true);
        var page = app.Get<FenroRenConsentPageViewModel>();
        await page.OnNavigatedTo(null);
        return page;
    }

    [Fact]
    public async Task Granting_pushes_the_consent_with_the_hearing_aids_serial_numbers_and_thanks()
    {
        using var app = new HaDataProviderApp();
        var page = await OpenPage(app, storedConsent: false);
        Assert.Equal(MessageKeys.ShareWearingTimeInfoOff, page.InfoMessage);

        page.IsConsentGranted = true;

        await Until(() => app.Phone.Toasts.Count == 1);
        var push = Assert.Single(app.Backend.Requests);
        Assert.Equal(ConsentPush, push.Uri.ToString());
        Assert.Equal("Basic " + Convert.ToBase64String("rtapp:secret"u8.ToArray()), push.Authorization);
        Assert.True(push.Body.GetProperty("IsConsentGranted").GetBoolean());
        Assert.Equal("FAKE0001L", push.Body.GetProperty("LeftSerialNumber").GetString());
        Assert.Equal("FAKE0001R", push.Body.GetProperty("RightSerialNumber").GetString());
        Assert.Equal((MessageKeys.ShareWearingTimeThankYouMessage, ColorKeys.ToastBackgroundColor.DefaultColor, ColorKeys.TertiaryTextColor.DefaultColor), app.Phone.Toasts[0]);
        Assert.True(await app.Configuration.GetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen));
        Assert.True(await page.GetIsConsentSynced());
        Assert.Equal(MessageKeys.ShareWearingTimeInfoOn, page.InfoMessage);
    }

    [Fact]
    public async Task Withdrawing_asks_first_cancel_keeps_the_consent_and_confirm_pushes_the_withdrawal()
    {
        using var app = new HaDataProviderApp();
        var page = await OpenPage(app, storedConsent: true);

        page.IsConsentGranted = false;
        await Until(() => app.Popups.Shown.Count == 1);
        Assert.Equal((NavigationConstants.FenroRenWearingTimeConfirmationPopup, (object)page), app.Popups.Shown[0]);
        await page.CancelCommand.ExecuteAsync(null);

        Assert.True(page.IsConsentGranted);
        Assert.Empty(app.Backend.Requests);

        page.IsConsentGranted = false;
        await page.ConfirmCommand.ExecuteAsync(null);

        Assert.False(Assert.Single(app.Backend.Requests).Body.GetProperty("IsConsentGranted").GetBoolean());
        Assert.Equal(MessageKeys.ShareWearingTimeOffMessage, Assert.Single(app.Phone.Toasts).Message);
        Assert.False(await app.Configuration.GetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen));
        Assert.Equal(2, app.Popups.Removed);
    }

    [Fact]
    public async Task Offline_page_shows_the_internet_banner_first_then_bluetooth_and_syncs_once_both_are_back()
    {
        using var app = new HaDataProviderApp();
        app.Phone.Online = false;
        app.Phone.BluetoothOn = false;
        await app.Configuration.SetConfiguration(ConfigurationKeys.ConsentGrantedForFenroRen, true);
        await app.ConnectFakeAsync();
        var page = app.Get<FenroRenConsentPageViewModel>();

        await page.OnNavigatedTo(null);

        Assert.True(page.IsMessageSectionVisible);
        Assert.Equal((ErrorDefinition.InternetOff, MessageKeys.InternetOff), (page.ErrorDefinition, page.MessageText));
        await page.GoToSettingCommand.ExecuteAsync(null);
        Assert.Equal(new[] { "Internet" }, app.Phone.SettingsOpened);

        app.Phone.SetOnline(true);
        await Until(() => page.ErrorDefinition == ErrorDefinition.BluetoothOff);
        Assert.Equal(MessageKeys.BluetoothOff, page.MessageText);
        Assert.Empty(app.Backend.Requests);

        app.Phone.SetBluetooth(true);
        await Until(() => app.Backend.Requests.Count == 1);
        Assert.False(page.IsMessageSectionVisible);
        Assert.True(app.Backend.Requests[0].Body.GetProperty("IsConsentGranted").GetBoolean());
    }

    [Fact]
    public async Task Failed_push_shows_the_sync_banner_and_returns_the_toggle_to_the_stored_consent()
    {
        using var app = new HaDataProviderApp();
        app.Backend.Status = HttpStatusCode.InternalServerError;
        var page = await OpenPage(app, storedConsent: false);

        page.IsConsentGranted = true;

        await Until(() => page.ErrorDefinition == ErrorDefinition.ConsentSyncFailed);
        Assert.Equal(MessageKeys.ConsentSyncFailed, page.MessageText);
        Assert.False(page.IsConsentGranted);
        Assert.False(await page.GetIsConsentSynced());
        Assert.Empty(app.Phone.Toasts);
    }
}
