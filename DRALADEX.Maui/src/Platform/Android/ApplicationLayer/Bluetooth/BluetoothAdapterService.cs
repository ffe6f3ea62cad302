/*
 * Android implementation of the Bluetooth adapter checks. Whether Bluetooth is on is read from
 * IAdapter under a 30-second token. To ask the user to turn it on, the code launches the system
 * ACTION_REQUEST_ENABLE intent from MainActivity and awaits a TaskCompletionSource. That source is
 * completed either by MainActivity's UserRespondedToBluetoothRequest event or, on cancellation, by
 * a fresh synchronous check of the adapter. The field holding the completion source is shared
 * between the request method and the event handler.
 */
using DRALADEX.Core.Localization;
using DRALADEX.Core.Services.BluetoothLE;
using DRALADEX.Core.Services.DBManager.FoundationDB.FoundationConfigurationDB;
using DRALADEX.Core.Services.Notifications;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using Component.Contracts;

namespace DRALADEX.Maui.Platform.Android.ApplicationLayer.Bluetooth
{
    internal class BluetoothAdapterService : BluetoothAdapterServiceBase
    {
        /// <summary>
        /// Passed to StartActivityForResult so the activity can tell this request's result apart
        /// from others.
        /// </summary>
        public const int EnableBluetoothRequestCode = 100;

        private readonly IAdapter _adapter;
        private TaskCompletionSource<bool> _getUserResultTaskCompletionSource;

        public BluetoothAdapterService(IAdapter adapter,
                                       INotificationHelper notificationHelper,
                                       IConfigurationService configurationService,
                                       IFoundationConfigurationManager foundationConfigurationManager)
            : base(adapter, notificationHelper, configurationService, foundationConfigurationManager)
        {
            _adapter = adapter;
        }

        protected override async Task<bool> IsBluetoothEnabledNative()
        {
            // 30000 ms bound on how long the adapter query may run.
            using var bluetoothEnabledCancellationTokenSource = new CancellationTokenSource(30000);
            return await _adapter.IsBluetoothTurnedOnAsync(bluetoothEnabledCancellationTokenSource.Token);
        }

        private bool IsBluetoothEnabledSync()
        {
            // Blocks the calling thread until the async check finishes; it is used from the
            // cancellation callback, which cannot await.
            return IsBluetoothEnabled().GetAwaiter().GetResult();
        }

        protected override async Task<bool> RequestTheUserToEnableBluetoothNative(CancellationToken cancellationToken)
        {
            // A default token can never cancel, so a 30-second token is substituted; without it
            // the wait below could hang forever if no response event arrives.
            if (cancellationToken.Equals(default))
            {
                cancellationToken = new CancellationTokenSource(30000).Token;
            }

            // Already on, so no system prompt is shown.
            if (await IsBluetoothEnabled())
            {
                return true;
            }

            var currentActivity = Microsoft.Maui.ApplicationModel.Platform.CurrentActivity;
            // Only MainActivity raises the response event, so without it no answer could ever
            // arrive.
            if (currentActivity is not MainActivity currentMainActivity)
            {
                return false;
            }

            // Subscribed before the intent starts so a fast response is not missed.
            currentMainActivity.UserRespondedToBluetoothRequest += OnUserRespondedToBluetoothRequest;

            _getUserResultTaskCompletionSource = new TaskCompletionSource<bool>();
            // On cancellation the result is the adapter's real state at that moment, not a fixed
            // false.
            await using var registration = cancellationToken.Register(() => _getUserResultTaskCompletionSource.TrySetResult(IsBluetoothEnabledSync()));
            var requestBluetoothEnabledIntent = new global::Android.Content.Intent(
                         global::Android.Bluetooth.BluetoothAdapter.ActionRequestEnable);
            Microsoft.Maui.ApplicationModel.Platform.CurrentActivity.StartActivityForResult(requestBluetoothEnabledIntent, EnableBluetoothRequestCode);
            // Completes with whichever comes first, the user's response or cancellation;
            // TrySetResult ignores any later outcome.
            bool result = await _getUserResultTaskCompletionSource.Task;
            currentMainActivity.UserRespondedToBluetoothRequest -= OnUserRespondedToBluetoothRequest;

            return result;
        }

        private void OnUserRespondedToBluetoothRequest(object sender, BluetoothAdapterState bluetoothState)
        {
            // Only the On state counts as success; every other adapter state yields false.
            _getUserResultTaskCompletionSource?.TrySetResult(bluetoothState == BluetoothAdapterState.On);
        }
    }
}
