/*
 * Checks and requests common device permissions named by the abstraction PermissionType. Each type
 * maps to a MAUI permission class, and each MAUI status maps back to the abstraction status. Both
 * public methods move to the main thread through IMainThread and then run a private switch that
 * calls the matching IPermissions method. Location here means location-when-in-use. Any type not
 * covered by the switch gives Unknown without calling the platform.
 */
using Component.Permission.Abstractions;
using Component.Permission.Abstractions.Enums;
using Component.Permission.Abstractions.Models;
using Component.Permission.Maui.Extension;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Component.Permission.Maui
{
    public class PermissionManager : Abstractions.IPermissionManager
    {
        readonly IPermissions _permissions;
        readonly IMainThread _mainThread;

        public PermissionManager(IPermissions permissions, IMainThread mainThread)
        {
            _permissions = permissions;
            _mainThread = mainThread;
        }

        /// <summary>
        /// The private lookup runs inside the main-thread call, so the platform status check
        /// happens on the UI thread; the outer task completes with the status the lookup returns.
        /// </summary>
        public async Task<Abstractions.Enums.PermissionStatus> GetPermissionStatusAsync(Abstractions.Enums.PermissionType permissionType, CancellationToken cancellationToken)
            => await _mainThread.InvokeOnMainThreadAsync(async () => await GetPermissionStatusInternalAsync(permissionType));

        /// <summary>
        /// Get the current status of a permission
        /// </summary>
        async Task<Abstractions.Enums.PermissionStatus> GetPermissionStatusInternalAsync(Abstractions.Enums.PermissionType permissionType)
        {
            // Each case pairs a PermissionType with a MAUI permission class. For example,
            // Microphone calls CheckStatusAsync<Microphone>, and a Granted result maps to the
            // abstraction's Granted through its name.
            switch (permissionType)
            {
                case Abstractions.Enums.PermissionType.Camera:
                    return (await _permissions.CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.Camera>()).ToPermissionStatus();
                case Abstractions.Enums.PermissionType.Location:
                    return (await _permissions.CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.LocationWhenInUse>()).ToPermissionStatus();
                case Abstractions.Enums.PermissionType.Microphone:
                    return (await _permissions.CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.Microphone>()).ToPermissionStatus();
                case Abstractions.Enums.PermissionType.StorageRead:
                    return (await _permissions.CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.StorageRead>()).ToPermissionStatus();
                case Abstractions.Enums.PermissionType.Phone:
                    return (await _permissions.CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.Phone>()).ToPermissionStatus();
                case Abstractions.Enums.PermissionType.StorageWrite:
                    return (await _permissions.CheckStatusAsync<Microsoft.Maui.ApplicationModel.Permissions.StorageWrite>()).ToPermissionStatus();
                // Any PermissionType without a case here reports Unknown instead of throwing, and
                // no platform call is made.
                default:
                    return Abstractions.Enums.PermissionStatus.Unknown;
            }
        }

        /// <summary>
        /// Runs the request on the main thread, where MAUI requires RequestAsync to be called, then
        /// wraps the resulting status in a Permission model.
        /// </summary>
        public async Task<Abstractions.Models.Permission> RequestPermissionAsync(Abstractions.Enums.PermissionType permissionType, CancellationToken cancellationToken)
        {
            var result = await _mainThread.InvokeOnMainThreadAsync(() =>
            {
                return RequestPermissionStatusAsync(permissionType);
            });

            // The model pairs the requested type with its status; the third constructor argument
            // is passed as false on every call.
            return new Abstractions.Models.Permission(permissionType, result, false);
        }

        /// <summary>
        /// Unlike the Android managers, this method requests directly without checking the status
        /// first, so the result is whatever RequestAsync returns. Unmatched types give Unknown.
        /// </summary>
        async Task<Abstractions.Enums.PermissionStatus> RequestPermissionStatusAsync(Abstractions.Enums.PermissionType permissionType)
        {
            switch (permissionType)
            {
                case Abstractions.Enums.PermissionType.Camera:
                    return (await _permissions.RequestAsync<Microsoft.Maui.ApplicationModel.Permissions.Camera>()).ToPermissionStatus();
                case Abstractions.Enums.PermissionType.Location:
                    return (await _permissions.RequestAsync<Microsoft.Maui.ApplicationModel.Permissions.LocationWhenInUse>()).ToPermissionStatus();
                case Abstractions.Enums.PermissionType.Microphone:
                    return (await _permissions.RequestAsync<Microsoft.Maui.ApplicationModel.Permissions.Microphone>()).ToPermissionStatus();
                case Abstractions.Enums.PermissionType.StorageRead:
                    return (await _permissions.RequestAsync<Microsoft.Maui.ApplicationModel.Permissions.StorageRead>()).ToPermissionStatus();
                case Abstractions.Enums.PermissionType.Phone:
                    return (await _permissions.RequestAsync<Microsoft.Maui.ApplicationModel.Permissions.Phone>()).ToPermissionStatus();
                case Abstractions.Enums.PermissionType.StorageWrite:
                    return (await _permissions.RequestAsync<Microsoft.Maui.ApplicationModel.Permissions.StorageWrite>()).ToPermissionStatus();
                default:
                    return Abstractions.Enums.PermissionStatus.Unknown;
            }
        }
    }
}
