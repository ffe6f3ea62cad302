/*
 * Checks through Google Play's in-app update API whether a newer version of the app can be
 * installed, turning the callback-based lookup into a Task<bool>. Each call creates a new
 * completion source. This object receives the success callback, and a private listener holding
 * that same source receives the failure callback. The result is true only when Play reports an
 * update as available.
 */
using Android.Gms.Tasks;
using Microsoft.Extensions.Logging;
using DRALADEX.Core.Services.RateTheApp;
using Xamarin.Google.Android.Play.Core.AppUpdate;
using Xamarin.Google.Android.Play.Core.Install.Model;

namespace DRALADEX.Maui.Services.RateTheApp;

public class UpdateInfoService : Java.Lang.Object, IUpdateInfoService, IOnSuccessListener
{
    readonly ILogger<UpdateInfoService> _logger;
    const string _logTag = "InAppRating";
    TaskCompletionSource<bool> _tcs;

    public UpdateInfoService(ILogger<UpdateInfoService> logger)
    {
        _logger = logger;
    }

    public Task<bool> IsUpdateAvailable()
    {
        _logger.LogInformation($"{_logTag}: IsUpdateAvailable-Start");
        // The success path reads this field, so a success result completes the source set by the
        // most recent call.
        _tcs = new TaskCompletionSource<bool>();
        var manager = AppUpdateManagerFactory.Create(RTApplication.AppContext);
        // A failed lookup completes the returned task with false.
        manager.GetAppUpdateInfo().AddOnSuccessListener(this).AddOnFailureListener(new FailureListener(_logger, _tcs));
        return _tcs.Task;
    }

    public void OnSuccess(Java.Lang.Object result)
    {
        _logger.LogInformation($"{_logTag}: OnSuccess-Start");

        if (result is not AppUpdateInfo appUpdateInfo)
        {
            _logger.LogInformation($"{_logTag}: OnSuccess but P0 is not AppUpdateInfo, hence failed to check app update availability");
            _tcs.SetResult(false);
        }
        else
        {
            _logger.LogInformation($"{_logTag}: AVAILABLE VERSION CODE, {appUpdateInfo.AvailableVersionCode()}");
            var updateAvailability = appUpdateInfo.UpdateAvailability();
            // Every other availability state, such as no update or an update already in progress,
            // gives false.
            var canUpdate = updateAvailability.Equals(UpdateAvailability.UpdateAvailable);
            _logger.LogInformation($"{_logTag}: UpdateAvailability- {canUpdate}");
            _tcs.SetResult(canUpdate);
        }
    }

    private sealed class FailureListener : Java.Lang.Object, IOnFailureListener
    {
        readonly ILogger _logger;
        /// <summary>
        /// The source is captured when the listener is created, so a failure always completes the
        /// call that registered this listener.
        /// </summary>
        readonly TaskCompletionSource<bool> _tcs;

        public FailureListener(ILogger logger, TaskCompletionSource<bool> tcs)
        {
            _logger = logger;
            _tcs = tcs;
        }

        public void OnFailure(Java.Lang.Exception e)
        {
            _logger.LogInformation($"{_logTag}: OnFailure, failed to check app update availability: {e?.Message}");
            _tcs.TrySetResult(false);
        }
    }
}
