/*
 * Requests the device permissions a call needs and, when one is refused, tracks the failure and
 * closes the connection. The chain asks for the microphone, then the camera for video calls, then
 * Bluetooth, then phone call state, stopping at the first permission not granted and returning it
 * for judging. On iOS the chain ends after the camera for video and after the microphone for
 * audio. For a final denial of the microphone, camera or phone call state, a dialog pointing to
 * platform settings is shown and the connection closes from its OK action; a non-final denial
 * closes the connection at once.
 */
using Component.AudioVideoCall.Core.Models;
using Component.AudioVideoCall.Services.Platform;
using Component.AudioVideoCall.Services.Utilities;
using Component.Permission.Abstractions;
using Component.Permission.Abstractions.Bluetooth;
using Component.Permission.Abstractions.Enums;
using Component.Permission.Abstractions.Models;
using Microsoft.Maui.Devices;
using static Component.AudioVideoCall.Core.Models.LocalizationKey;

namespace Component.AudioVideoCall.Services.VideoCall;

using Permission = Component.Permission.Abstractions.Models.Permission;

/// <summary>
/// Service for obtaining permissions related to video calls.
/// </summary> 
public class VideoCallPermissionService : IVideoCallPermissionService
{
    private readonly IPermissionManager _permissionManager;
    private readonly IBluetoothPermissionManager _bluetoothPermissionManager;
    private readonly IVideoCallAdapter _videoCallAdapter;
    private readonly IPlatformPermissionService _platformPermissionService;
    private readonly IVideoCallDataTrackingService _videoCallDataTrackingService;

    public VideoCallPermissionService(IPermissionManager permissionManager,
                                      IVideoCallAdapter videoCallAdapter,
                                      IPlatformPermissionService platformPermissionService,
                                      IVideoCallDataTrackingService videoCallDataTrackingService,
                                      IBluetoothPermissionManager bluetoothPermissionManager)
    {
        _permissionManager = permissionManager;
        _videoCallAdapter = videoCallAdapter;
        _platformPermissionService = platformPermissionService;
        _videoCallDataTrackingService = videoCallDataTrackingService;
        _bluetoothPermissionManager = bluetoothPermissionManager;
    }

    public async Task<bool> RequestPermissionsAsync(CallType callType,
                                                    DevicePlatform devicePlatform,
                                                    Action<CallConnectionState> closeConnection)
    {
        Permission? permission = await GetCallPermissionsAsync(callType, devicePlatform);
        if(permission is null)
        {
            // Unknown call type: no permission was requested, so the failure is tracked and the
            // connection is closed without a dialog.
            _videoCallDataTrackingService.TrackCallFailed("Unknown call type");
            closeConnection?.Invoke(CallConnectionState.Closed);
            return false;
        }

        // Any status other than Granted counts as a denial here, not only Denied.
        if(permission.Status != PermissionStatus.Granted)
        {
            HandlePermissionDenial(permission, devicePlatform, closeConnection);
            return false;
        }
        return true;
    }

    private void HandlePermissionDenial(Permission permission,
                                        DevicePlatform devicePlatform,
                                        Action<CallConnectionState> closeConnection)
    {
        _videoCallDataTrackingService.TrackCallFailed("Call permission denied");
        // The status is recorded as Denied even when the actual status was another non-granted
        // value; the permission type name goes into the second field.
        _videoCallDataTrackingService.TrackCallPermission(PermissionStatus.Denied, permission.Type.ToString());
        CloseConnectionAfterPermissionDenied(permission, devicePlatform, closeConnection);
    }

    private void CloseConnectionAfterPermissionDenied(Permission permission,
                                                      DevicePlatform devicePlatform,
                                                      Action<CallConnectionState> closeConnection)
    {
        // On iOS any Denied status leads to the settings dialog; elsewhere only Denied with
        // DoNotAskAgain set does, and a plain denial closes the connection at once.
        if(PermissionDeniedOniOS(permission, devicePlatform) || PermissionDeniedPermanent(permission))
        {
            // The close action is deferred into the dialog's OK action, so the connection closes
            // only once the user presses it.
            ShowPermissionDenialDialog(permission, () => closeConnection?.Invoke(CallConnectionState.Closed));
        }
        else
        {
            closeConnection?.Invoke(CallConnectionState.Closed);
        }
    }

    private static bool PermissionDeniedPermanent(Permission permission)
        => permission.Status == PermissionStatus.Denied && permission.DoNotAskAgain;

    private static bool PermissionDeniedOniOS(Permission permission, DevicePlatform devicePlatform)
        => permission.Status == PermissionStatus.Denied && devicePlatform == DevicePlatform.iOS;

