using System.Text.Json.Nodes;
using Component.Consent.Maui.Views.Telecare;
using Component.Consent.ViewModels.Operational;
using Component.Contracts;
using Component.Telecare.Connection;
using Component.Telecare.Connection.MAUI.Views;
using Component.Telecare.Connection.ViewModels;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The way a user connects the started app to the professional: the Telecare setup page (debug menu
/// "TelecareConsent"), the Telecare consent, and the professional's web code on the code entry page.
/// </summary>
internal static class TelecareConnection
{
    public const string WebCode = "482913";

    /// <summary>
    /// Back to the home page, as the drawer's Home item does.
    /// </summary>
    public static async Task BackHomeAsync(StartedApp app)
    {
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => BasicLocator.CurrentBasic.Resolve<INavigationService>().SetRootView(DRALADEX.Navigation.Contracts.DraladexViewPaths.HomePage));
        await app.WaitForPageAsync<Views.Home.HomePage>();
    }

    /// <summary>
    /// The patient the seed's web code belongs to.
    /// </summary>
    public static async Task<string> PatientUuidAsync(StartedApp app) =>
        (string)JsonNode.Parse(await BackendAdmin.Client.GetStringAsync("/admin/store"))["Patients"][0]["PatientUuid"];

    public static async Task ConnectAsync(StartedApp app)
    {
        var authentication = BasicLocator.CurrentBasic.Resolve<IAuthenticationService>();
        if (!string.IsNullOrEmpty((await authentication.GetToken("Telecare"))?.Token))
        {
            return;
        }

        await app.WaitForPageAsync<Views.Home.HomePage>();
        await app.Platform.NavigateAsync(NavigationPaths.TelecareSetupPage);
        var setup = (TelecareSetupViewModel)(await app.WaitForPageAsync<TelecareSetupPage>()).BindingContext;
        _ = app.Platform.MainThread.InvokeOnMainThreadAsync(() => setup.SetupTelecareConnectionCommand.ExecuteAsync(null));
        var consent = (OperationalConsentSetupViewModel)(await app.WaitForPageAsync<ConsentPage>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() => consent.ConsentedCommand.ExecuteAsync(null));

        var codeEntry = (CodeEntryViewModel)(await app.WaitForPageAsync<CodeEntryPage>()).BindingContext;
        await app.Platform.MainThread.InvokeOnMainThreadAsync(() =>
        {
            codeEntry.LeftEntryText = WebCode[..3];
            codeEntry.RightEntryText = WebCode[3..];
            codeEntry.SetOkButtonState();
            return codeEntry.ConnectToTelecareCommand.ExecuteAsync(null);
        });
        await app.WaitForPageAsync<Views.Home.HomePage>();
    }
}
