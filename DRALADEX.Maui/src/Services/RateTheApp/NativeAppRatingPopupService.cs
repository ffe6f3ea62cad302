/*
 * Asks Google Play's in-app review API to show the rating dialog and waits until the flow
 * finishes. RequestReview starts a review-info request and registers this object as the completion
 * listener. OnComplete runs once for the request and, if the request succeeds, once more for the
 * launched review flow; forceReturn records which phase is running. The pending task completes
 * with false on a failed request or an exception, and with true once the launch flow completes,
 * whether that flow succeeded or not.
 */
using Android.Gms.Tasks;
using Android.Graphics;
using DRALADEX.Core.Services.AppRating;
using RENBEVIA.Foundation.Logger;
using Xamarin.Google.Android.Play.Core.Review;

namespace DRALADEX.Maui.Services.RateTheApp;

public class NativeAppRatingPopupService : Java.Lang.Object, IOnCompleteListener, INativeAppRatingPopupService
{
    TaskCompletionSource<bool> tcs;
    IReviewManager? manager;
    bool forceReturn;
    Android.Gms.Tasks.Task launchTask;

    public async System.Threading.Tasks.Task RequestReview()
    {
        // A call made while an earlier one is still waiting cancels that earlier awaiter before
        // starting over.
        tcs?.TrySetCanceled();
        tcs = new TaskCompletionSource<bool>();

        manager = ReviewManagerFactory.Create(Microsoft.Maui.ApplicationModel.Platform.AppContext);

        forceReturn = false;

        // Calling this method doesn't necessarily display a review dialog
        var request = manager.RequestReviewFlow();

        request.AddOnCompleteListener(this);
        await tcs.Task;

        DisposeRequest(request);
    }

    public void OnComplete(Android.Gms.Tasks.Task task)
    {
        if (!task.IsSuccessful || forceReturn)
        {
            tcs.TrySetResult(forceReturn);
            Dispose();
        }
        else
        {
            try
            {
                var reviewInfo = (ReviewInfo)task.GetResult(Java.Lang.Class.FromType(typeof(ReviewInfo)));
                forceReturn = true;
                launchTask = manager.LaunchReviewFlow(Microsoft.Maui.ApplicationModel.Platform.CurrentActivity, reviewInfo);
                launchTask.AddOnCompleteListener(this);
            }
            catch (System.Exception ex)
            {
                Log.Exception(ex);
                tcs.TrySetResult(false);
            }
        }
    }

    public void Dispose()
    {
        launchTask?.Dispose();
    }

    void DisposeRequest(Android.Gms.Tasks.Task request)
    {
        manager.Dispose();
        request.Dispose();
    }
}
