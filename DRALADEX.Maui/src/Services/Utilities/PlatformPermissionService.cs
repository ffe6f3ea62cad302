using Component.AudioVideoCall.Services.Platform;

namespace DRALADEX.Maui.Services.Utilities
{
    /// <summary>
    /// Sends the user to the app's page of the platform settings, where the permissions are granted.
    /// </summary>
    public class PlatformPermissionService : IPlatformPermissionService
    {
        private readonly PlatformUtility _platformUtility;

        /// <summary>
        /// Opens the settings through the app's platform utility.
        /// </summary>
        public PlatformPermissionService(PlatformUtility platformUtility)
        {
            _platformUtility = platformUtility;
        }

        /// <inheritdoc />
        public int GoToSettingsRequestCode => _platformUtility.GoToSettingsIntentRequestCode;

        /// <inheritdoc />
        public void GoToPlatformPermmsionSettings()
        {
            _platformUtility.GotoPlatformSettings();
        }
    }
}
