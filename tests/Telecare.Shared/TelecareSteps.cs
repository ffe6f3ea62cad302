using System.Text.Json.Nodes;
using Component.Contracts;
using Component.Telecare.Connection;
using Component.Telecare.Connection.MAUI.Views;
using Component.Telecare.Connection.ViewModels;
using DRALADEX.Host;
using DRALADEX.Maui.Tests;
using DRALADEX.Maui.Views.Home;
using Microsoft.Maui.Networking;
using RENBEVIA.Foundation.Locator.Basic;

namespace Telecare.Tests;

/// <summary>
/// Steps of the Telecare tests in the started app: the professional's web code entered on the code
/// entry page, the app's alerts, the phone's network and the way back home.
/// </summary>
public static class TelecareSteps
{
    /// <summary>
    /// The web code of the stand-in's patient.
    /// </summary>
    public const string WebCode = "482913";

    /// <summary>
    /// The service of the started app's container.
    /// </summary>
    public static T Resolve<T>() => BasicLocator.CurrentBasic.Resolve<T>();

    /// <summary>
    /// The app's text of the key.
    /// </summary>
    public static string Text(string key) => Resolve<ILocalizationService>().GetLocalizedString(key);

    /// <summary>
    /// Whether the app's resource of the key holds the brand's primary colour.
    /// </summary>
    public static async Task<bool> HoldsTheBrandsPrimaryColourAsync(StartedApp app, string resourceKey)
    {
        var primary = (await Resolve<Component.Branding.Abstractions.IBrandingService>().GetColorPalette()).BrandPalette.PrimaryBase;
        return await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
            Microsoft.Maui.Controls.Application.Current.Resources.TryGetValue(resourceKey, out var colour) &&
            Equals(new Microsoft.Maui.Graphics.Color(primary.R, primary.G, primary.B, primary.A), colour));
    }

    /// <summary>
    /// Runs the steps with the phone's network taken away, and gives it back.
    /// </summary>
    public static async Task OfflineAsync(Func<Task> steps)
    {
        var network = (Maui.Essentials.Host.HostConnectivity)Resolve<IConnectivity>();
        network.NetworkAccess = NetworkAccess.None;
        try
        {
            await steps();
        }
        finally
        {
            network.NetworkAccess = NetworkAccess.Internet;
        }
    }

    /// <summary>
    /// The stand-in's patient.
    /// </summary>
    public static async Task<string> PatientUuidAsync() =>
        (string)JsonNode.Parse(await BackendAdmin.Client.GetStringAsync("/admin/store"))["Patients"][0]["PatientUuid"];

    /// <summary>
    /// Opens the code entry page and enters the code in its two halves.
    /// </summary>
    public static async Task<CodeEntryViewModel> EnterCodeAsync(StartedApp app, string code)
    {
        await app.Platform.NavigateAsync(NavigationPaths.CodeEntryPage);
        var codeEntry = (CodeEntryViewModel)(await app.WaitForPageAsync<CodeEntryPage>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
        {
            codeEntry.LeftEntryText = code[..3];
            codeEntry.RightEntryText = code[3..];
            codeEntry.SetOkButtonState();
        });
        return codeEntry;
    }

    /// <summary>
    /// Connects the app with the stand-in's web code, unless it holds a Telecare token already; ends on the home page.
    /// </summary>
    public static async Task ConnectAsync(StartedApp app)
    {
        if (!string.IsNullOrEmpty((await Resolve<IAuthenticationService>().GetToken("Telecare"))?.Token))
        {
            return;
        }

        var codeEntry = await EnterCodeAsync(app, WebCode);
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => codeEntry.ConnectToTelecareCommand.ExecuteAsync(null));
        await app.WaitForPageAsync<HomePage>();
    }

    /// <summary>
    /// Waits for an alert with the title of the key after the ones shown before, and returns it as written out.
    /// </summary>
    public static async Task<string> AlertAsync(int shownBefore, string titleKey)
    {
        string alert = null;
        await StartedApp.WaitAsync(() => Task.FromResult((alert = HostAlerts.Shown.Skip(shownBefore)
            .FirstOrDefault(line => line.StartsWith($"alert: {Text(titleKey)} ", StringComparison.Ordinal))) != null));
        return alert;
    }

    /// <summary>
    /// Back to the home page, as the drawer's Home item does.
    /// </summary>
    public static async Task BackHomeAsync(StartedApp app)
    {
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => Resolve<INavigationService>().SetRootView(DRALADEX.Navigation.Contracts.DraladexViewPaths.HomePage));
        await app.WaitForPageAsync<HomePage>();
    }
}
