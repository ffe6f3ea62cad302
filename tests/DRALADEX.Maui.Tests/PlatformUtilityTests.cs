using DRALADEX.Core.Services.Utilities;
using RENBEVIA.Foundation.Locator.Basic;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The started app's Android platform services.
/// </summary>
[Collection(nameof(StartedApp))]
public class PlatformUtilityTests(StartedApp app)
{
    [Fact]
    public void OpenSettingsPage_OpensTheAppsDetailsInTheSystemSettings()
    {
        BasicLocator.CurrentBasic.Resolve<IPlatformService>().OpenSettingsPage();

        var (intent, requestCode) = app.Platform.Activity.StartedActivitiesForResult[^1];
        Assert.Equal(("android.settings.APPLICATION_DETAILS_SETTINGS", "package:com.privatelabel.app", 32), (intent.Action, intent.Data.ToString(), requestCode));
    }
}
