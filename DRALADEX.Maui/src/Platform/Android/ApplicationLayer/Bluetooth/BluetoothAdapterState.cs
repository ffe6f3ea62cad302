namespace DRALADEX.Maui.Platform.Android.ApplicationLayer.Bluetooth
{
    /// <summary>
    /// The different available enums for bluetoothadapter state representation.
    /// </summary>
    public enum BluetoothAdapterState
    {
        /// <summary>
        /// On is the first member, so a default BluetoothAdapterState value is On.
        /// </summary>
        On,
        Off
    }
}
