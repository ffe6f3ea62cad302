// Stand-in for the Android API (Mono.Android), which exists only in Android builds.
namespace Android.Bluetooth
{
    /// <summary>
    /// The device's Bluetooth radio.
    /// </summary>
    public sealed class BluetoothAdapter : Java.Lang.Object
    {
        /// <summary>
        /// Action of the intent that asks the user to switch Bluetooth on.
        /// </summary>
        public const string ActionRequestEnable = "android.bluetooth.adapter.action.REQUEST_ENABLE";

        private BluetoothAdapter()
        {
        }
    }
}
