namespace DRALADEX.Maui.Platform.Android.ApplicationLayer.Bluetooth
{
    /// <summary>
    /// Interface to check the device supports google service.
    /// </summary>
    public interface IGooglePlayServicesAvailability
    {
        /// <summary>
        /// Determines whether the device supports Google Play services.
        /// </summary>
        bool IsGooglePlayServicesAvailable();
    }
}
