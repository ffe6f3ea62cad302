/*
 * Passes each IPermissions call straight to MAUI's static Permissions.CheckStatusAsync or
 * RequestAsync for the same TPermission and returns MAUI's task unchanged. PermissionBase
 * registers this binding as a singleton, and the permission managers reach the platform only
 * through IPermissions.
 */
using Microsoft.Maui.ApplicationModel;
using System.Diagnostics.CodeAnalysis;

namespace Component.Permission.Maui;

[ExcludeFromCodeCoverage]
public class PermissionsImplementation : Abstractions.IPermissions
{
    public Task<PermissionStatus> CheckStatusAsync<TPermission>()
        where TPermission : Microsoft.Maui.ApplicationModel.Permissions.BasePlatformPermission, new()
    {
        return Microsoft.Maui.ApplicationModel.Permissions.CheckStatusAsync<TPermission>();
    }

    public Task<PermissionStatus> RequestAsync<TPermission>()
        where TPermission : Microsoft.Maui.ApplicationModel.Permissions.BasePlatformPermission, new()
    {
        return Microsoft.Maui.ApplicationModel.Permissions.RequestAsync<TPermission>();
    }
}
