/*
 * Checks and requests the Android notification permission through the injected IPermissions,
 * returning the abstraction status paired with typeof(NotificationsPermission). Unlike the
 * Bluetooth manager, it does not branch on OS version. RequestPermission checks first and, only if
 * the status is not Granted, prompts on the main thread and then checks again.
 */
using Component.Permission.Abstractions;
using Component.Permission.Abstractions.Bluetooth;
using Component.Permission.Abstractions.Enums;
using Component.Permission.Maui.Extension;
using Microsoft.Maui.ApplicationModel;
using static Microsoft.Maui.ApplicationModel.Permissions;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace Component.Permission.Maui.Android.Notifications;

[ExcludeFromCodeCoverage]
public class NotificationsPermissionManager : INotificationsPermissionManager
{
    private readonly IPermissions _permissions;
    private readonly IMainThread _mainThread;

    public NotificationsPermissionManager(IPermissions permissions, IMainThread mainThread)
    {
        _permissions = permissions;
        _mainThread = mainThread;
    }

    public async Task<(Abstractions.Enums.PermissionStatus,Type)> CheckPermissionStatus()
    {
        var status = (await _permissions.CheckStatusAsync<NotificationsPermission>()).ToPermissionStatus();

        return (status, typeof(NotificationsPermission));
    }

    public async Task<(Abstractions.Enums.PermissionStatus, Type)> RequestPermission()
    {
        var result = await _permissions.CheckStatusAsync<NotificationsPermission>();
        var status = result.ToPermissionStatus();
        if (status != Abstractions.Enums.PermissionStatus.Granted)
        {
            // The status set inside this lambda is replaced by the re-check below, so the result
            // reflects the status read after the prompt completes.
            await _mainThread.InvokeOnMainThreadAsync(async () =>
            {
                var result = await _permissions.RequestAsync<NotificationsPermission>();
                status = result.ToPermissionStatus();
            });
            result = await _permissions.CheckStatusAsync<NotificationsPermission>();
            status = result.ToPermissionStatus();
        }

        return (status, typeof(NotificationsPermission));
    }
}
