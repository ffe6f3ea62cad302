/*
 * Supplies the Android answers for the shared platform service. These cover device and OS details
 * from Build, clearing notifications, the system clock format, and push-token readiness. Settings
 * navigation is delegated to the platform utility and the Play Services check to
 * DraladexDroidUtility. ClearBadgeCount and ClearAppNotification do nothing on Android.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using DRALADEX.Core.Localization;
using DRALADEX.Core.Models;
using DRALADEX.Core.Services.Managers;
using DRALADEX.Core.Services.Utilities;
using DRALADEX.Core.ViewModels.Utilities;
using Component.Contracts;

using Application = Android.App.Application;

namespace DRALADEX.Maui.Services.Utilities
{
    public class AndroidPlatformService : PlatformServices
    {
        private readonly DraladexDroidUtility _draladexDroidUtility;
        private readonly INotificationTokens _notificationTokens;
        private readonly IPlatformUtility _platformUtility;
        private readonly ILocalizationService _localizationService;

        public AndroidPlatformService(DraladexDroidUtility draladexDroidUtility, INotificationTokens notificationTokens, IPlatformUtility platformUtility, ILocalizationService localizationService)
        {
            _draladexDroidUtility = draladexDroidUtility;
            _notificationTokens = notificationTokens;
            _platformUtility = platformUtility;
            _localizationService = localizationService;
        }

        public override void OpenSettingsPage()
        {
            // Opens this app's details page in system settings through
            // PlatformUtility.GotoPlatformSettings.
            _platformUtility.GotoPlatformSettings();
        }

        public override string GetDeviceName()
        {
            // Manufacturer and model are joined with a single space, the same format
            // DraladexDroidUtility.GetDeviceName uses.
            return Build.Manufacturer + " " + Build.Model;
        }

        public override int GetApiVersion()
        {
            // Build.VERSION.Sdk holds the API level as a string, so "34", for example, becomes 34;
            // a non-numeric value would make Convert throw FormatException.
            return System.Convert.ToInt16(Build.VERSION.Sdk);
        }

        public override void ClearBadgeCount()
        {
            //Not required for Android platforms
        }

        public override void ClearAllAppNotifications()
        {
            var notificationManager = (NotificationManager)Application.Context.ApplicationContext.GetSystemService(Context.NotificationService);
            // Removes every notification this app has posted, including the fitting and async
            // remote-fitting ones, not just one type.
            notificationManager?.CancelAll();
        }

        public override void ClearAppNotification(string attributeName, string attributeValue)
        {
            //Not required for Android platforms
        }

        public override bool IsTimeTwentyFourHourFormat()
        {
            return Android.Text.Format.DateFormat.Is24HourFormat(Application.Context);
        }

        public override Result<bool> CanGenerateDeviceToken()
        {
            var canGenerate = _draladexDroidUtility.IsPlayServicesAvailable();
            // A successful result carries an empty message; the localized error text is attached
            // only when Play Services are unavailable.
            var message = canGenerate == false ? _localizationService.GetLocalizedString(LocalizationKeys.GooglePlayServicesErrorMessage) : string.Empty;
            return new Result<bool>(canGenerate, message);
        }

        public override void GenerateTokens(bool isDeviceTokenResetRequired)
        {
        }

        public override bool AreTokensGenerated()
        {
            // Only DeviceToken is checked; the tokens count as generated as soon as it is
            // non-null.
            return _notificationTokens.DeviceToken != null;
        }
    }
}
