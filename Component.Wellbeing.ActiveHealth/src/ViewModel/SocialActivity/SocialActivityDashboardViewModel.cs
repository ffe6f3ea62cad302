/*
 * Dashboard page for social activity. It wires one tile and the shared history view to
 * social-activity data and controls a dismissible info banner whose visibility is persisted in
 * configuration. Initialize prepares the commands and child view models, refreshes the data, reads
 * the banner flag and records a page-visit event. Update passes new wellbeing data to the tile and
 * the history view.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Component.Command;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Contracts.Services;
using Microsoft.Extensions.Logging;

namespace Component.Wellbeing.ActiveHealth.ViewModel.SocialActivity
{
    public class SocialActivityDashboardViewModel : BaseDashboardViewModel
    {
        private TileViewModel _socialActivity;
        private readonly IWellbeingDataTrackingService _wellbeingDataTrackingService;
        private readonly IConfigurationService _configurationService;

        public TileViewModel SocialActivity
        {
            get => _socialActivity;
            set => SetValue(ref _socialActivity, value);
        }

        public SocialActivityDashboardViewModel(
            IUiThreadService uiThreadService,
            IWellbeingDataTrackingService wellbeingDataTrackingService,
            IHearingSystemFeatureService hearingSystemFeatureService,
            IConnectionStateProvider connectionStateProvider,
            IWellbeingDataService wellbeingDataService,
            IApplicationLifecycle applicationLifecycle,
            TileViewModel socialActivityTile,
            HistoryViewModel historyViewModel,
            ILocalizationService localizationService,
            ILogger<SocialActivityDashboardViewModel> logger,
            IConfigurationService configurationService)
            : base(uiThreadService, wellbeingDataService, connectionStateProvider, hearingSystemFeatureService, wellbeingDataTrackingService, applicationLifecycle, historyViewModel, localizationService, logger)
        {
            // The tile is injected and stored through the notifying setter, so bindings see it.
            SocialActivity = socialActivityTile;
            _wellbeingDataTrackingService = wellbeingDataTrackingService;
            _configurationService = configurationService;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // The command is assigned after base initialization and before any awaited child
            // setup, so the banner's close action exists early.
            InitializeCommands();

            // Both children are initialized for the social-activity category before the data
            // refresh is requested.
            await SocialActivity.Initialize(TileType.SocialActivity);
            await HistoryViewModel.Initialize(ActiveHealthCategory.SocialActivity);
            // With ConfigureAwait(false), the rest of this method, including the
            // ShouldShowInfoBanner assignment, may continue off the captured context.
            await WellbeingDataService.RefreshData().ConfigureAwait(false);

            await InitializeInfoBannerVisibility();

            // The event carries the page name as a key with an empty string value.
            await _wellbeingDataTrackingService.TrackEvent(
                "WellbeingActiveHealth",
                new Dictionary<string, object>
                {
                    { "SocialActivityPageVisited", string.Empty },
                });
        }

        /// <summary>
        /// The tile is updated first and the history view second; neither call checks wellbeingData
        /// for null here.
        /// </summary>
        public override void Update(WellbeingData wellbeingData)
        {
            SocialActivity.Update(wellbeingData);
            HistoryViewModel.Update(wellbeingData);
        }

        private void InitializeCommands()
        {
            // The command parameter is ignored; every execution hides and persists the banner.
            CloseInfoBannerCommand = new AsyncCommand(_ => UpdateInfoBannerVisibility());
        }

        private async Task InitializeInfoBannerVisibility()
        {
            ShouldShowInfoBanner = await _configurationService.GetConfiguration<bool>(ConfigurationKeys.ShowSocialActivityBanner);
        }

        private async Task UpdateInfoBannerVisibility()
        {
            // The banner is hidden before the configuration write is awaited. Storing false makes
            // later Initialize calls read it back as hidden.
            ShouldShowInfoBanner = false;
            await _configurationService.SetConfiguration(ConfigurationKeys.ShowSocialActivityBanner, false);
        }
    }
}
