using System.Collections.Generic;
using Android;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Maui.ApplicationModel;
using System.Linq;

namespace Component.Permission.Maui.Android.Bluetooth
{
    [ExcludeFromCodeCoverage]
    public class BluetoothPermission : Microsoft.Maui.ApplicationModel.Permissions.BasePlatformPermission
    {
#if ANDROID
        public override (string androidPermission, bool isRuntime)[] RequiredPermissions
#else
        public (string androidPermission, bool isRuntime)[] RequiredPermissions
#endif
        {
            get
            {
                // From API 31 on, Android uses the split BLUETOOTH_SCAN and BLUETOOTH_CONNECT
                // runtime permissions.
                if (System.OperatingSystem.IsAndroidVersionAtLeast(31))
                {
                    return new List<(string androidPermission, bool isRuntime)>
                    {
                    (global::Android.Manifest.Permission.BluetoothScan, true),
                    (global::Android.Manifest.Permission.BluetoothConnect, true),
                    }.ToArray();
                }
                else
                {
                    // Before API 31 the older permissions are listed with isRuntime true as well.
                    return new List<(string androidPermission, bool isRuntime)>
                    {
                    ("android.permission.BLUETOOTH", true),
                    ("android.permission.BLUETOOTH_ADMIN", true),
                    }.ToArray();
                }

            }

        }
    }
}
