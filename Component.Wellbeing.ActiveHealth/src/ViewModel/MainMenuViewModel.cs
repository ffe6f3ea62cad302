namespace Component.Wellbeing.ActiveHealth.ViewModel;

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using global::Component.Command;
using global::Component.Contracts;
using global::Component.Contracts.Commands;
using global::Component.Contracts.Models;
using global::Component.HearingAidConnection.Abstractions;
using global::Component.Wellbeing.ActiveHealth.Helper;
using global::Component.Wellbeing.ActiveHealth.Interfaces;
using global::Component.Wellbeing.ActiveHealth.Models;
using global::Component.Wellbeing.ActiveHealth.Services;
using global::Component.Wellbeing.ActiveHealth.ViewModel.Menu;
using global::Component.Wellbeing.Abstractions.Models;
using global::Component.Wellbeing.Contracts;
using global::Component.Wellbeing.Contracts.Models.WellbeingEventArgs;
using global::Component.Wellbeing.Contracts.Services;
using global::Microsoft.Extensions.Logging;

/// <summary>
/// This view model orchestrates displaying all the wellbeing components on the physical activity main screen.
/// </summary>
public class MainMenuViewModel : ViewModelBase
{
    private readonly IConfigurationService _configurationService;
    private readonly IWellbeingDataService _wellbeingDataService;
    private readonly IWellbeingDataTrackingService _wellbeingDataTrackingService;
    private readonly IUiThreadService _uiThreadService;
    private readonly ILogger<MainMenuViewModel> _logger;
    private ActiveHealthCategory _selectedActiveHealthCategory;
    private bool _shouldShowSocialActivity;
    private string _lastSync;
    private bool _showStepCounter;
    private StepCounterMenuTileViewModel _stepsCounterMenuViewModel;
    private MovementMenuTileViewModel _movementTileViewModel;
    private HearingActivityMenuTileViewModel _hearingMenuTileViewModel;
    private SocialMenuTileViewModel _socialTileViewModel;
    private readonly IHearingSystemFeatureService _hearingSystemFeatureService;
    private readonly IHearingSystemFacade _hearingSystemFacade;
    private readonly IDataUpdatingInformationService _dataUpdatingInformationService;
    private readonly IMigrateTargetGoalSettings _migrateTargetGoalSettings;
    private readonly IWellbeingFeatureRequirementsService _wellbeingFeatureRequirementsService;
    private readonly IWellbeingOnboardingService _wellbeingOnboardingService;
    private IHearingSystemFeature _ovdFeature;
    private IAsyncCommand _showDataUpdatePopupCommand;
    private Task _initializationTask;
    private bool _isDataReadoutInProgress;
    private bool _isDataReadoutFeatureAvailable;

    internal IConnectionStateProvider ConnectionStateProvider { get; set; }

