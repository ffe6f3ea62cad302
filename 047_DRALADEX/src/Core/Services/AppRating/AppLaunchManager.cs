using Component.Contracts;
using Component.HearingAidConnection;
using DRALADEX.Core.Interfaces.Services.Managers;

namespace DRALADEX.Core.Services.AppRating;

/// <summary>
/// Leads the app from its start to the hearing-aid connection: the reconnect page, which reconnects
/// the stored hearing aids or turns to the scan page when none are stored.
/// </summary>
public class AppLaunchManager(INavigationService navigationService, IAlertService alertService) : IAppLaunchManager
{
    /// <inheritdoc />
    public Task InitiateLaunchSequence() => navigationService.SetRootView(PageKeys.ReconnectPage);

    /// <summary>
    /// Tells the user of an alpha build that it is one.
    /// </summary>
    public async Task ShowAlphaWarning()
    {
        if (RTAppData.IsAlphaBuild)
        {
            await alertService.CreateAlert("This is an alpha build of the app.", "Alpha");
        }
    }
}
