/*
 * Decides which of two warning banners to show, Bluetooth off or hearing aids not connected, from
 * the Bluetooth adapter state and the hearing-aid connection state. Initialize is started from the
 * constructor through the task service. It subscribes to both change events, reads the current
 * connection state and runs one evaluation, and each later event reruns that same evaluation.
 * EvaluateBannersVisibility checks Bluetooth first, so at most one banner is on at a time, and it
 * records a tracking event whenever a banner is shown. The cached connection state field is shared
 * between the connection handler and the evaluation.
 */
using Component.Contracts;
using Component.Contracts.Commands;
using Component.HearingAidConnection.Abstractions;
using Component.Wellbeing.ActiveHealth.Services;
using Component.Wellbeing.Contracts.Services;
using Microsoft.Extensions.Logging;
using RENBEVIA.Foundation.Bluetooth.Abstractions;
using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;
using ICommand = Component.Contracts.Commands.ICommand;

namespace Component.Wellbeing.ActiveHealth.ViewModel
{
    public class BannerAreaViewModel : ViewModelBase
    {
        private readonly IConnectionStateProvider _connectionStateProvider;
        /// <summary>
        /// Starts as Connecting, so until Initialize reads the provider the hearing aids count as
        /// not connected.
        /// </summary>
        private ConnectionState _bleConnectionStatus = ConnectionState.Connecting;
        private readonly IAdapter _bleAdapter;
        private readonly ISettingPageService _settingPageService;
        private readonly IWellbeingDataTrackingService _wellbeingDataTrackingService;
        private readonly ILogger<BannerAreaViewModel> _logger;
        private ICommand _navigateToSettingsMenuCommand;
        private bool _showBluetoothNotTurnedOnBanner;
        private bool _showHearingAidsNotConnectedBanner;

        public bool ShowHearingAidsNotConnectedBanner
        {
            get => _showHearingAidsNotConnectedBanner;
            set => SetValue(ref _showHearingAidsNotConnectedBanner, value);
        }

        public bool ShowBluetoothNotTurnedOnBanner
        {
            get => _showBluetoothNotTurnedOnBanner;
            set => SetValue(ref _showBluetoothNotTurnedOnBanner, value);
        }

        public ICommand NavigateToSettingsMenuCommand
        {
            get => _navigateToSettingsMenuCommand;
            set => SetValue(ref _navigateToSettingsMenuCommand, value);
        }

        public BannerAreaViewModel(
            IConnectionStateProvider connectionStateProvider,
            IAdapter bleAdapter,
            ISettingPageService settingsPageService,
            IWellbeingDataTrackingService wellbeingDataTrackingService,
            ILogger<BannerAreaViewModel> logger,
            IUiThreadService uiThreadService,
            ITaskService taskService) : base(uiThreadService)
        {
            _connectionStateProvider = connectionStateProvider;
            _bleAdapter = bleAdapter;
            _settingPageService = settingsPageService;
            _wellbeingDataTrackingService = wellbeingDataTrackingService;
            _logger = logger;
            // Initialize is handed to the task service rather than awaited, so the constructor
            // returns before the banners and the settings command are set;
            // NavigateToSettingsMenuCommand stays null until then.
            taskService.Run(Initialize);
        }

        /// <summary>
        /// Stores the new state before evaluating, because HearingAidsNotConnected reads the cached
        /// field and not the event args.
        /// </summary>
        private async void OnConnectionStateChanged(object sender, ConnectionStateEventArgs e)
        {
            _bleConnectionStatus = e.ConnectionState;
            await EvaluateBannersVisibility();
        }

        public override async Task Initialize()
        {
            try
            {
                _bleAdapter.AdapterStateChanged += OnBluetoothStateChanged;
                _connectionStateProvider.ConnectionStateChanged += OnConnectionStateChanged;
                // Seeds the cache from the provider's current state, so the first evaluation does
                // not depend on the Connecting default.
                _bleConnectionStatus = _connectionStateProvider.ConnectionState;
                // The command ignores its parameter and only opens the Bluetooth settings page.
                NavigateToSettingsMenuCommand = new Command.Command((_) => { _settingPageService.OpenBluetoothSettingPage(); });

                await EvaluateBannersVisibility();
            }
            catch (Exception)
            {
                // Any exception during setup is logged at information level and not rethrown; the
                // banners then keep their current values.
                _logger.LogInformation("Exception Occurred while initializing BannerAreaViewModel");
            }
        }

        /// <summary>
        /// The adapter state passed in is not used; the evaluation asks the adapter again.
        /// </summary>
        private async void OnBluetoothStateChanged(object sender, AdapterState e)
        {
            await EvaluateBannersVisibility();
        }

        /// <summary>
        /// Example: Bluetooth on and state Disconnected hides the Bluetooth banner, shows the
        /// hearing-aids banner and sends one tracking event. Bluetooth off shows only the Bluetooth
        /// banner, whatever the connection state.
        /// </summary>
        private async Task EvaluateBannersVisibility()
        {
            if (await IsBluetoothTurnedOff())
            {
                SetBannerVisibility(true);
                await TrackBluetoothWarningBannerEvent();
            }
            else if (HearingAidsNotConnected())
            {
                SetBannerVisibility(false, true);
                await TrackBluetoothWarningBannerEvent();
            }
            else
            {
                // Both parameters default to false, so this hides both banners.
                SetBannerVisibility();
            }
        }

        /// <summary>
        /// Both flags are written on every call, so a banner shown earlier is cleared when the
        /// other case, or neither, applies.
        /// </summary>
        private void SetBannerVisibility(bool isBluetoothDisabled = false, bool areHearingAidsDisconnected = false)
        {
            ShowBluetoothNotTurnedOnBanner = isBluetoothDisabled;
            ShowHearingAidsNotConnectedBanner = areHearingAidsDisconnected;
        }

        private bool HearingAidsNotConnected()
        {
            // Any state other than Connected, including Connecting, counts as not connected.
            return _bleConnectionStatus != ConnectionState.Connected;
        }

        private async Task<bool> IsBluetoothTurnedOff() => !await _bleAdapter.IsBluetoothTurnedOnAsync();

        /// <summary>
        /// Both banners send the same event name and payload, so the tracking data does not say
        /// which banner was shown. The event is sent on every evaluation that shows a banner,
        /// including repeated ones.
        /// </summary>
        private async Task TrackBluetoothWarningBannerEvent()=>
            await _wellbeingDataTrackingService.TrackEvent("WellbeingActiveHealth",
                new Dictionary<string, object>
                {
                    { "ActiveHealthBluetoothWarningShown", "Main Activity" }
                });
    }
}
