/*
 * Manages motion (activity) detection for the connected hearing system and keeps a FeatureStatus
 * that is saved to configuration on every change. The constructor restores the saved status in the
 * background. If that status is unknown, the constructor marks it Unsupported when the connected
 * master side cannot write motion information, and otherwise takes it from a glue flag. The same
 * capability check runs again on each hearing-system change. StartAsync checks support on every
 * side, makes sure permission is granted, then starts detection with a timeout. StopAsync stops
 * detection with a shorter timeout. Both set the status from the result. While the status is
 * Unsupported, StartAsync, StopAsync and RequestMotionDetectionPermission return false at once.
 */
using Component.Branding.Abstractions.Enums;
using Component.Contracts.Models;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using DRALADEX.Sidebar.Contracts;
using DRALADEX.Sidebar.Enums;
using DRALADEX.Sidebar.Glue;
using RENBEVIA.Foundation.ActivityDetection.Abstractions.Models;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using RENBEVIA.Foundation.ActivityDetection.Abstractions;
using Microsoft.Maui.ApplicationModel;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.TaskExtension;
namespace DRALADEX.Sidebar.Services
{
    public class MotionDetectionService : IMotionDetectionService
    {
        /// <summary>
        /// Timeouts are in milliseconds: 5 s to stop, and 10 s each to start and to request
        /// permission.
        /// </summary>
        private const int StopActivityDetectionTimeOut = 5000;
        private const int StartActivityDetectionTimeOut = 10000;
        private const int RequestPermissionTimeOut = 10000;
        private readonly IActivityDetectionService _activityDetectionService;
        private readonly IHearingSystemProvider _hearingSystemProvider;
        private readonly IConfigurationService _configurationService;
        private readonly ILogger<MotionDetectionService> _logger;
        private readonly ITaskService _taskService;
        private FeatureStatus _state;

        public FeatureStatus State
        {
            get => _state;

            set
            {
                // Assigning the same value is ignored, so repeated assignments cause no log entry
                // and no configuration write.
                if (_state == value)
                {
                    return;
                }

                _logger.LogInformation($"State changing from {_state} to {value}.");
                _state = value;
                // The setter is synchronous and does not await this write, so it returns before
                // the value is saved.
                _configurationService.SetConfiguration(Contracts.ConfigurationKeys.MotionDetectionState, _state).AsFireAndForget();
            }
        }

        public MotionDetectionService(IActivityDetectionService activityDetectionService,
            IHearingSystemProvider hearingSystemProvider,
            IConfigurationService configurationService,
            IConfigurationManagerGlue configurationManagerGlue,
            ILogger<MotionDetectionService> logger,
            ITaskService taskService)
        {
            _activityDetectionService = activityDetectionService;
            _hearingSystemProvider = hearingSystemProvider;
            _configurationService = configurationService;
            _taskService = taskService;
            _logger = logger;
            // The constructor does not wait for this work, so State can still hold its initial
            // value right after construction.
            _taskService.Run(async () =>
            {
                var state = await _configurationService.GetConfiguration<FeatureStatus>(Contracts.ConfigurationKeys.MotionDetectionState);
                // Assigning through the property saves the restored value back only if it differs
                // from the current field.
                State = state;
                // The status is worked out afresh only when the restored value counts as unknown.
                if (State.IsUnknown())
                {
                    // When disconnected, the capability check is skipped and the status comes from
                    // the glue flag alone.
                    if (_hearingSystemProvider.BluetoothConnected())
                    {
                        if (!await _hearingSystemProvider.BleHearingSystem.Motion().CanWriteInformationAsync(_hearingSystemProvider.MasterSide, CancellationToken.None))
                        {
                            State = FeatureStatus.Unsupported;
                            return;
                        }
                    }

                    // For example, IsAadEnabled true gives Enabled and false gives Disabled.
                    State = configurationManagerGlue.IsAadEnabled
                        ? FeatureStatus.Enabled
                        : FeatureStatus.Disabled;
                }
            });

            _hearingSystemProvider.BleHearingSystemChanged += OnHearingSystemChanged;

            _activityDetectionService.ErrorOccurred += OnActivityDetectionErrorOccurred;
            _activityDetectionService.MotionInformationChanged += OnActivityDetectionMotionInformationChanged;
        }

