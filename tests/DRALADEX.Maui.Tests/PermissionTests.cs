using Component.Permission.Abstractions;
using Component.Permission.Abstractions.Bluetooth;
using Component.Permission.Abstractions.Enums;
using Component.Permission.Maui.Android.Bluetooth;
using Component.Permission.Maui.Android.Notifications;
using DRALADEX.Core.Services.PairingManager;
using DRALADEX.Host;
using Maui.Essentials.Host;
using Microsoft.Maui.ApplicationModel;
using RENBEVIA.Foundation.Locator.Basic;
using AppPermissionStatus = Component.Permission.Abstractions.Enums.PermissionStatus;
using PermissionStatus = Microsoft.Maui.ApplicationModel.PermissionStatus;

namespace DRALADEX.Maui.Tests;

/// <summary>
/// The phone's permissions asked through the started app's permission services, the user
/// answering the system's prompts.
/// </summary>
[Collection(nameof(StartedApp))]
public class PermissionTests(StartedApp app)
{
    [Fact]
    public async Task CameraMicrophoneBluetoothAndNotificationPermissions_FollowTheUsersAnswers_AndARefusedBluetoothOpensTheSettings()
    {
        var permissions = (HostPermissions)BasicLocator.CurrentBasic.Resolve<IPermissions>();
        var before = await StatusesAsync(permissions);
        try
        {
            permissions.SetUserAnswer<Permissions.Microphone>(PermissionStatus.Granted);
            permissions.SetUserAnswer<Permissions.Camera>(PermissionStatus.Denied);
            permissions.SetUserAnswer<BluetoothPermission>(PermissionStatus.Denied);
            permissions.SetUserAnswer<NotificationsPermission>(PermissionStatus.Granted);
            var manager = BasicLocator.CurrentBasic.Resolve<IPermissionManager>();

            var microphone = await manager.RequestPermissionAsync(PermissionType.Microphone, CancellationToken.None);
            var camera = await manager.RequestPermissionAsync(PermissionType.Camera, CancellationToken.None);
            Assert.Equal((PermissionType.Microphone, AppPermissionStatus.Granted, PermissionType.Camera, AppPermissionStatus.Denied),
                (microphone.Type, microphone.Status, camera.Type, camera.Status));
            Assert.Equal(AppPermissionStatus.Denied, await manager.GetPermissionStatusAsync(PermissionType.Camera, CancellationToken.None));

            var bluetooth = BasicLocator.CurrentBasic.Resolve<IBluetoothPermissionService>();
            Assert.False(await bluetooth.IsBluetoothPermissionGranted());
            var alerts = HostAlerts.Shown.Count;
            await app.Platform.MainThread.InvokeOnMainThreadAsync(bluetooth.DisplayUserToEnableBluetoothPermissionInSettingsAlert);
            var title = BasicLocator.CurrentBasic.Resolve<Component.Contracts.ILocalizationService>().GetLocalizedString(DRALADEX.Core.Localization.LocalizationKeys.BluetoothPermissionNotGrantedTitle);
            Assert.Contains(HostAlerts.Shown.Skip(alerts), alert => alert.StartsWith($"alert: {title} "));
            Assert.Equal("android.settings.APPLICATION_DETAILS_SETTINGS", app.Platform.Activity.StartedActivitiesForResult[^1].Intent.Action);

            var (notifications, _) = await BasicLocator.CurrentBasic.Resolve<INotificationsPermissionManager>().RequestPermission();
            Assert.Equal(AppPermissionStatus.Granted, notifications);
        }
        finally
        {
            permissions.SetStatus<Permissions.Microphone>(before[0]);
            permissions.SetStatus<Permissions.Camera>(before[1]);
            permissions.SetStatus<BluetoothPermission>(before[2]);
            permissions.SetStatus<NotificationsPermission>(before[3]);
            permissions.SetUserAnswer<Permissions.Microphone>(PermissionStatus.Denied);
            permissions.SetUserAnswer<NotificationsPermission>(PermissionStatus.Denied);
        }
    }

    private static async Task<PermissionStatus[]> StatusesAsync(HostPermissions permissions) =>
    [
        await permissions.CheckStatusAsync<Permissions.Microphone>(),
        await permissions.CheckStatusAsync<Permissions.Camera>(),
        await permissions.CheckStatusAsync<BluetoothPermission>(),
        await permissions.CheckStatusAsync<NotificationsPermission>(),
    ];
}
