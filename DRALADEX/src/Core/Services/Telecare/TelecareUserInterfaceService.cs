using Component.Contracts;
using Component.Telecare.Connection.Contracts;
using Component.Telecare.Core.Abstractions;
using DRALADEX.Sidebar.Glue;
using TelecareConnectionKeys = Component.Telecare.Connection.ConfigurationKeys;

namespace DRALADEX.Core.Services.Telecare;

/// <summary>
/// The app's side of the Telecare pages: its loading view and the way to the page that follows a
/// connection.
/// </summary>
public class TelecareUserInterfaceService : IUserInterfaceService, IActivityLoaderService
{
    private readonly INativeActivityIndicatorGlue _activityIndicator;
    private readonly ILocalizationService _localizationService;
    private readonly INavigationService _navigationService;
    private readonly IConfigurationService _configurationService;

    /// <summary>
    /// Uses the app's loading view, texts, navigation and configuration.
    /// </summary>
    public TelecareUserInterfaceService(INativeActivityIndicatorGlue activityIndicator, ILocalizationService localizationService,
        INavigationService navigationService, IConfigurationService configurationService)
    {
        _activityIndicator = activityIndicator;
        _localizationService = localizationService;
        _navigationService = navigationService;
        _configurationService = configurationService;
    }

    /// <inheritdoc />
    public Task ShowLoadingView(string localizationKey) => ShowLoader(_localizationService.GetLocalizedString(localizationKey));

    /// <inheritdoc />
    public Task DismissLoadingView() => HideLoader();

    /// <summary>
    /// Makes the page the app set for after a connection the root page.
    /// </summary>
    public async Task NavigateToRemoteControl() =>
        await _navigationService.SetRootView(await _configurationService.GetConfiguration(TelecareConnectionKeys.NavigationPathAfterSuccessfulConnection));

    /// <inheritdoc />
    public Task ShowLoader(string message)
    {
        _activityIndicator.ShowLoadingView(message);
        return Task.CompletedTask;
    }

    /// <inheritdoc />
    public Task HideLoader()
    {
        _activityIndicator.DismissLoadingView();
        return Task.CompletedTask;
    }
}
