using Component.Contracts;
using DRALADEX.Maui.Tests;
using RENBEVIA.Foundation.Locator.Basic;

namespace Component.Core.Tests;

[Collection(nameof(StartedApp))]
public class AuthenticationServiceTests(StartedApp app)
{
    [Fact]
    public async Task LogoutAndDeleteAccount_OfAScopeWithoutProvider_GiveNull()
    {
        await app.WaitForPageAsync<DRALADEX.Maui.Views.Home.HomePage>();
        var authentication = BasicLocator.CurrentBasic.Resolve<IAuthenticationService>();

        Assert.Null(await authentication.Logout("Telecare"));
        Assert.Null(await authentication.DeleteAccount("Telecare"));
    }
}
