using System.Text.Json.Nodes;
using Component.Contracts;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The Telecare connection of the started app against the backend stand-in.
/// </summary>
[Collection(nameof(StartedApp))]
public class TelecareConnectionTests(StartedApp app)
{
    [Fact]
    public async Task ConnectingWithTheWebCodeStoresTheLoginAndTheToken()
    {
        await TelecareConnection.ConnectAsync(app);

        var store = JsonNode.Parse(await BackendAdmin.Client.GetStringAsync("/admin/store"));
        var login = store["Patients"][0]["Logins"].AsArray().Last();
        var token = await BasicLocator.CurrentBasic.Resolve<IAuthenticationService>().GetToken("Telecare");
        Assert.False(string.IsNullOrEmpty((string)login["Password"]));
        Assert.StartsWith("ey", token.Token);
    }
}
