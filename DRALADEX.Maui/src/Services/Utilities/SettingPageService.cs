using Android.Content;
using Android.Provider;
using Component.HaDataProvider.Services;

namespace DRALADEX.Maui.Services.Utilities
{
    /// <summary>
    /// Opens the system's Bluetooth or network settings, where the user switches the service back on.
    /// </summary>
    public class SettingPageService : ISettingPageService
    {
        /// <inheritdoc />
        public void OpenBluetoothSettingPage()
        {
            OpenSettings(Settings.ActionBluetoothSettings);
        }

        /// <inheritdoc />
        public void OpenInternetSettingPage()
        {
            OpenSettings(Settings.ActionWirelessSettings);
        }

        private static void OpenSettings(string action)
        {
            Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.StartActivity(new Intent(action));
        }
    }
}
