namespace Component.AudioVideoCall.Services.Platform
{
    /// <summary>
    /// Manages platform permissions.
    /// </summary>
    public interface IPlatformPermissionService
    {
        /// <summary>
        /// Gets the request code used when going to the platform settings.
        /// </summary>
        int GoToSettingsRequestCode { get; }

        /// <summary>
        /// Go to platform permission settings.
        /// </summary>
        void GoToPlatformPermmsionSettings();
    }
}
