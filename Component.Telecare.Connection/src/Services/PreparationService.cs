/*
 * Performs the checks that come before a connection attempt. IsInternetConnectionAvailable asks
 * the connectivity watchdog. When the device is offline, it dismisses the loading view and shows a
 * localized one-button no-internet dialog before returning false. RequestMobileAppUserPermissions
 * hands off to the permission service and discards its result. ConnectionStepsService calls the
 * connectivity check first and requests permissions only after it passes.
 */
using Component.Telecare.Connection.Services.Interfaces;
using Component.Contracts;
using Component.Telecare.Core.Abstractions;
using Component.Telecare.Core.Abstractions.Models;

namespace Component.Telecare.Connection.Services;

public class PreparationService : IPreparationService
{
    private readonly IPermissionService _permissionService;
    private readonly IInternetConnectivityWatchdog _connectivityWatchDog;
    private readonly ILocalizationService _localizationService;
    private readonly ILogger<PreparationService> _logger;
    private readonly IDialogService _dialogService;
    private readonly IUserInterfaceService _userInterfaceService;

    public PreparationService(IPermissionService permissionService,
        IInternetConnectivityWatchdog connectivityWatchDog,
        ILogger<PreparationService> logger,
        ILocalizationService localizationService,
        IDialogService dialogService,
        IUserInterfaceService userInterfaceService)
    {
        _permissionService = permissionService;
        _connectivityWatchDog = connectivityWatchDog;
        _logger = logger;
        _localizationService = localizationService;
        _dialogService = dialogService;
        _userInterfaceService = userInterfaceService;
    }

    /// <summary>
    /// The dialog is awaited before the error is logged and false is returned, so callers go on
    /// only after ShowDialog completes. Callers need no message of their own for this case.
    /// </summary>
    public async Task<bool> IsInternetConnectionAvailable()
    {
        if (!await _connectivityWatchDog.IsInternetConnected())
        {
            await ShowDialogNoInternetConnection();
            _logger.LogError("Telecare Connection Flow: No internet connection available.");
            return false;
        }
        else
        {
            _logger.LogInformation("Telecare Connection Flow: Internet connection available.");
        }

        return true;
    }

    public async Task RequestMobileAppUserPermissions()
    {
        // The returned permission list is ignored, so denied permissions do not stop the flow at
        // this point.
        await _permissionService.RequestPermissions();
    }

    /// <summary>
    /// Unlike ErrorCodeService's dialogs, this one carries two message lines and an explicit
    /// confirm button text. The loading view is dismissed before it is shown.
    /// </summary>
    private async Task ShowDialogNoInternetConnection()
    {
        var dialog = _dialogService.CreateDialog()
            .WithTitle(_localizationService.GetLocalizedString(LocalizationKeys.TelecareNoInternetTitle))
            .WithMessage(_localizationService.GetLocalizedString(LocalizationKeys.TelecareNoInternetMessage1))
            .WithSecondMessage(_localizationService.GetLocalizedString(LocalizationKeys.TelecareNoInternetMessage2))
            .WithPopup(PopupType.OneButton)
            .WithConfirmButtonText(_localizationService.GetLocalizedString(LocalizationKeys.OkTelecareButtonText))
            .Build();
        
        await _userInterfaceService.DismissLoadingView();
        await _dialogService.ShowDialog(dialog);
    }
}
