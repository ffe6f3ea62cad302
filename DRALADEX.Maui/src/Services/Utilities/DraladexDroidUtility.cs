/*
 * Reads Android system state for the app: device name, OS release and Play Services availability.
 * It also reports whether the app's process is running or in the background, judged from the
 * activity manager's list of running processes matched against the package name.
 */
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.OS;
using Component.Telecare.Chat.Services.Interfaces;
using Java.Lang;

namespace DRALADEX.Maui.Services.Utilities;

public class DraladexDroidUtility
{
    public string GetDeviceName()
    {
        return Build.Manufacturer + " " + Build.Model;
    }

    public string GetOsVersion()
    {
        return Build.VERSION.Release;
    }

    public bool IsAppMovedToBackground()
    {
        var activityManager = (ActivityManager)RTApplication.AppInstance.GetSystemService(Context.ActivityService);
        var runningAppProcesses = activityManager?.RunningAppProcesses;
        if (runningAppProcesses == null)
        {
            // When there is no process list to inspect, the app is treated as being in the
            // background.
            return true;
        }

        foreach (var processInfo in runningAppProcesses)
        {
            if (processInfo.Importance == Importance.Background ||
                processInfo.Importance == Importance.TopSleepingPre28 ||
                processInfo.Importance == Importance.TopSleeping)
            {
                // Only the main process can match, because its name equals the package name; if
                // that process is missing from the list, the method returns false.
                if (processInfo.ProcessName.Equals(RTApplication.AppInstance.PackageName))
                {
                    return true;
                }
            }
        }

        return false;
    }

    public bool IsPlayServicesAvailable()
    {
        var status = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(RTApplication.AppInstance);
        // Any status other than Success counts as unavailable, including statuses the user could
        // resolve by updating Play Services.
        return status == ConnectionResult.Success;
    }

    public bool IsAppRunning()
    {
        var activityManager = (ActivityManager)RTApplication.AppInstance.GetSystemService(Context.ActivityService);
        var runningAppProcesses = activityManager.RunningAppProcesses;

        if (runningAppProcesses != null)
        {
            foreach (var processInfo in runningAppProcesses)
            {
                if (processInfo.ProcessName.Equals(RTApplication.AppInstance.PackageName))
                {
                    return true;
                }
            }
        }

        return false;
    }
}
