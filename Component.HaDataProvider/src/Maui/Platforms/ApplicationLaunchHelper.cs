using Component.HaDataProvider.Services;
using Component.HaDataProvider.Utils;
using Microsoft.Maui.ApplicationModel;

namespace Component.HaDataProvider.Maui.Platforms;

/// <summary>
/// Opens the provider's app through its deep link, or its page in the platform's store when the app
/// is not installed.
/// </summary>
public class ApplicationLaunchHelper(ILauncher launcher, IPlatformService platformService) : IApplicationLaunchHelper
{
    /// <inheritdoc />
    public async Task LaunchFenroRenOfficialAsync()
    {
        if (await launcher.TryOpenAsync(new Uri(HaDataProviderConstants.HearingCoachDeepLink)))
        {
            return;
        }

        var storeUrl = platformService.IsAndroid()
            ? HaDataProviderConstants.FenroRenAndroidAppUrl
            : HaDataProviderConstants.FenroRenIosAppUrl;
        await launcher.OpenAsync(new Uri(storeUrl));
    }
}
