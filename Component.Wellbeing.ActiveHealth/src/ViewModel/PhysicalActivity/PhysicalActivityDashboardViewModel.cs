/*
 * Backs the physical activity dashboard page and owns its movement tile, details tile, history and
 * target settings child view models. Initialize sets them up in a fixed order, reads the info
 * banner flag from configuration, refreshes wellbeing data and records a page-visit event. Update
 * stores each new WellbeingData and passes it to every child. A hidden debug popup opens on the
 * fifth tap of its command, counting only taps since the last Update, because Update resets the
 * count.
 */
using System.Collections.Generic;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Microsoft.Extensions.Logging;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.Contracts;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Contracts.Services;
using System.Threading.Tasks;
using Component.Command;
using Component.Contracts.Commands;
using System;
using Component.Wellbeing.ActiveHealth.ViewModel.ActivityDisplay;

namespace Component.Wellbeing.ActiveHealth.ViewModel.PhysicalActivity
{
    public class PhysicalActivityDashboardViewModel : BaseDashboardViewModel
    {
        /// <summary>
        /// Shown as a popup once the tap count is reached. Its CloseAction is reassigned every time
        /// it is shown.
        /// </summary>
        private readonly DebugMenuViewModel _debugMenuViewModel;
        private readonly IWellbeingDataTrackingService _wellbeingDataTrackingService;
        private readonly IPopupNavigationService _popupNavigationService;
        private readonly IConfigurationService _configurationService;
        private TileViewModel _details;
        private TileViewModel _movement;
        /// <summary>
        /// Incremented by ShowWellbeingDebugMenu and reset to zero by every Update.
        /// </summary>
        private int _numberOfTaps;
        private IAsyncCommand _showWellbeingDebugMenuCommand;
        private ActivityTargetSettingsViewModel _targetSettingsViewModel;
        private WellbeingData _wellbeingData;
        /// <summary>
        /// The check compares for equality. Taps 1–4 return early, tap 5 opens the popup, and taps
        /// 6, 7 and later do nothing until an Update resets the counter.
        /// </summary>
        private const int RequiredDebugMenuTaps = 5;

        public TileViewModel Movement
        {
            get => _movement;
            set => SetValue(ref _movement, value);
        }

        public TileViewModel Details
        {
            get => _details;
            set => SetValue(ref _details, value);
        }
        public ActivityTargetSettingsViewModel TargetSettingsViewModel
        {
            get => _targetSettingsViewModel;
            set => SetValue(ref _targetSettingsViewModel, value);
        }

        public IAsyncCommand ShowWellbeingDebugMenuCommand
        {
            get => _showWellbeingDebugMenuCommand;
            set => SetValue(ref _showWellbeingDebugMenuCommand, value);
        }

        public WellbeingData WellbeingData
        {
            get => _wellbeingData;
            set => SetValue(ref _wellbeingData, value);
        }

        public PhysicalActivityDashboardViewModel(
            IUiThreadService uiThreadService,
            IWellbeingDataTrackingService wellbeingDataTrackingService,
            IHearingSystemFeatureService hearingSystemFeatureService,
            IConnectionStateProvider connectionStateProvider,
            IWellbeingDataService wellbeingDataService,
            IApplicationLifecycle applicationLifecycle,
            TileViewModel physicalActivityTileViewModel,
            HistoryViewModel historyViewModel,
            ActivityTargetSettingsViewModel targetSettingsViewModel,
            ILocalizationService localizationService,
            ILogger<PhysicalActivityDashboardViewModel> logger,
            IPopupNavigationService popupNavigationService,
            IConfigurationService configurationService,
            DebugMenuViewModel debugMenuViewModel,
            TileViewModel physicalActivityDetailsTileViewModel) : base(uiThreadService,
            wellbeingDataService, connectionStateProvider, hearingSystemFeatureService, wellbeingDataTrackingService,
            applicationLifecycle, historyViewModel, localizationService, logger)
        {
            Movement = physicalActivityTileViewModel;
            Details = physicalActivityDetailsTileViewModel;
            TargetSettingsViewModel = targetSettingsViewModel;
            _wellbeingDataTrackingService = wellbeingDataTrackingService;
            _popupNavigationService = popupNavigationService;
            _configurationService = configurationService;
            _debugMenuViewModel = debugMenuViewModel;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // Commands are created here rather than in the constructor, so both command properties
            // are null until Initialize has run.
            InitializeCommands();

            // Both tiles share the TileViewModel type; the TileType passed here decides whether
            // one acts as the movement tile or the detailed movement tile.
            await Movement.Initialize(TileType.Movement);
            await Details.Initialize(TileType.DetailedMovement);
            await HistoryViewModel.Initialize(ActiveHealthCategory.PhysicalActivity);
            await InitializeInfoBannerVisibility();
            await TargetSettingsViewModel.Initialize(ActiveHealthCategory.PhysicalActivity);

            // Download wellbeing data
            await WellbeingDataService.RefreshData().ConfigureAwait(false);

            // The page visit is recorded as a key inside the event's property dictionary under the
            // "WellbeingActiveHealth" event name.
            await _wellbeingDataTrackingService.TrackEvent("WellbeingActiveHealth", new Dictionary<string, object> { { "PhysicalActivityPageVisited", string.Empty } });
        }

        public override void Update(WellbeingData wellbeingData)
        {
            // The data is stored first so that every child below reads the same instance through
            // the property.
            WellbeingData = wellbeingData;
            Movement.Update(WellbeingData);
            Details.Update(WellbeingData);
            HistoryViewModel.Update(WellbeingData);
            TargetSettingsViewModel.Update(WellbeingData);

            // New data interrupts any tap sequence in progress, so the debug menu needs five fresh
            // taps.
            _numberOfTaps = 0;
        }

        private void InitializeCommands()
        {
            ShowWellbeingDebugMenuCommand = new AsyncCommand(_ => ShowWellbeingDebugMenu());
            // Closing the banner both hides it and persists the flag, as
            // UpdateInfoBannerVisibility shows.
            CloseInfoBannerCommand = new AsyncCommand(_ => UpdateInfoBannerVisibility());
        }

        private async Task InitializeInfoBannerVisibility()
        {
            // The stored flag is read on every Initialize, so once it has been set to false the
            // banner stays hidden on later visits.
            ShouldShowInfoBanner = await _configurationService.GetConfiguration<bool>(ConfigurationKeys.ShowPhysicalActivityBanner);
        }

        private async Task UpdateInfoBannerVisibility()
        {
            // The banner is hidden before the configuration write is awaited, so the UI reacts
            // without waiting for storage.
            ShouldShowInfoBanner = false;
            await _configurationService.SetConfiguration(ConfigurationKeys.ShowPhysicalActivityBanner, false);
        }

        private async Task ShowWellbeingDebugMenu()
        {
            _numberOfTaps++;

            if (_numberOfTaps != RequiredDebugMenuTaps)
            {
                return;
            }

            // Closing the debug menu removes all popups, not only this one.
            _debugMenuViewModel.CloseAction = async () => await _popupNavigationService.RemoveAllPopupAsync();
            await _popupNavigationService.ShowPopupAsync(NavigationPaths.DebugMenuView, _debugMenuViewModel);
        }
    }
}
