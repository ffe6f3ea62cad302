using Component.Contracts;
using Component.HearingAidConnection;
using Component.HearingAidConnection.Services;
using Component.HearingAidSimulation.Abstraction;
using DRALADEX.Core.Interfaces.Services.Managers;

namespace DRALADEX.Core.Services.AppRating;

/// <summary>
/// Leads the app from its start to the hearing-aid connection: the reconnect page when hearing aids
/// are stored, else the scan page. The fake hearing aids come back when the debug menu left them on.
/// </summary>
public class AppLaunchManager(INavigationService navigationService, IAlertService alertService,
    IBleHearingSystemPersistenceService hearingSystemPersistence, IConfigurationService configurationService,
    IFakeHearingSystemRepository fakeHearingSystemRepository) : IAppLaunchManager
{
    /// <inheritdoc />
    public async Task InitiateLaunchSequence()
    {
        if (await configurationService.GetConfiguration(DebugPages.Contracts.ConfigurationKeys.FakeHearingSystemEnabled))
        {
            await fakeHearingSystemRepository.MakeFakesAvailable(CancellationToken.None);
        }

        var storedIds = await hearingSystemPersistence.GetStoredIds();
        await navigationService.SetRootView(storedIds.Count > 0 ? PageKeys.ReconnectPage : PageKeys.ScanPage);
    }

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
