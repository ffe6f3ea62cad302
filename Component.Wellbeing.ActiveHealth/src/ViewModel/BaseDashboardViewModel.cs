/*
 * Shared base for dashboard view models. It holds the history view model and the info-banner flag,
 * listens for connection, lifecycle and new-data events, and passes each non-null wellbeing data
 * set to the subclass's Update. Initialize subscribes the handlers and fetches the feature object
 * that the connection handler checks; DeregisterEventHandlers removes those three subscriptions.
 * On connection changes the class records tracking events: a Bluetooth warning when not connected,
 * otherwise an OVD warning when that feature is missing or not active. BleConnectionStatus and
 * OvdFeature are protected state written here and readable by subclasses.
 */
using Component.Contracts;
using Component.Contracts.Models;
using Component.HearingAidConnection.Abstractions;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Contracts.Services;
using Microsoft.Extensions.Logging;

namespace Component.Wellbeing.ActiveHealth.ViewModel
{
    public abstract class BaseDashboardViewModel : ViewModelBase
    {
        private readonly IApplicationLifecycle _applicationLifecycle;
        private readonly IConnectionStateProvider _connectionStateProvider;
        private readonly IHearingSystemFeatureService _hearingSystemFeatureService;
        private readonly IWellbeingDataTrackingService _wellbeingDataTrackingService;
        private readonly ILogger _logger;
        protected readonly ILocalizationService LocalizationService;
        protected readonly IWellbeingDataService WellbeingDataService;

        private HistoryViewModel _historyViewModel;
        public HistoryViewModel HistoryViewModel
        {
            get => _historyViewModel;
            set => SetValue(ref _historyViewModel, value);
        }

        private bool _shouldShowInfoBanner;
        public bool ShouldShowInfoBanner
        {
            get => _shouldShowInfoBanner;
            set => SetValue(ref _shouldShowInfoBanner, value);
        }

        /// <summary>
        /// Written only by the connection-change handler; it keeps its default value until the
        /// first event arrives.
        /// </summary>
        protected ConnectionState BleConnectionStatus;
        /// <summary>
        /// Null until Initialize finishes fetching it; the connection handler treats null the same
        /// as an inactive feature.
        /// </summary>
        protected IHearingSystemFeature OvdFeature;
        private IAsyncCommand _closeInfoBannerCommand;

        /// <summary>
        /// Receives each non-null data set from the new-data handler; subclasses decide how to
        /// refresh from it.
        /// </summary>
        public abstract void Update(WellbeingData wellbeingData);

        public IAsyncCommand CloseInfoBannerCommand
        {
            get => _closeInfoBannerCommand;
            set => SetValue(ref _closeInfoBannerCommand, value);
        }

        protected BaseDashboardViewModel(
            IUiThreadService uiThreadService,
            IWellbeingDataService wellbeingDataService,
            IConnectionStateProvider connectionStateProvider,
            IHearingSystemFeatureService hearingSystemFeatureService,
            IWellbeingDataTrackingService wellbeingDataTrackingService,
            IApplicationLifecycle applicationLifecycle,
            HistoryViewModel historyViewModel,
            ILocalizationService localizationService,
            ILogger logger) : base(uiThreadService)
        {
            HistoryViewModel = historyViewModel;
            WellbeingDataService = wellbeingDataService;
            _connectionStateProvider = connectionStateProvider;
            _hearingSystemFeatureService = hearingSystemFeatureService;
            _wellbeingDataTrackingService = wellbeingDataTrackingService;
            _applicationLifecycle = applicationLifecycle;
            LocalizationService = localizationService;
            _logger = logger;
        }

        /// <summary>
        /// Example: a change to Disconnected sends the Bluetooth warning and returns. Connected
        /// with the feature inactive or null sends only the OVD warning. Connected with an active
        /// feature sends nothing.
        /// </summary>
        private async void OnConnectionStateChanged(object sender, ConnectionStateEventArgs e)
        {
            BleConnectionStatus = e.ConnectionState;

            if (BleConnectionStatus != ConnectionState.Connected)
            {
                await _wellbeingDataTrackingService.TrackEvent("WellbeingActiveHealth", new Dictionary<string, object>
                {
                    {"ActiveHealthBluetoothWarningShown", "Main Activity"}
                });
                return;
            }


            if (OvdFeature is null || OvdFeature.Status != FeatureStatus.Active)
            {
                await _wellbeingDataTrackingService.TrackEvent("WellbeingActiveHealth", new Dictionary<string, object>
                {
                    {"ActiveHealthOvdWarningShown", string.Empty}
                });
            }
        }

        public override async Task Initialize()
        {
            // Removing the handler before adding it means a repeated Initialize leaves only one
            // connection handler attached.
            _connectionStateProvider.ConnectionStateChanged -= OnConnectionStateChanged;
            _connectionStateProvider.ConnectionStateChanged += OnConnectionStateChanged;
            WellbeingDataService.NewDataReceived += WellbeingDataReceived;
            _applicationLifecycle.LifecycleStateChanged += OnLifecycleStateChanged;
            // Fetched last, so a connection event that arrives before this completes sees
            // OvdFeature as null and records the OVD warning.
            OvdFeature = await _hearingSystemFeatureService.GetHearingSystemFeature("OvdTrainingHearingSystemFeature");
        }

        public void DeregisterEventHandlers()
        {
            _connectionStateProvider.ConnectionStateChanged -= OnConnectionStateChanged;
            _applicationLifecycle.LifecycleStateChanged -= OnLifecycleStateChanged;
            WellbeingDataService.NewDataReceived -= WellbeingDataReceived;
        }

        private void OnLifecycleStateChanged(object sender, LifecycleState e)
        {
            if (e == LifecycleState.Foreground)
            {
                // The refresh task is started but not awaited. The refreshed data are expected to
                // come back through NewDataReceived, which leads to Update.
                WellbeingDataService.RefreshData().ConfigureAwait(false);
            }
        }

        private void WellbeingDataReceived(object sender, WellbeingEventArgs.NewDataReceivedEventArgs e)
        {
            // A null data set is logged and dropped, so this handler never passes null to Update.
            if (e.WellbeingData is null)
            {
                _logger.LogError("WellbeingData is null!");
                return;
            }

            Update(e.WellbeingData);
        }
    }
}