        /// <summary>
        /// This is an async void event handler, so the try/catch keeps a failing capability check
        /// from escaping it. It can only downgrade the status to Unsupported, never restore
        /// support.
        /// </summary>
        private async void OnHearingSystemChanged(object? sender, BleHearingSystemChangedEventArgs e)
        {
            try
            {
                if (_hearingSystemProvider.BluetoothConnected())
                {
                    if (!await _hearingSystemProvider.BleHearingSystem.Motion().CanWriteInformationAsync(_hearingSystemProvider.MasterSide, CancellationToken.None))
                    {
                        State = FeatureStatus.Unsupported;
                    }
                }
            }
            catch (Exception exception)
            {
                _logger.LogError(exception, $"Error checking motion detection support on hearing system change.");
            }
        }
        public async Task<bool> IsMotionDetectionPermissionGranted()
        {
            // An Unknown status answers false without asking the platform for the permission.
            if (State == FeatureStatus.Unknown)
            {
                return false;
            }

            var isPermissionGranted = await _activityDetectionService.GetPermissionStatusAsync() == PermissionStatus.Granted;
            if (!isPermissionGranted)
            {
                // A denied permission downgrades the status to Disabled, which is also saved.
                State = FeatureStatus.Disabled;
            }

            return isPermissionGranted;
        }

        public async Task<bool> StartAsync()
        {
            if (State == FeatureStatus.Unsupported)
            {
                return false;
            }

            // IsSupported sets the status to Unsupported itself when any side lacks the
            // capability.
            if (!await IsSupported(CancellationToken.None))
            {
                return false;
            }

            if (!await IsMotionDetectionPermissionGranted())
            {
                _logger.LogWarning($"Permission not granted yet.");
                // A refused or timed-out request ends the start with false.
                // RequestMotionDetectionPermission has already set Disabled.
                if (!await RequestMotionDetectionPermission())
                {
                    return false;
                }
                _logger.LogInformation($"Motion detection permission granted, starting activity detection.");
            }

            // The token cancels after 10 s, and the using disposes the source when the method
            // returns.
            using var startActivityDetectionCts = new CancellationTokenSource(StartActivityDetectionTimeOut);

            var result = await _activityDetectionService.StartActivityDetection(startActivityDetectionCts.Token, _hearingSystemProvider.BleHearingSystem);
            _logger.LogInformation($"Started? {result}");

            // The status follows the start result, so a failed start leaves it Disabled.
            State = result ? FeatureStatus.Enabled : FeatureStatus.Disabled;
            return result;
        }

        public async Task<bool> IsSupported(CancellationToken cancellationToken)
        {
            // All sides are checked at once. If any check throws, WhenAll rethrows and the status
            // is left unchanged. With no sides, All returns true and the system counts as
            // supported. For example, left true and right false gives false, which sets
            // Unsupported.
            var tasks = _hearingSystemProvider.BleHearingSystem.Sides.Select(side => _hearingSystemProvider.BleHearingSystem.Motion().CanWriteInformationAsync(side, cancellationToken).AsTask()).ToList();
            await Task.WhenAll(tasks);

            // Reading Result does not block here because WhenAll has already completed every task.
            var isSupported = tasks.All(x => x.Result);
            if (!isSupported)
            {
                State = FeatureStatus.Unsupported;
            }

            return isSupported;
        }

        public async Task<bool> RequestMotionDetectionPermission()
        {
            if (State == FeatureStatus.Unsupported)
            {
                return false;
            }

            using var requestPermissionCts = new CancellationTokenSource(RequestPermissionTimeOut);

            var isGranted = await _activityDetectionService.RequestPermissionAsync(requestPermissionCts.Token);

            if (!isGranted)
            {
                State = FeatureStatus.Disabled;
            }

            return isGranted;
        }

        public async Task<bool> StopAsync()
        {
            if (State == FeatureStatus.Unsupported)
            {
                return false;
            }

            using var stopActivityDetectionCts = new CancellationTokenSource(StopActivityDetectionTimeOut);

            var result = await _activityDetectionService.StopActivityDetection(stopActivityDetectionCts.Token);
            _logger.LogInformation($"Stopped? {result}");

            // The status is the inverse of StartAsync's: a failed stop leaves it Enabled.
            State = result ? FeatureStatus.Disabled : FeatureStatus.Enabled;
            return result;
        }

        /// <summary>
        /// Only logs. Motion information changes do not affect State.
        /// </summary>
        private void OnActivityDetectionMotionInformationChanged(object? sender, MotionInformation e)
        {
            _logger.LogInformation($"Motion Information changed to {e}.");
        }

        /// <summary>
        /// Only logs. Detection errors do not change State.
        /// </summary>
        private void OnActivityDetectionErrorOccurred(object? sender, ErrorType e)
        {
            _logger.LogError($"Error occurred: {e}");
        }
    }
}
