/*
 * Handles the location prerequisites for Bluetooth discovery on Android and shows the dialogs that
 * go with them. Below API 31 it checks and requests location permission through MAUI Permissions
 * and the permission view-model utility. It reads or requests the location-service setting through
 * the Google location-settings manager: subscribe to its event, connect, await a
 * TaskCompletionSource that the handler completes, then disconnect and unsubscribe. When the
 * settings API needs a resolution, the system dialog is started and a background task waits for
 * MainActivity's OnLocationStatusResultChange result. Three completion-source fields are shared
 * between these methods, their event handlers and cancellation callbacks; all are completed with
 * TrySetResult, so the first outcome wins. The class also shows the hearing-system reboot dialog
 * and records Google Play Services availability.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content;
using Android.Gms.Common;
using Android.Gms.Common.Apis;
using Android.Gms.Location;
using Android.OS;
using DRALADEX.Maui.ApplicationLayer.Managers;
using DRALADEX.Maui.ApplicationLayer.Utilities;
using Component.Branding.Abstractions;
using Component.Branding.Abstractions.Constants;
using Component.Branding.Abstractions.Enums;
using IBrandingService = Component.Branding.Abstractions.IBrandingService;
using Component.Contracts;
using DRALADEX.Core.Localization;
using DRALADEX.Core.Services.Notifications;
using DRALADEX.Core.Services.Utilities;
using DRALADEX.Core.ViewModels.Permission;
using DRALADEX.Core.ViewModels.Utilities;
using Microsoft.Maui.ApplicationModel;
using RENBEVIA.Foundation.Logger;
using PermissionStatus = Component.Permission.Abstractions.Enums.PermissionStatus;

namespace DRALADEX.Maui.Platform.Android.ApplicationLayer.Bluetooth
{
    public class BluetoothDiscoveryService : IBluetoothDiscoveryService, IGooglePlayServicesAvailability
    {
        /// <summary>
        /// Request code passed to StartResolutionForResult for the location-settings resolution
        /// dialog.
        /// </summary>
        public const int EnableLocationRequestCode = 1;
        /// <summary>
        /// Milliseconds WaitForUserResponse waits for the user to answer the resolution dialog.
        /// </summary>
        private const int UserResponseTimeout = 30000;

        private readonly IGoogleLocationApiClientManager _googleLocationApiClientManager;
        private readonly IPlatformUtility _platformUtility;
        private readonly INotificationHelper _notificationHelper;
        private readonly ILocalizationService _localizationService;
        private readonly IRegulatoryDataTrackingService _regulatoryDataTrackingService;
        private readonly IBrandingService _brandingService;
        private readonly IPermissionViewModelUtility _permissionViewModelUtility;

        /// <summary>
        /// Created by WaitForUserResponse and completed by LocationStatusResultChanged with the
        /// activity result.
        /// </summary>
        private TaskCompletionSource<Result> _getUserResultTaskCompletionSource;
        /// <summary>
        /// Used only by IsLocationAlreadyEnabled. It is completed by the status event or the
        /// 5-second timeout, then reset to null.
        /// </summary>
        private TaskCompletionSource<bool> _getLocationEnabledStatusTaskCompletionSource;
        /// <summary>
        /// Used by RequestToEnableLocationServices. It is completed by the settings result handler,
        /// by WaitForUserResponse, or with false by the cancellation action.
        /// </summary>
        private TaskCompletionSource<bool> _requestLocationEnabledStatusTaskCompletionSource;

        // Keyname for the image dialog content, illustrating how to reboot the hearing aids.
        private const string IconNameForShowImageDialog = "illustration_open_hearing_aids";

        // Keyname for the image dialog content, illustrating how to reboot the hearing aids on the Vibe apps.
        private const string IconNameForShowImageDialogInVibe = "Illustration_Open_hearing_aids_vibe";

        public bool ShouldShowRebootHearingSystemNotification { get; set; } = true;

        /// <summary>
        /// Set only when a request returns DeniedNeverAskAgain and never cleared here, so callers
        /// can switch to the settings alert instead of prompting again.
        /// </summary>
        public bool UserRequestedNotToAskForLocationPermissionsAgain { get; private set; }

        /// <summary>
        /// A simple boolean property indicating whether location is enabled.
        /// </summary>
        private bool LocationIsEnabled { get; set; }

        public BluetoothDiscoveryService(IGoogleLocationApiClientManager googleLocationApiClientManager,
                                                         IPlatformUtility platformUtility,
                                                         INotificationHelper notificationHelper,
                                                         ILocalizationService localizationService,
                                                         IRegulatoryDataTrackingService regulatoryDataTrackingService,
                                                         IBrandingService brandingService,
                                                         IPermissionViewModelUtility permissionViewModelUtility)
        {
            _googleLocationApiClientManager = googleLocationApiClientManager;
            _platformUtility = platformUtility;
            _regulatoryDataTrackingService = regulatoryDataTrackingService;
            _notificationHelper = notificationHelper;
            _localizationService = localizationService;
            _brandingService = brandingService;
            _permissionViewModelUtility = permissionViewModelUtility;
        }

        /// <summary>
        /// Returns early on API 31+. Otherwise it checks, prompts only when not granted, and checks
        /// again, so the value returned reflects the user's answer rather than the request's
        /// status.
        /// </summary>
        public async Task<bool> IsLocationPermissionGranted(CancellationToken cancellationToken)
        {
            if ((int)Build.VERSION.SdkInt >= 31)
            {
                // Don't need location permission on Android API level 31 and above
                return true;
            }

            var locationPermissionStatus = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
            if (locationPermissionStatus != Microsoft.Maui.ApplicationModel.PermissionStatus.Granted)
            {
                await RequestLocationPermission(CancellationToken.None);
            }

            // Re-read after the prompt because the request's own return value is not used here.
            locationPermissionStatus = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
            return locationPermissionStatus == Microsoft.Maui.ApplicationModel.PermissionStatus.Granted;
        }

        public async Task<PermissionStatus> RequestLocationPermission(CancellationToken cancellationToken)
        {
            try
            {
                var permission = await _permissionViewModelUtility.RequestPermission(Component.Permission.Abstractions.Enums.PermissionType.Location, false, new TaskCompletionSource<bool>());
                // Remembered so later flows know a further prompt would not be shown.
                if (permission.Status == PermissionStatus.DeniedNeverAskAgain)
                {
                    UserRequestedNotToAskForLocationPermissionsAgain = true;
                }

                return permission.Status;
            }
            catch (Exception exception)
            {
                // Any failure in the request is reported as Denied rather than propagated.
                Log.Exception(exception);
                return PermissionStatus.Denied;
            }
        }


        /// <summary>
        /// This Alert is displayed when the user tries to do a search and the LocationPermission has not been granted.
        /// </summary>
        public async Task DisplayLocationPermissionNotGrantedAlert()
        {
            var dialog = _notificationHelper.CreateDialogBuilder()
                                        .WithLocalizedMessage(LocalizationKeys.LocationPermissionNotGranted)
                                        .WithLocalizedTitle(LocalizationKeys.LocationPermissionNotGrantedTitle)
                                        .WithIconName("connexx_warning")
                                        .Build();

            await _notificationHelper.ShowConfirmDialog(dialog);
        }

        public async Task DisplayUserToEnableLocationPermissionInSettingsAlert()
        {
            var dialog = _notificationHelper.CreateDialogBuilder()
                                        .WithLocalizedMessage(LocalizationKeys.LocationPermissionDoNotAskAgain)
                                        .WithLocalizedTitle(LocalizationKeys.LocationPermissionDoNotAskAgainTitle)
                                        .WithIconName("connexx_warning")
                                        .Build();

            // The settings page opens only after this awaited dialog call completes, so it does
            // not appear over the dialog.
            await _notificationHelper.ShowConfirmDialogAndWait(dialog);
            _platformUtility.GotoPlatformSettings();
        }

        /// <summary>
        /// Tells whether the location service is enabled.
        /// </summary>
        public async Task<bool> IsLocationServiceEnabled(CancellationToken cancellationToken)
        {
            // API 31+ does not need the location service for Bluetooth scanning, so the check is
            // skipped.
            if ((int)Build.VERSION.SdkInt >= 31)
            {
                // Don't need location service enabled on Android API level 31 and above
                return true;
            }

            // The settings check below relies on Google Play Services. Without them the
            // precondition is treated as met instead of blocking discovery.
            if (!IsGooglePlayServicesAvailable())
            {
                Log.Message("Device does not support Google Play Services, just assume all preconditions are fulfilled");
                return true;
            }

            return await IsLocationAlreadyEnabled(cancellationToken);
        }

        /// <summary>
        /// Asks the settings API and, if needed, the user to turn location on. Any exception yields
        /// false.
        /// </summary>
        public async Task<bool> RequestToEnableLocationServices(CancellationToken cancellationToken)
        {
            try
            {
                _requestLocationEnabledStatusTaskCompletionSource = new TaskCompletionSource<bool>();
                // Cancellation resolves the wait with false through the shared cancellation
                // action.
                await using var registration = cancellationToken.Register(OnGetLocationEnabledStatusCancelled());
                // Subscribed before connecting so the first result cannot arrive unheard.
                _googleLocationApiClientManager.LocationStatusResultEventHandler += OnLocationRequestResultReceived;
                _googleLocationApiClientManager.ConnectToLocationStatusApi();
                // May wait through the resolution dialog started in
                // OnLocationRequestResultReceived.
                bool result = await _requestLocationEnabledStatusTaskCompletionSource.Task;
                _googleLocationApiClientManager.DisconnectToLocationStatusApi();
                _googleLocationApiClientManager.LocationStatusResultEventHandler -= OnLocationRequestResultReceived;
                Log.Message(LocationIsEnabled ? "Location is enabled." : "Location is not enabled.");

                return result;
            }
            catch (Exception exception)
            {
                Log.Exception(exception);
                return false;
            }
        }

        private void OnLocationRequestResultReceived(object sender, CustomEventArguments args)
        {
            // A missing status is ignored and leaves the wait pending until cancellation or a
            // later result.
            var status = args?.LocationSettingsResult?.Status;
            if (status == null)
            {
                return;
            }

            switch (status.StatusCode)
            {
                case CommonStatusCodes.Success:
                    _requestLocationEnabledStatusTaskCompletionSource?.TrySetResult(true);
                    break;

                // The user must decide in a system dialog whose result reaches MainActivity. The
                // waiting runs on a background task so this handler returns at once, and that task
                // completes the pending request within 30 seconds.
                case CommonStatusCodes.ResolutionRequired:
                    status.StartResolutionForResult(Microsoft.Maui.ApplicationModel.Platform.CurrentActivity,
                                                    EnableLocationRequestCode);
                    Task.Run(async () =>
                    {
                        await WaitForUserResponse(new CancellationTokenSource(UserResponseTimeout).Token);
                    });
                    break;

                // Any other status code counts as not enabled.
                default:
                    _requestLocationEnabledStatusTaskCompletionSource?.TrySetResult(false);
                    break;
            }
        }

        /// <summary>
        /// This Alert is displayed when the user tries to enable Geolocation, but the geolocation permission has not been granted.
        /// </summary>
        public async Task DisplayLocationServicesRequiredAlert()
        {
            var dialog = _notificationHelper.CreateDialogBuilder()
                                            .WithLocalizedMessage(LocalizationKeys.EnableLocation)
                                            .WithLocalizedTitle(LocalizationKeys.EnableLocationTitle)
                                            .Build();

            await _notificationHelper.ShowConfirmDialogAndWait(dialog);
        }

        public async Task DisplayLocationServicesNotEnabledAlert()
        {
            var dialog = _notificationHelper.CreateDialogBuilder()
                                       .WithLocalizedMessage(LocalizationKeys.LocationServicesNotEnabled)
                                       .WithLocalizedTitle(LocalizationKeys.LocationServicesNotEnabledTitle)
                                       .Build();

            await _notificationHelper.ShowConfirmDialog(dialog);
        }

        /// <summary>
        /// Each call also records the availability via TrackGooglePlayServicesEvent, so repeated
        /// checks produce repeated tracking entries.
        /// </summary>
        public bool IsGooglePlayServicesAvailable()
        {
            var apiAvailability = GoogleApiAvailability.Instance;
            var result = apiAvailability.IsGooglePlayServicesAvailable(global::Android.App.Application.Context);

            bool googlePlayServiceAvailable = result == ConnectionResult.Success;
            Log.Message(googlePlayServiceAvailable ? "Google Api available" : $"Google Api not available: {result}");

            TrackGooglePlayServicesEvent(googlePlayServiceAvailable);

            return googlePlayServiceAvailable;
        }

        #region Private
        /// <summary>
        /// Reads the current location-service state once. If no status arrives within 5 seconds,
        /// the timeout callback resolves the wait as enabled.
        /// </summary>
        private async Task<bool> IsLocationAlreadyEnabled(CancellationToken cancellationToken)
        {
            CancellationTokenRegistration timeoutRegistration = default;
            CancellationTokenRegistration registration = default;
            try
            {
                _getLocationEnabledStatusTaskCompletionSource = new TaskCompletionSource<bool>();
                var timeoutCancelTokenSource = new CancellationTokenSource(TimeSpan.FromMilliseconds(5000));
                timeoutRegistration = timeoutCancelTokenSource.Token.Register(() =>
                                                           {
                                                               Log.Message("Request did not return, so we assume it is granted - be aware that this is error-prone");
                                                               _getLocationEnabledStatusTaskCompletionSource?.TrySetResult(true);
                                                           });

                registration = cancellationToken.Register(OnGetLocationEnabledStatusCancelled());
                _googleLocationApiClientManager.LocationStatusResultEventHandler += OnLocationStatusResultReceived;
                _googleLocationApiClientManager.ConnectToLocationStatusApi();
                // Stored in LocationIsEnabled as well as returned.
                LocationIsEnabled = await _getLocationEnabledStatusTaskCompletionSource.Task;
                _googleLocationApiClientManager.DisconnectToLocationStatusApi();
                _googleLocationApiClientManager.LocationStatusResultEventHandler -= OnLocationStatusResultReceived;
                // Cleared so a late status event or timeout finds no source to complete.
                _getLocationEnabledStatusTaskCompletionSource = null;

                Log.Message(LocationIsEnabled ? "Location is enabled." : "Location is not enabled.");

                return LocationIsEnabled;
            }
            catch (OperationCanceledException operationCanceledException)
            {
                Log.Exception(operationCanceledException);
                return true;
            }
            catch (Exception exception)
            {
                Log.Exception(exception);
                return false;
            }
            finally
            {
                // Disposed in finally so neither callback can fire into a later call once this one
                // has returned.
                registration.Dispose();
                timeoutRegistration.Dispose();
            }
        }

        private void OnLocationStatusResultReceived(object sender, CustomEventArguments args)
        {
            var status = args?.LocationSettingsResult?.Status;
            if (status == null)
            {
                return;
            }

            // Success means enabled; every other status code means not enabled.
            _getLocationEnabledStatusTaskCompletionSource?.TrySetResult(status.StatusCode == CommonStatusCodes.Success);
        }

        /// <summary>
        /// Returns a new delegate on each call. It resolves only the request completion source,
        /// with false.
        /// </summary>
        private Action OnGetLocationEnabledStatusCancelled()
        {
            return () =>
                   {
                       Log.Error("Getting Location enabled status was cancelled.");
                       _requestLocationEnabledStatusTaskCompletionSource?.TrySetResult(false);
                   };
        }

        /// <summary>
        /// Waits for MainActivity to report the resolution dialog's result and converts it into the
        /// request's outcome.
        /// </summary>
        private async Task WaitForUserResponse(CancellationToken cancellationToken)
        {
            if (Microsoft.Maui.ApplicationModel.Platform.CurrentActivity is MainActivity currentMainActivity)
            {
                _getUserResultTaskCompletionSource = new TaskCompletionSource<Result>();
                currentMainActivity.OnLocationStatusResultChange += LocationStatusResultChanged;
                await using var registration = cancellationToken.Register(OnGetLocationEnabledStatusCancelled());
                Result result = await _getUserResultTaskCompletionSource.Task;
                // Only Result.Ok counts as the user enabling location.
                _requestLocationEnabledStatusTaskCompletionSource?.TrySetResult(result == Result.Ok);
            }
            else
            {
                // Without MainActivity the dialog result cannot be observed, so the request fails.
                _requestLocationEnabledStatusTaskCompletionSource?.TrySetResult(false);
            }
        }

        private void LocationStatusResultChanged(object sender, Result e)
        {
            Log.Message("User result is " + e.ToString());
            // Repeated results after the first are ignored by TrySetResult.
            _getUserResultTaskCompletionSource?.TrySetResult(e);
        }
        #endregion Private

        #region IBluetoothDiscoveryService
        /// <summary>Shows a dialog asking the user to reboot the hearing system.</summary>
        /// <returns>True once the dialog has been shown.</returns>
        public async Task<bool> RequestUserToRebootHearingSystem()
        {
            // The Vibe illustration is used when the VibeLogin feature is enabled, and the default
            // illustration otherwise. Both paths show the same localized text and return true.
            if (await _brandingService.GetFeatureStatus(ToggleFeatureConstantKeys.VibeLogin) == FeatureStatus.Enabled)
            {
                await _notificationHelper.ShowImageDialog(_localizationService.GetLocalizedString(LocalizationKeys.AndroidBluetoothPageRebootHi),
                                                     IconNameForShowImageDialogInVibe);

                return true;
            }

            await _notificationHelper.ShowImageDialog(_localizationService.GetLocalizedString(LocalizationKeys.AndroidBluetoothPageRebootHi),
                                                         IconNameForShowImageDialog);
            return true;
        }

        private void TrackGooglePlayServicesEvent(bool googlePlayServiceAvailable)
        {
            // Logged under "Setup Selection" with the value "Available" or "Unavailable".
            _regulatoryDataTrackingService.TrackRegulatoryData("Setup Selection",
                                                                          new Dictionary<string, string>
                                                                          {
                                                                              ["Google Play Services"] = googlePlayServiceAvailable ?
                                                                                  "Available" :
                                                                                  "Unavailable"
                                                                          });
        }
        #endregion IBluetoothDiscoveryService
    }
}
