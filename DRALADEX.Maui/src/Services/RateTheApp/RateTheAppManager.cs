/*
 * Opens this app's Play Store listing from the current activity. It first tries the store's
 * market-scheme URI and, if no activity can handle that, falls back to the web listing. The work
 * finishes synchronously and the method returns a completed task.
 */
using Android.Content;
using DRALADEX.Core.Services.RateTheApp;

namespace DRALADEX.Maui.Services.RateTheApp;

public class RateTheAppManager : IRateTheAppManager
{
    const string PlayStoreAddress = "market://details?id=";
    const string HardCodedPlayStoreAddress = "http://play.google.com/store/apps/details?id=";

    public Task LaunchStore()
    {
        var context = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;
        var uri = Android.Net.Uri.Parse(PlayStoreAddress + context.PackageName);
        var intent = new Intent(Intent.ActionView, uri);
        intent.AddFlags(ActivityFlags.ClearWhenTaskReset | ActivityFlags.NoHistory | ActivityFlags.MultipleTask);
        try
        {
            context.StartActivity(intent);
        }
        catch (ActivityNotFoundException e)
        {
            Console.WriteLine("ActivityNotFoundException in LaunchMarket" + e.Message);
            // The fallback intent is started without flags and without its own catch, so a second
            // ActivityNotFoundException propagates to the caller.
            context.StartActivity(new Intent(Intent.ActionView, Android.Net.Uri.Parse(HardCodedPlayStoreAddress + context.PackageName)));
        }

        return Task.CompletedTask;
    }
}