    /// <summary>
    /// Gets or sets the selected active health category value.
    /// </summary>
    public ActiveHealthCategory SelectedActiveHealthCategory
    {
        get => _selectedActiveHealthCategory;
        set => SetValue(ref _selectedActiveHealthCategory, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether to show the display step counter menu or not.
    /// </summary>
    public bool ShowStepCounter
    {
        get => _showStepCounter;
        set => SetValue(ref _showStepCounter, value);
    }

    /// <summary>
    /// Gets or sets the movement tile view model.
    /// </summary>
    public MovementMenuTileViewModel MovementTileViewModel
    {
        get => _movementTileViewModel;
        set => SetValue(ref _movementTileViewModel, value);
    }

    /// <summary>
    /// Gets or sets the hearing activity tile view model.
    /// </summary>
    public HearingActivityMenuTileViewModel HearingTileViewModel
    {
        get => _hearingMenuTileViewModel;
        set => SetValue(ref _hearingMenuTileViewModel, value);
    }

    /// <summary>
    /// Gets or sets the social activity tile view model.
    /// </summary>
    public SocialMenuTileViewModel SocialTileViewModel
    {
        get => _socialTileViewModel;
        set => SetValue(ref _socialTileViewModel, value);
    }

    /// <summary>
    /// Gets or sets the step counter tile view model.
    /// </summary>
    public StepCounterMenuTileViewModel StepsCounterTileViewModel
    {
        get => _stepsCounterMenuViewModel;
        set => SetValue(ref _stepsCounterMenuViewModel, value);
    }

    /// <summary>
    /// Get or Set Latest sync time.
    /// </summary>
    public string LastSync
    {
        get => _lastSync;
        set => SetValue(ref _lastSync, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether to show the social activity card or not.
    /// </summary>
    public bool ShouldShowSocialActivity
    {
        get => _shouldShowSocialActivity;
        set => SetValue(ref _shouldShowSocialActivity, value);
    }

    /// <summary>
    /// Gets or sets on click command to update info popup
    /// </summary>
    public IAsyncCommand ShowDataUpdatePopupCommand
    {
        get => _showDataUpdatePopupCommand;
        set => SetValue(ref _showDataUpdatePopupCommand, value);
    }

    /// <summary>
    /// Gets or sets the data readout process if any ongoing
    /// </summary>
    public bool IsDataReadoutInProgress
    {
        get => _isDataReadoutInProgress;
        set => SetValue(ref _isDataReadoutInProgress, value);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MainMenuViewModel"/> class.
    /// </summary>
    /// <param name="uiThreadService">UI thread service.</param>
    /// <param name="wellbeingDataService">Wellbeing Data Service.</param>
    /// <param name="applicationLifecycle">Application Lifecycle Service.</param>
    /// <param name="connectionStateProvider">Connection State Provider instance.</param>
    /// <param name="configurationService">Configuration Service.</param>
    /// <param name="logger">Logger service.</param>
    /// <param name="movementTileView">Movement tile view.</param>
    /// <param name="hearingTileViewModel">Hearing tile view.</param>
    /// <param name="socialTileViewModel">Social tile view.</param>
    /// <param name="stepsCounterViewModel">Steps Counter view.</param>
    /// <param name="hearingSystemFeatureService">Hearing System Feature Service.</param>
    /// <param name="hearingSystemFacade">Hearing System Facade.</param>
    /// <param name="wellbeingDataTrackingService">Wellbeing Data Tracking Service.</param>
    /// <param name="dataUpdatingInformationService">Data Updating Information Service.</param>
    /// <param name="migrateTargetGoalSettings">The migrate target goal settings handler.</param>
    /// <param name="wellbeingFeatureRequirementsService">The wellbeing feature requirements service.</param>
    /// <param name="wellbeingOnboardingService">The wellbeing onboarding service.</param>
    public MainMenuViewModel(
        IUiThreadService uiThreadService,
        IWellbeingDataService wellbeingDataService,
        IWellbeingDataTrackingService wellbeingDataTrackingService,
        IApplicationLifecycle applicationLifecycle,
        IConnectionStateProvider connectionStateProvider,
        IConfigurationService configurationService,
        ILogger<MainMenuViewModel> logger,
        MovementMenuTileViewModel movementTileView,
        HearingActivityMenuTileViewModel hearingTileViewModel,
        SocialMenuTileViewModel socialTileViewModel,
        StepCounterMenuTileViewModel stepsCounterViewModel,
        IHearingSystemFeatureService hearingSystemFeatureService,
        IHearingSystemFacade hearingSystemFacade,
        IDataUpdatingInformationService dataUpdatingInformationService,
        IMigrateTargetGoalSettings migrateTargetGoalSettings,
        IWellbeingFeatureRequirementsService wellbeingFeatureRequirementsService,
        IWellbeingOnboardingService wellbeingOnboardingService)
        : base(uiThreadService)
    {
        _wellbeingDataService = wellbeingDataService;
        _wellbeingDataTrackingService = wellbeingDataTrackingService;
        ConnectionStateProvider = connectionStateProvider;

        _configurationService = configurationService;
        _uiThreadService = uiThreadService;
        _logger = logger;
        HearingTileViewModel = hearingTileViewModel;
        SocialTileViewModel = socialTileViewModel;
        StepsCounterTileViewModel = stepsCounterViewModel;
        MovementTileViewModel = movementTileView;
        _hearingSystemFeatureService = hearingSystemFeatureService;
        _hearingSystemFacade = hearingSystemFacade;
        _dataUpdatingInformationService = dataUpdatingInformationService;
        _migrateTargetGoalSettings = migrateTargetGoalSettings;
        _wellbeingFeatureRequirementsService = wellbeingFeatureRequirementsService;
        _wellbeingOnboardingService = wellbeingOnboardingService;
        applicationLifecycle.LifecycleStateChanged += OnLifecycleStateChanged;
        ShowStepCounter = false;
    }

    /// <inheritdoc/>
    public override async Task Initialize()
    {
        // The completion source is published before any await so that data events arriving during
        // initialization wait for it instead of updating tiles that are not yet initialized.
        var initializationCompletion = new TaskCompletionSource<bool>();
        try
        {
            _initializationTask = initializationCompletion.Task;
            // The result is dereferenced below without a null check, so a null feature ends in the
            // catch block and deregisters all handlers.
            _ovdFeature = await _hearingSystemFeatureService.GetHearingSystemFeature("OvdTrainingHearingSystemFeature");

            // Handlers are attached before the tiles are initialized; new data received meanwhile
            // waits on the initialization task.
            RegisterEventHandlers();

            // The target goal settings are migrated before any tile initializes, so tiles read the
            // migrated values.
            await _migrateTargetGoalSettings.Migrate();

            await MovementTileViewModel.Initialize();
            await StepsCounterTileViewModel.Initialize();
            await HearingTileViewModel.Initialize();
            await SocialTileViewModel.Initialize();

            // This reads the hearing aids when connected and otherwise falls back to the last
            // stored value.
            ShowStepCounter = await UpdateStepCounterVisibility();
            await _wellbeingDataTrackingService.TrackEvent(
                "WellbeingActiveHealth",
                new Dictionary<string, object>
                {
                    { "ActiveHealthDashboardVisited", string.Empty },
                });
            // Evaluated from the feature status at this moment; later changes arrive through the
            // feature's StatusChanged event.
            ShouldShowSocialActivity = await ShouldSatBeVisible(_ovdFeature.Status);

            ShowDataUpdatePopupCommand = new AsyncCommand(async _ =>
            {
                await _dataUpdatingInformationService.ShowDataUpdateInformationPopup();
            });

            LastSync = await _dataUpdatingInformationService.GetLatestSyncValue();

            await _wellbeingOnboardingService.ShowWelcomePopup();
            var wellbeingFeatureRequirements = await _wellbeingFeatureRequirementsService.GetWellbeingFeatureRequirements();
            _isDataReadoutFeatureAvailable = wellbeingFeatureRequirements.IsDataReadoutProgressAvailable;
            // Must run after the availability flag is set, otherwise the indicator is always false
            // here.
            CheckDataReadoutProgress();
            // Completing with true releases any data handlers awaiting the initialization task.
            initializationCompletion.SetResult(true);
        }
        catch (Exception)
        {
            _logger.LogInformation("Exception Occurred while initializing MainMenuViewModel");
            // The task still completes, with false, so waiting data handlers are released rather
            // than blocked forever; they then run the tile updates anyway.
            initializationCompletion.SetResult(false);

            // All handlers are removed after a failure, so the screen stays static until
            // Initialize runs again.
            DeregisterEventHandlers();
        }
    }

    /// <summary>
    /// Async void event handler; any exception thrown by UpdateMenuEntries is not caught here.
    /// </summary>
    private async void OnConnectionStateChanged(object sender, ConnectionStateEventArgs e)
    {
        _logger.LogInformation($"Bluetooth Connection State Changed - {e.ConnectionState}");
        await UpdateMenuEntries();
    }

    private void RegisterEventHandlers()
    {
        // Removing before adding keeps a second Initialize from subscribing the handler twice. The
        // other events are added without this guard, so repeated initialization stacks them.
        ConnectionStateProvider.ConnectionStateChanged -= OnConnectionStateChanged;
        ConnectionStateProvider.ConnectionStateChanged += OnConnectionStateChanged;
        _ovdFeature.StatusChanged += OnOvdFeatureStatusChanged;
        _wellbeingDataService.NewDataReceived += WellbeingDataReceived;
        _dataUpdatingInformationService.DataUpdateChanged += OnDataUpdateChanged;
        _dataUpdatingInformationService.LastSyncChanged += OnLastSyncChanged;
    }

    private void OnLastSyncChanged(object sender, LastSyncChangedEventArgs e)
    {
        LastSync = e.LastSync;
    }

    private void OnDataUpdateChanged(object sender, DataUpdateChangedEventArgs e)
    {
        // The data update label replaces the sync time text while an update is reported.
        LastSync = e.DataUpdatingLabelValue;
        CheckDataReadoutProgress();
    }

    private void CheckDataReadoutProgress()
    {
        // Reports progress only when the hearing system supports data readout; otherwise this is
        // always false.
        IsDataReadoutInProgress = _isDataReadoutFeatureAvailable && _dataUpdatingInformationService.IsDataReadoutInProgress();
    }

    /// <summary>
    /// Async void handler; exceptions from the configuration or tracking calls are not caught.
    /// </summary>
    private async void OnOvdFeatureStatusChanged(object sender, FeatureStatusChangedEventArgs eventArgs)
    {
        ShouldShowSocialActivity = await ShouldSatBeVisible(eventArgs.Status);
    }

    private async Task<bool> ShouldSatBeVisible(FeatureStatus currentFeatureStatus)
    {
        // The stored tallalin status only matters when the OVD status is neither Enabled nor
        // Disabled.
        var tallalinFeatureStatus = await _configurationService.GetConfiguration<FeatureStatus>(global::Component.Wellbeing.Contracts.ConfigurationKeys.TALLALINFeatureStatus);

        // we want to display SAT in following cases:
        // case 1: feature is enabled
        // case 2: feature is not disabled and tallalin feature is enabled
        var isSatFeatureEnabled =
            currentFeatureStatus == FeatureStatus.Enabled ||
            (currentFeatureStatus != FeatureStatus.Disabled &&
            tallalinFeatureStatus == FeatureStatus.Enabled);

        // The warning is tracked on every evaluation with a non-enabled status, including status
        // change events, so it may be counted more than once.
        if (currentFeatureStatus != FeatureStatus.Enabled)
        {
            // track the warning event only if feature is not enabled
            await _wellbeingDataTrackingService.TrackEvent("WellbeingActiveHealth", new Dictionary<string, object>
            {
                { "ActiveHealthOvdWarningShown", string.Empty }
            });
        }

        return isSatFeatureEnabled;
    }

    /// <summary>
    /// De-register the event handlers of wellbeing data service and connection state provider
    /// Incase of exception or Appshell Main Content is not displayed we need to reattach the event handlers
    /// </summary>
    public void DeregisterEventHandlers()
    {
        _wellbeingDataService.NewDataReceived -= WellbeingDataReceived;
        ConnectionStateProvider.ConnectionStateChanged -= OnConnectionStateChanged;
        _dataUpdatingInformationService.DataUpdateChanged -= OnDataUpdateChanged;
        _dataUpdatingInformationService.LastSyncChanged -= OnLastSyncChanged;
        // Initialization can fail before the feature is fetched, leaving it null.
        if (_ovdFeature is not null)
        {
            _ovdFeature.StatusChanged -= OnOvdFeatureStatusChanged;
        }
    }

    private async void OnLifecycleStateChanged(object sender, LifecycleState e)
    {
        // Only resume triggers a refresh; other lifecycle states are ignored.
        if (e is LifecycleState.OnResume)
        {
            try
            {
                // update visibility after coming back from background.
                await UpdateStepCounterVisibility();
                // ConfigureAwait(false) is fine because nothing after this touches UI state.
                await _wellbeingDataService.RefreshData().ConfigureAwait(false);
            }
            catch (Exception)
            {
                _logger.LogInformation("Exception Occurred while refreshing wellbeing data");
            }
        }
    }

    private async void WellbeingDataReceived(object sender, NewDataReceivedEventArgs e)
    {
        // Events without data are dropped before waiting on initialization.
        if (e.WellbeingData == null)
        {
            return;
        }

        // This is null if data arrives before Initialize has ever run, and awaiting null throws
        // outside the try block.
        await _initializationTask;
        try
        {
            // One tile failing stops the updates of the tiles after it in this order.
            await MovementTileViewModel.Update(e.WellbeingData);
            await StepsCounterTileViewModel.Update(e.WellbeingData);
            await SocialTileViewModel.Update(e.WellbeingData);
            await HearingTileViewModel.Update(e.WellbeingData);
        }
        catch (Exception)
        {
            _logger.LogInformation("Exception Occurred while updating wellbeing data");
        }
    }

    private async Task UpdateMenuEntries()
    {
        var stepCounterFeatureEnabled = await UpdateStepCounterVisibility();

        // Connection events may arrive off the UI thread, so the bound property is set on it.
        await _uiThreadService.ExecuteOnUiThread(() =>
        {
            ShowStepCounter = stepCounterFeatureEnabled;
        });
    }

    /// <summary>
    /// Returns a value without setting ShowStepCounter; callers decide whether to apply it.
    /// </summary>
    private async Task<bool> UpdateStepCounterVisibility()
    {
        // when connected, the support is read from the hearing system and stored,
        // else we want to display the last stored value so the user will not see ui flickering everytime
        if (ConnectionStateProvider.ConnectionState == ConnectionState.Connected)
        {
            try
            {
                var isStepCounterSupported = await _hearingSystemFacade.IsStepCounterSupported();
                // The value is stored so that later disconnected reads show the last known support
                // and avoid flicker.
                await _configurationService.SetConfiguration(ActiveHealth.ConfigurationKeys.StepCounterFeatureEnabled, isStepCounterSupported);

                return isStepCounterSupported;
            }
            catch (Exception exception)
            {
                _logger.LogInformation($"Exception occurred while reading StepCounter. Exception : {exception}");
                _logger.LogInformation("Returning previous stored configuration value for StepCounterFeatureEnabled");
                // A read failure while connected falls back to the stored value instead of hiding
                // the tile.
                return await _configurationService.GetConfiguration<bool>(ActiveHealth.ConfigurationKeys.StepCounterFeatureEnabled);
            }
        }

        return await _configurationService.GetConfiguration<bool>(ActiveHealth.ConfigurationKeys.StepCounterFeatureEnabled);
    }
}
