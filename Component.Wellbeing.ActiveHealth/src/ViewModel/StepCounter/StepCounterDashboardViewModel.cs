using System.Collections.Generic;
using System.Threading.Tasks;
using Component.Contracts;
using Component.HearingAidConnection.Abstractions;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Contracts.Services;
using Microsoft.Extensions.Logging;

namespace Component.Wellbeing.ActiveHealth.ViewModel.StepCounter;

/// <summary>
/// The step counter dashboard: today's steps, distance and calories, the step history and the
/// daily step goal.
/// </summary>
public class StepCounterDashboardViewModel : BaseDashboardViewModel
{
    private readonly IWellbeingDataTrackingService _wellbeingDataTrackingService;
    private TileViewModel _stepCounter;
    private StepTargetSettingViewModel _targetSettingsViewModel;

    /// <summary>
    /// Creates the dashboard.
    /// </summary>
    public StepCounterDashboardViewModel(
        IUiThreadService uiThreadService,
        IWellbeingDataTrackingService wellbeingDataTrackingService,
        IHearingSystemFeatureService hearingSystemFeatureService,
        IConnectionStateProvider connectionStateProvider,
        IWellbeingDataService wellbeingDataService,
        IApplicationLifecycle applicationLifecycle,
        TileViewModel stepCounterTile,
        DistanceAndCaloriesTileViewModel distanceAndCaloriesTile,
        HistoryViewModel historyViewModel,
        StepTargetSettingViewModel targetSettingsViewModel,
        ILocalizationService localizationService,
        ILogger<StepCounterDashboardViewModel> logger)
        : base(uiThreadService, wellbeingDataService, connectionStateProvider, hearingSystemFeatureService,
            wellbeingDataTrackingService, applicationLifecycle, historyViewModel, localizationService, logger)
    {
        _wellbeingDataTrackingService = wellbeingDataTrackingService;
        StepCounter = stepCounterTile;
        DistanceAndCalories = distanceAndCaloriesTile;
        TargetSettingsViewModel = targetSettingsViewModel;
    }

    /// <summary>
    /// Today's steps against the goal.
    /// </summary>
    public TileViewModel StepCounter
    {
        get => _stepCounter;
        set => SetValue(ref _stepCounter, value);
    }

    /// <summary>
    /// Today's distance and calories.
    /// </summary>
    public DistanceAndCaloriesTileViewModel DistanceAndCalories { get; }

    /// <summary>
    /// The daily step goal.
    /// </summary>
    public StepTargetSettingViewModel TargetSettingsViewModel
    {
        get => _targetSettingsViewModel;
        set => SetValue(ref _targetSettingsViewModel, value);
    }

    /// <inheritdoc />
    public override async Task Initialize()
    {
        await base.Initialize();

        await StepCounter.Initialize(TileType.StepCounter);
        await DistanceAndCalories.Initialize();
        await HistoryViewModel.Initialize(ActiveHealthCategory.StepCounter);
        await TargetSettingsViewModel.Initialize(ActiveHealthCategory.StepCounter);

        await WellbeingDataService.RefreshData().ConfigureAwait(false);

        await _wellbeingDataTrackingService.TrackEvent("WellbeingActiveHealth",
            new Dictionary<string, object> { { "StepCounterPageVisited", string.Empty } });
    }

    /// <inheritdoc />
    public override void Update(WellbeingData wellbeingData)
    {
        StepCounter.Update(wellbeingData);
        DistanceAndCalories.Update(wellbeingData);
        HistoryViewModel.Update(wellbeingData);
        TargetSettingsViewModel.Update(wellbeingData);
    }
}
