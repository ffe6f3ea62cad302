using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Android.Content;
using Component.Contracts;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.Telecare.AsyncRemoteFitting.Maui.Views;
using Component.Telecare.AsyncRemoteFitting.ViewModels;
using DRALADEX.Core.Models;
using DRALADEX.Maui.Services.PushNotification;
using Firebase.Messaging;
using Mopups.Services;
using Newtonsoft.Json;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Locator.Basic;
using NotificationManager = Android.App.NotificationManager;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The professional's fitting, left on the backend stand-in, reaches the started app's fake
/// hearing aids.
/// </summary>
[Collection(nameof(StartedApp))]
public class AsyncRemoteFittingTests(StartedApp app)
{
    [Fact]
    public async Task FittingNotificationTap_UpdatesTheHearingAidsAndReportsTheFittingAppliedToTheServer()
    {
        await TelecareConnection.ConnectAsync(app);
        var patient = await SendFittingAsync(app);
        var payload = JsonConvert.SerializeObject(new Dictionary<string, string> { ["title"] = "New settings", ["body"] = "Your professional sent new settings." });
        new PushNotificationMessagingService().DeliverMessage(new RemoteMessage(new Dictionary<string, string>
        {
            [NotificationPayload.PushNotificationTypeKey] = "AsyncRemoteFitting",
            [NotificationPayload.PayloadKey] = payload,
        }));
        var notification = Notifications.ActiveNotifications.Values.Single(shown => shown.ContentTitle == "New settings");

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => app.Platform.Activity.DeliverNewIntent(notification.ContentIntent.Intent));
        var update = (NewUpdateAvailableViewModel)(await app.WaitForPageAsync<NewUpdateAvailablePage>()).BindingContext;
        Assert.True(update.IsNavigatedByNotification);
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => update.ShowUpdatePopupCommand.ExecuteAsync(null));
        UpdateInfoPopupViewModel popup = null;
        await StartedApp.WaitAsync(() => Task.FromResult((popup = MopupService.Instance.PopupStack.LastOrDefault()?.Content?.BindingContext as UpdateInfoPopupViewModel) != null));
        _ = app.Platform.MainThread.InvokeOnMainThreadAsync(() => popup.ConfirmCommand.ExecuteAsync(null));

        var tuning = (AsyncRemoteTuningViewModel)(await app.WaitForPageAsync<AsyncRemoteTuningPage>()).BindingContext;
        await StartedApp.WaitAsync(() => Task.FromResult(tuning.IsFittingSuccess));
        await BackendAdmin.WaitForStoredAsync(store =>
            store["Patients"].AsArray().Single(stored => (string)stored["PatientUuid"] == patient)["Fitting"]["MetaData"] is var metaData && (bool)metaData["FittingApplied"] ? metaData : null);
        await StartedApp.WaitAsync(() => Task.FromResult(Notifications.ActiveNotifications.Values.All(shown => shown.ContentTitle != "New settings")));

        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => tuning.GoToControlsCommand.ExecuteAsync(null));
        await app.WaitForPageAsync<Views.Home.HomePage>();
    }

    private static NotificationManager Notifications =>
        (NotificationManager)Android.App.Application.Context.GetSystemService(Context.NotificationService);

    /// <summary>
    /// The professional puts a fitting for the connected patient's hearing aids, one setting a side,
    /// and gets the patient's id.
    /// </summary>
    internal static async Task<string> SendFittingAsync(StartedApp app)
    {
        var patient = await TelecareConnection.PatientUuidAsync(app);
        var hearingSystem = BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem;
        var file = new JsonObject { ["SerialNumbers"] = new JsonObject(), ["LeftFapiRequest"] = null, ["RightFapiRequest"] = null };
        foreach (var side in hearingSystem.Sides)
        {
            file["SerialNumbers"][side.ToString()] = hearingSystem.DiscoveryInformation().GetSerialNumber(side);
            file[$"{side}FapiRequest"] = JsonNode.Parse("""
                {"Data":{"Slot1":{"Data":[{"Identity":{"Service":3,"Identifier":7,"Mode":"Write"},"Value":{"BitCount":8,"Value":5},
                "RequestStream":"AQI=","AnswerStream":"","ErrorCode":null}],"ProgramNumber":1,"WorkingMode":"Default"}}}
                """);
        }

        (await BackendAdmin.Client.PutAsJsonAsync($"/admin/patients/{patient}/fitting", file)).EnsureSuccessStatusCode();
        return patient;
    }
}
