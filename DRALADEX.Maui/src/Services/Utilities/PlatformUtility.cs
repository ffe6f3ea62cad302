/*
 * Opens the system app-details settings screen for this package from the current activity. It uses
 * StartActivityForResult with a settable request code, so the activity's result callback can
 * recognise the return from settings.
 */
using Android.Content;
using Android.Net;
using Microsoft.Maui.ApplicationModel;
using DRALADEX.Core.ViewModels.Utilities;

namespace DRALADEX.Maui.Services.Utilities
{
    public class PlatformUtility : IPlatformUtility
    {
        public int GoToSettingsIntentRequestCode { get; set; } = 32; // Some unique number

        public void GotoPlatformSettings()
        {
            Context context = RTApplication.AppInstance as Context;
            Intent intent = new Intent();
            intent.SetAction("android.settings.APPLICATION_DETAILS_SETTINGS");
            Android.Net.Uri uri = Android.Net.Uri.FromParts("package", (context as Context).PackageName, null);
            intent.SetData(uri);
            Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.StartActivityForResult(intent, GoToSettingsIntentRequestCode);
        }
    }
}
