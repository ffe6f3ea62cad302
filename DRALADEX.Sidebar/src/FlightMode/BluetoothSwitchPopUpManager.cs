/*
 * Shows two warning dialogs through the notification helper, each built from a localized title and
 * message key with the same icon. The Bluetooth-off dialog is shown on every call. The
 * hearing-aids-not-connected dialog is guarded by a flag, so repeated calls while it is open show
 * nothing more.
 */
using Microsoft.Extensions.Logging;
using DRALADEX.Sidebar.Glue;
using DRALADEX.Sidebar.Localization;

namespace DRALADEX.Sidebar.FlightMode;

/// <summary>
/// Manages the bluetooth switch pop-up
/// </summary>
public class BluetoothSwitchPopUpManager : IBluetoothSwitchPopUpManager
{
    private readonly ILogger<BluetoothSwitchPopUpManager> _logger;

    private readonly INotificationHelperGlue _notificationHelper;

    /// <summary>
    /// Set just before the not-connected dialog is shown, and cleared only by that dialog's confirm
    /// or cancel action.
    /// </summary>
    private bool _isPopUpShown;

    public BluetoothSwitchPopUpManager(ILogger<BluetoothSwitchPopUpManager> logger, INotificationHelperGlue notificationHelper)
    {
        // Initialize the service
        _logger = logger;
        _notificationHelper = notificationHelper;
    }

    /// <inheritdoc/>
    public async Task ShowDeviceBluetoothOffPopUp()
    {
        _logger.LogInformation("Showing Bluetooth off pop-up for the device.");

        var dialogBuilder = _notificationHelper
            .CreateDialogBuilder()
            .WithLocalizedMessage(LocalizationKeys.BluetoothOffMessage)
            .WithLocalizedTitle(LocalizationKeys.BluetoothOffTitle)
            .WithIconName("connexx_warning")
            .Build();

        await _notificationHelper.ShowConfirmDialog(dialogBuilder);
    }

    /// <inheritdoc/>
    public async Task ShowHearingAidsNotConnectedPopUp()
    {
        // The flag is checked and set before the await, so a second call that arrives while the
        // first dialog is still pending returns at once.
        if (_isPopUpShown)
        {
            return;
        }
        _isPopUpShown = true;

        _logger.LogInformation("Showing hearing aids not connected pop-up.");

        var dialogBuilder = _notificationHelper
            .CreateDialogBuilder()
            .WithLocalizedMessage(LocalizationKeys.HearingAidsDisconnectedMessage)
            .WithLocalizedTitle(LocalizationKeys.HearingAidsDisconnectedTitle)
            .WithConfirmAction(() => _isPopUpShown = false)
            .WithCancelAction(() => _isPopUpShown = false)
            .WithIconName("connexx_warning")
            .Build();

        await _notificationHelper.ShowConfirmDialog(dialogBuilder);
    }
}
