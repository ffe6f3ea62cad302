// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Provider
{
    /// <summary>
    /// The system settings.
    /// </summary>
    public static class Settings
    {
        /// <summary>
        /// Shows the Bluetooth settings.
        /// </summary>
        public const string ActionBluetoothSettings = "android.settings.BLUETOOTH_SETTINGS";

        /// <summary>
        /// Shows the wireless network settings (Wi-Fi, mobile data, flight mode).
        /// </summary>
        public const string ActionWirelessSettings = "android.settings.WIRELESS_SETTINGS";
    }
}
