/*
 * Checks and requests the permission that Bluetooth use needs on Android, choosing by OS version:
 * API 31 (S) and later use the custom BluetoothPermission, and earlier versions use
 * location-when-in-use. Both methods go through the injected IPermissions and map MAUI statuses to
 * the abstraction enum with ToPermissionStatus. The request path checks first, prompts on the main
 * thread only when the status is not Granted, then checks again. Each result pairs the status with
 * the permission type that was actually evaluated.
 */
using Android.OS;
using Component.Permission.Abstractions;
using Component.Permission.Abstractions.Bluetooth;
using Component.Permission.Abstractions.Enums;
using Component.Permission.Maui.Extension;
using Microsoft.Maui.ApplicationModel;
using static Microsoft.Maui.ApplicationModel.Permissions;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace Component.Permission.Maui.Android.Bluetooth
{
    [ExcludeFromCodeCoverage]
    public class BluetoothPermissionManager : IBluetoothPermissionManager
    {
        private readonly IPermissions _permissions;
        private readonly IMainThread _mainThread;

        public BluetoothPermissionManager(IPermissions permissions, IMainThread mainThread)
        {
            _permissions = permissions;
            _mainThread = mainThread;
        }

        public async Task<Tuple<Abstractions.Enums.PermissionStatus, Type>> CheckPermissionStatus()
        {
            // SdkInt against BuildVersionCodes.S means API 31 or newer; the tuple's Type tells the
            // caller which permission class produced the status.
            if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.S)
            {
                return new Tuple<Abstractions.Enums.PermissionStatus, Type>((await _permissions.CheckStatusAsync<BluetoothPermission>()).ToPermissionStatus(), typeof(BluetoothPermission));
            }
            else
            {
                return new Tuple<Abstractions.Enums.PermissionStatus, Type>((await _permissions.CheckStatusAsync<LocationWhenInUse>()).ToPermissionStatus(), typeof(LocationWhenInUse));
            }
        }

        public async Task<Tuple<Abstractions.Enums.PermissionStatus, Type>> RequestPermission()
        {
            Microsoft.Maui.ApplicationModel.PermissionStatus result;

            if (global::Android.OS.Build.VERSION.SdkInt >= global::Android.OS.BuildVersionCodes.S)
            {
                result = await _permissions.CheckStatusAsync<BluetoothPermission>();
                var status = result.ToPermissionStatus();
                if (status != Abstractions.Enums.PermissionStatus.Granted)
                {
                    // The prompt runs on the main thread. The status assigned inside the lambda is
                    // overwritten by the re-check that follows, so the returned value is what
                    // CheckStatusAsync reports after the prompt has finished.
                    await _mainThread.InvokeOnMainThreadAsync(async () =>
                    {
                        var result = await _permissions.RequestAsync<BluetoothPermission>();
                        status = result.ToPermissionStatus();
                    });
                    result = await _permissions.CheckStatusAsync<BluetoothPermission>();
                    status = result.ToPermissionStatus();
                }

                return new Tuple<Abstractions.Enums.PermissionStatus, Type>(status, typeof(BluetoothPermission));

            }
            else
            {
                // Below API 31 the same check, prompt and re-check sequence runs against
                // LocationWhenInUse instead of BluetoothPermission.
                result = await _permissions.CheckStatusAsync<LocationWhenInUse>();
                var status = result.ToPermissionStatus();
                if (status != Abstractions.Enums.PermissionStatus.Granted)
                {
                    await _mainThread.InvokeOnMainThreadAsync(async () =>
                    {
                        var result = await _permissions.RequestAsync<LocationWhenInUse>();
                        status = result.ToPermissionStatus();
                    });
                    result = await _permissions.CheckStatusAsync<LocationWhenInUse>();
                    status = result.ToPermissionStatus();

                }

                return new Tuple<Abstractions.Enums.PermissionStatus, Type>(status, typeof(LocationWhenInUse));
            }
        }
    }
}
