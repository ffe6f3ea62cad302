namespace Component.Wellbeing.ActiveHealth.ViewModel.HearingActivity;

/// <summary>
/// Represents the view model for the hearing activity dashboard.
/// </summary>
public class HearingActivityDashboardViewModel : BaseDashboardViewModel
{
    private readonly IWellbeingDataTrackingService _wellbeingDataTrackingService;
    private readonly IConfigurationService _configurationService;

    private TileViewModel _hearingActivity;
    private ActivityTargetSettingsViewModel _targetSettingsViewModel;

    public TileViewModel HearingActivity
    {
        get { return _hearingActivity; }
        set { SetValue(ref _hearingActivity, value); }
    }

    public ActivityTargetSettingsViewModel TargetSettingsViewModel
    {
        get => _targetSettingsViewModel;
        set => SetValue(ref _targetSettingsViewModel, value);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="HearingActivityDashboardViewModel"/> class.
    /// </summary>
    /// <param name="uiThreadService">The UI thread service.</param>
    /// <param name="wellbeingDataTrackingService">The wellbeing data tracking service.</param>
    /// <param name="hearingSystemFeatureService">The hearing system feature service.</param>
    /// <param name="connectionStateProvider">The connection state provider.</param>
    /// <param name="wellbeingDataService">The wellbeing data service.</param>
    /// <param name="applicationLifecycle">The application lifecycle.</param>
    /// <param name="hearingActivityTile">The hearing activity tile view model.</param>
    /// <param name="historyViewModel">The history view model.</param>
    /// <param name="targetSettingsViewModel">The target settings view model.</param>
    /// <param name="localizationService">The localization service.</param>
    /// <param name="logger">The logger.</param>
    /// <param name="configurationService"></param>
    public HearingActivityDashboardViewModel(
        IUiThreadService uiThreadService,
        IWellbeingDataTrackingService wellbeingDataTrackingService,
        IHearingSystemFeatureService hearingSystemFeatureService,
        IConnectionStateProvider connectionStateProvider,
        IWellbeingDataService wellbeingDataService,
        IApplicationLifecycle applicationLifecycle,
        TileViewModel hearingActivityTile,
        HistoryViewModel historyViewModel,
        ActivityTargetSettingsViewModel targetSettingsViewModel,
        ILocalizationService localizationService,
        ILogger<HearingActivityDashboardViewModel> logger,
        IConfigurationService configurationService)
        : base(uiThreadService, wellbeingDataService, connectionStateProvider, hearingSystemFeatureService,
            wellbeingDataTrackingService, applicationLifecycle, historyViewModel, localizationService, logger)
    {
        _wellbeingDataTrackingService = wellbeingDataTrackingService;
        _targetSettingsViewModel = targetSettingsViewModel;
        _configurationService = configurationService;
        HearingActivity = hearingActivityTile;
    }

    /// <summary>
    /// Initializes the view model.
    /// </summary>
    public override async Task Initialize()
    {
        // The base initialization runs first, so HistoryViewModel and WellbeingDataService are
        // ready before the child view models use them.
        await base.Initialize();

        // The command must exist before the banner can be shown, so it is created before the
        // banner visibility is read.
        InitializeCommands();

        await HearingActivity.Initialize(TileType.HearingActivity);
        await HistoryViewModel.Initialize(ActiveHealthCategory.HearingActivity);
        await TargetSettingsViewModel.Initialize(ActiveHealthCategory.HearingActivity);

        // ConfigureAwait(false) means the code that follows may run off the UI thread, including
        // the ShouldShowInfoBanner assignment and the tracking call.
        await WellbeingDataService.RefreshData()
            .ConfigureAwait(false);

        // The stored flag decides whether the banner shows; after the user closes it, it stays
        // hidden on later visits.
        await InitializeInfoBannerVisibility();

        // The event name and key are matched as they stand by the tracking side; the value is
        // always empty.
        await _wellbeingDataTrackingService.TrackEvent("WellbeingActiveHealth",
            new Dictionary<string, object> { { "HearingActivityPageVisted", string.Empty } });
    }

    /// <summary>
    /// Updates the view model with new wellbeing data.
    /// </summary>
    public override void Update(WellbeingData wellbeingData)
    {
        // All three children get the same data set, in this order.
        HearingActivity.Update(wellbeingData);
        HistoryViewModel.Update(wellbeingData);
        TargetSettingsViewModel.Update(wellbeingData);
    }

    private void InitializeCommands()
    {
        CloseInfoBannerCommand = new AsyncCommand(_ => UpdateInfoBannerVisibility());
    }

    private async Task InitializeInfoBannerVisibility()
    {
        ShouldShowInfoBanner = await _configurationService.GetConfiguration<bool>(ConfigurationKeys.ShowHearingActivityBanner);
    }

    private async Task UpdateInfoBannerVisibility()
    {
        // The banner is hidden in the UI first, so it disappears even while the setting is still
        // being saved.
        ShouldShowInfoBanner = false;
        await _configurationService.SetConfiguration(ConfigurationKeys.ShowHearingActivityBanner, false);
    }
}