    private async Task<Permission> GetCallPermissionsAsync(CallType callType, DevicePlatform operatingSystem)
    {
        // Any other call type yields a null permission, which RequestPermissionsAsync reports as
        // an unknown call type.
        return callType switch
        {
            CallType.Video => await GetVideoCallPermissionsAsync(operatingSystem),
            CallType.Audio => await GetAudioCallPermissionsAsync(operatingSystem),
            _ => await Task.FromResult<Permission>(null),
        };
    }

    private async Task<Permission> GetVideoCallPermissionsAsync(DevicePlatform operatingSystem)
    {
        // Microphone comes first; a refusal stops the chain, so the camera is never requested.
        Permission microphonePermission = await GetMicrophonePermissionAsync();
        if(microphonePermission.Status != PermissionStatus.Granted)
        {
            return microphonePermission;
        }

        Permission cameraPermission = await GetCameraPermissionAsync();
        // On iOS the camera result ends the chain even when granted. For example, with microphone
        // and camera granted on iOS, the granted camera permission is returned, so the call
        // proceeds without Bluetooth or phone state being requested.
        if((cameraPermission.Status != PermissionStatus.Granted) || (operatingSystem == DevicePlatform.iOS))
        {
            return cameraPermission;
        }

        PermissionStatus bluetoothPermission = await GetBluetoothPermissionAsync();
        if((bluetoothPermission != PermissionStatus.Granted) || (operatingSystem == DevicePlatform.iOS))
        {
            // The Bluetooth manager yields only a status, so it is wrapped in a Permission for the
            // caller to judge like the others.
            return new Permission(PermissionType.Bluetooth, bluetoothPermission);
        }

        // Reached only on non-iOS platforms when every earlier permission was granted; this status
        // decides the outcome.
        return await GetPhoneCallStatePermissionAsync();
    }

    private async Task<Permission> GetAudioCallPermissionsAsync(DevicePlatform operatingSystem)
    {
        Permission microphonePermission = await GetMicrophonePermissionAsync();
        // Audio calls on iOS stop after the microphone, whether it was granted or not.
        if((microphonePermission.Status != PermissionStatus.Granted) || (operatingSystem == DevicePlatform.iOS))
        {
            return microphonePermission;
        }

        PermissionStatus bluetoothPermission = await GetBluetoothPermissionAsync();
        if((bluetoothPermission != PermissionStatus.Granted) || (operatingSystem == DevicePlatform.iOS))
        {
            return new Permission(PermissionType.Bluetooth, bluetoothPermission);
        }

        return await GetPhoneCallStatePermissionAsync();
    }

    private void ShowPermissionDenialDialog(Permission? permission, Action onDialogOkAction)
    {
        // Only microphone, phone call state and camera have a dialog; a null permission or any
        // other type, such as Bluetooth, matches no case and shows nothing.
        switch(permission?.Type)
        {
            case PermissionType.Microphone:
                ShowGoToSettingsDialog(SetupSelection_Microphone_Title,
                                         SetupSelection_Microphone_Message,
                                         onDialogOkAction);
                break;

            case PermissionType.PhoneCallState:
                ShowGoToSettingsDialog(SetupSelection_PhoneState_Title,
                                         SetupSelection_PhoneState_Message,
                                         onDialogOkAction);
                break;

            case PermissionType.Camera:
                ShowGoToSettingsDialog(SetupSelection_Camera_Title,
                                         SetupSelection_Camera_Message,
                                         onDialogOkAction);
                break;
        }
    }

    private Task<Permission> GetCameraPermissionAsync() =>
        GetPermissionAsync(PermissionType.Camera);

    private Task<Permission> GetMicrophonePermissionAsync() =>
        GetPermissionAsync(PermissionType.Microphone);

    private Task<Permission> GetPhoneCallStatePermissionAsync() =>
        GetPermissionAsync(PermissionType.PhoneCallState);

    /// <summary>
    /// Requests use CancellationToken.None, so they cannot be cancelled from this service.
    /// </summary>
    private Task<Permission> GetPermissionAsync(PermissionType permissionType) =>
        _permissionManager.RequestPermissionAsync(permissionType, CancellationToken.None);

    private async Task<PermissionStatus> GetBluetoothPermissionAsync()
    {
        var bluetoothPermission = await _bluetoothPermissionManager.RequestPermission();
        // Only the first tuple item, the status, is used.
        return bluetoothPermission.Item1;
    }

    private void ShowGoToSettingsDialog(string title, string message, Action onDialogOkAction)
    {
        _videoCallAdapter.ShowDialogBox(_videoCallAdapter.GetLocalizedString(title),
                                        _videoCallAdapter.GetLocalizedString(message),
                                        _videoCallAdapter.GetLocalizedString(Ok),
                                        string.Empty,
                                        () =>
                                        {
                                            // The caller's close action runs before platform
                                            // settings are opened.
                                            onDialogOkAction?.Invoke();
                                            GoToPlatformSettings();
                                        });
    }

    private void GoToPlatformSettings() => _platformPermissionService.GoToPlatformPermmsionSettings();
}
