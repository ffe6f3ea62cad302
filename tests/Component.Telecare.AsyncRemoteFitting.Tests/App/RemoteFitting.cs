using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Component.HearingAidConnection.Abstractions;
using Component.Telecare.AsyncRemoteFitting.Maui.Views;
using Component.Telecare.AsyncRemoteFitting.ViewModels;
using DRALADEX.Maui.Tests;
using Microsoft.Maui.Controls;
using Mopups.Services;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Locator.Basic;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace Component.Telecare.AsyncRemoteFitting.Tests.App;

/// <summary>
/// The professional's fitting for the started app, connected over Telecare, and the wearer's way
/// from the update page to where the update leads.
/// </summary>
internal static class RemoteFitting
{
    /// <summary>
    /// Connects the app to the professional, who then leaves a fitting for the connected hearing aids,
    /// one setting a side, with the left serial number given or the hearing aid's; gives the patient's id.
    /// </summary>
    public static async Task<string> SendFittingAsync(StartedApp app, string leftSerialNumber = null)
    {
        await TelecareConnection.ConnectAsync(app);
        var patient = await TelecareConnection.PatientUuidAsync(app);
        var information = BasicLocator.CurrentBasic.Resolve<IBleHearingSystemProvider>().BleHearingSystem.DiscoveryInformation();
        var request = JsonNode.Parse("""
            {"Data":{"Slot1":{"Data":[{"Identity":{"Service":3,"Identifier":7,"Mode":"Write"},"Value":{"BitCount":8,"Value":5},
            "RequestStream":"AQI=","AnswerStream":"","ErrorCode":null}],"ProgramNumber":1,"WorkingMode":"Default"}}}
            """);
        var file = new JsonObject
        {
            ["SerialNumbers"] = new JsonObject { ["Left"] = leftSerialNumber ?? information.GetSerialNumber(Side.Left), ["Right"] = information.GetSerialNumber(Side.Right) },
            ["LeftFapiRequest"] = request,
            ["RightFapiRequest"] = request.DeepClone(),
        };
        (await BackendAdmin.Client.PutAsJsonAsync($"/admin/patients/{patient}/fitting", file)).EnsureSuccessStatusCode();
        return patient;
    }

    /// <summary>
    /// Waits for the update popup shown over the page.
    /// </summary>
    public static async Task<UpdateInfoPopupViewModel> ShownPopupAsync()
    {
        UpdateInfoPopupViewModel popup = null;
        await StartedApp.WaitAsync(() => Task.FromResult((popup = MopupService.Instance.PopupStack.LastOrDefault()?.Content?.BindingContext as UpdateInfoPopupViewModel) != null));
        return popup;
    }

    /// <summary>
    /// Opens the update page, confirms its update popup and gives the page it leads to.
    /// </summary>
    public static async Task<TPage> ConfirmUpdateAsync<TPage>(StartedApp app) where TPage : Page
    {
        await app.Platform.NavigateAsync(NavigationPaths.NewUpdateAvailablePage);
        var update = (NewUpdateAvailableViewModel)(await app.WaitForPageAsync<NewUpdateAvailablePage>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => update.ShowUpdatePopupCommand.ExecuteAsync(null));
        var popup = await ShownPopupAsync();
        _ = app.Platform.MainThread.InvokeOnMainThreadAsync(() => popup.ConfirmCommand.ExecuteAsync(null));
        return await app.WaitForPageAsync<TPage>();
    }
}
