/*
 * Handles the Android Bluetooth nearby-devices permission. Below API 31 the permission is treated
 * as granted. From API 31 the current status is checked and the user is prompted only when it is
 * not granted. The settings variant shows the same not-granted alert and then opens the platform
 * settings page.
 */
using DRALADEX.Core.Localization;
using DRALADEX.Core.Services.Notifications;
using DRALADEX.Core.Services.PairingManager;
using DRALADEX.Core.Services.Utilities;
using System.Threading.Tasks;
using Component.Permission.Abstractions.Bluetooth;
using PermissionStatus = Component.Permission.Abstractions.Enums.PermissionStatus;

namespace DRALADEX.Maui.Platform.Android.ApplicationLayer.Bluetooth
{
    public class BluetoothPermissionService : IBluetoothPermissionService
    {
        private readonly INotificationHelper _notificationHelper;
        private readonly IPlatformService _platformService;
        private readonly IBluetoothPermissionManager _bluetoothPermissionManager;

        public BluetoothPermissionService(INotificationHelper notificationHelper,
                                          IPlatformService platformService,
                                          IBluetoothPermissionManager bluetoothPermissionManager)
        {
            _notificationHelper = notificationHelper;
            _platformService = platformService;
            _bluetoothPermissionManager = bluetoothPermissionManager;
        }

        /// <summary>
        /// Starts as true for API levels below 31. From 31 the result is true only if the checked
        /// or the requested status is Granted.
        /// </summary>
        public async Task<bool> IsBluetoothPermissionGranted()
        {
            // Don't need Bluetooth nearby device permission on Android API level < 31
            bool result = true;
            if ((int)global::Android.OS.Build.VERSION.SdkInt >= 31)
            {
                result = false;
                var currentStatus = await _bluetoothPermissionManager.CheckPermissionStatus();
                // Only the status element of the returned tuple is used.
                if (currentStatus.Item1 == PermissionStatus.Granted)
                {
                    result = true;
                }
                else
                {
                    // Prompting happens only after the check fails, so users who already granted
                    // the permission see no dialog.
                    var response = await _bluetoothPermissionManager.RequestPermission();
                    if (response.Item1 == PermissionStatus.Granted)
                    {
                        result = true;
                    }
                }
            }

            return result;
        }

        public async Task DisplayBluetoothPermissionNotGrantedAlert()
        {
            var dialog = _notificationHelper.CreateDialogBuilder()
                                        .WithLocalizedMessage(LocalizationKeys.BluetoothPermissionNotGranted)
                                        .WithLocalizedTitle(LocalizationKeys.BluetoothPermissionNotGrantedTitle)
                                        .WithIconName("connexx_warning");
            // Awaited so the alert finishes before callers continue.
            await _notificationHelper.ShowConfirmDialogAndWait(dialog);
        }

        public async Task DisplayUserToEnableBluetoothPermissionInSettingsAlert()
        {
            // The settings page opens only after the awaited alert completes.
            await DisplayBluetoothPermissionNotGrantedAlert();
            _platformService.OpenSettingsPage();
        }
    }
}
