using Component.Contracts;
using Component.HearingAidConnection;
using Component.HearingAidSimulation.Abstraction;
using DRALADEX.Core.DebugPages.Contracts;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;
using RENBEVIA.Foundation.Shared.Abstractions.Models;

namespace DRALADEX.Core.DebugPages.Services;

/// <summary>
/// The app's side of the fake hearing aids page: its navigation, messages, brand and simulation.
/// </summary>
public class FakeHearingAidsGlueImplementation(INavigationService navigationService, IAlertService alertService,
    IFoundationConfigurationManager foundationConfigurationManager, IFakeHearingSystemRepository fakeHearingSystemRepository) : IFakeHearingAidsGlue
{
    /// <inheritdoc />
    public Task NavigateToSetupScreen() => navigationService.SetRootView(PageKeys.ScanPage);

    /// <inheritdoc />
    public Task ShowNotification(string title, string message) => alertService.CreateAlert(message, title);

    /// <inheritdoc />
    public Task<Brand> FindDefaultHaBrand() => Task.FromResult(foundationConfigurationManager.AppBrand);

    /// <inheritdoc />
    public Task ConfigureSimulation() => fakeHearingSystemRepository.MakeFakesAvailable(CancellationToken.None);
}
