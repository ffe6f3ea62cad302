// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android
{
    /// <summary>
    /// The Android manifest's names.
    /// </summary>
    public static class Manifest
    {
        /// <summary>
        /// Android permission names.
        /// </summary>
        public static class Permission
        {
            public const string BluetoothScan = "android.permission.BLUETOOTH_SCAN";
            public const string BluetoothConnect = "android.permission.BLUETOOTH_CONNECT";
        }
    }
}
