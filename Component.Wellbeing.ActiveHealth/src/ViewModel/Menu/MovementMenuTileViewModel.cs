using System.Drawing;

namespace Component.Wellbeing.ActiveHealth.ViewModel.Menu;

/// <summary>
/// Represents the view model for the movement menu tile.
/// </summary>
public class MovementMenuTileViewModel : MenuTileViewModel
{
    private readonly PhysicalActivitySumDisplayViewModel _physicalActivityDisplayViewModel;
    private readonly PhysicalActivitySumDisplayViewModel _physicalActivityTargetDisplayViewModel;
    private readonly IThemeProvider _themeProvider;

    private TimeSpanDailyProgressViewModel _dailyProgressViewModel;
    private Color _progressBarForegroundColor;

    /// <summary>
    /// Initializes a new instance of the <see cref="MovementMenuTileViewModel"/> class.
    /// </summary>
    /// <param name="uiThreadService">The UI thread service.</param>
    /// <param name="localizationService">The localization service.</param>
    /// <param name="navigationService">The navigation service.</param>
    /// <param name="dailyProgressViewModel">The daily progress view model.</param>
    /// <param name="physicalActivityDisplayViewModel">The physical activity sum display view model.</param>
    /// <param name="physicalActivityTargetDisplayViewModel">The target physical activity sum display view model.</param>
    /// <param name="themeProvider">The theme provider.</param>
    public MovementMenuTileViewModel(
        IUiThreadService uiThreadService,
        ILocalizationService localizationService,
        INavigationService navigationService,
        TimeSpanDailyProgressViewModel dailyProgressViewModel,
        PhysicalActivitySumDisplayViewModel physicalActivityDisplayViewModel,
        PhysicalActivitySumDisplayViewModel physicalActivityTargetDisplayViewModel,
        IThemeProvider themeProvider)
        : base(uiThreadService, localizationService, navigationService)
    {
        _dailyProgressViewModel = dailyProgressViewModel;
        MenuType = MenuTileType.Movement;
        _physicalActivityDisplayViewModel = physicalActivityDisplayViewModel;
        _physicalActivityTargetDisplayViewModel = physicalActivityTargetDisplayViewModel;
        _themeProvider = themeProvider;
    }

    /// <summary>
    /// Gets or sets the daily progress view model.
    /// </summary>
    public TimeSpanDailyProgressViewModel DailyProgressViewModel
    {
        get => _dailyProgressViewModel;
        set => SetValue(ref _dailyProgressViewModel, value);
    }

    /// <summary>
    /// Initializes the view model.
    /// </summary>
    /// <returns>A task representing the asynchronous operation.</returns>
    public override async Task Initialize()
    {
        await base.Initialize();
        // The color is read after base.Initialize and before any Update; an Update that runs
        // earlier draws with the default Color.
        _progressBarForegroundColor = _themeProvider.ActiveColorMapping.FastActivity_Tile_IconColor;

        // The false argument and the two display view models are passed through as is; the first
        // display is for the current value and the second for the target.
        await DailyProgressViewModel.Initialize(ConfigurationKeys.PhysicalActivityTargetSettingsEnabled,
            ConfigurationKeys.PhysicalActivityTargetSettings,
            false,
            _physicalActivityDisplayViewModel,
            _physicalActivityTargetDisplayViewModel);
    }

    /// <summary>
    /// Navigates to the physical activity dashboard.
    /// </summary>
    protected override async Task NavigateToDashboard(object param)
    {
        // Turning CanNavigate off makes the command's can-execute check fail, so a second tap
        // cannot push the dashboard twice while navigation runs. If NavigateAsync throws,
        // CanNavigate stays false.
        CanNavigate = false;
        await NavigationService.NavigateAsync(NavigationPaths.PhysicalActivityDashboard);
        CanNavigate = true;
    }

    /// <summary>
    /// Updates the daily progress view model with wellbeing data.
    /// </summary>
    /// <param name="wellbeingData">The wellbeing data.</param>
    public override async Task Update(WellbeingData wellbeingData)
    {
        // A null data set leaves the tile showing its previous progress.
        if (wellbeingData == null)
        {
            return;
        }

        // Movement time is walking plus running for today; for example 25 minutes of walking and
        // 10 of running show as 35 minutes. Running and walking records must both exist, since
        // Duration is read without a null check.
        var walkingDuration = wellbeingData.ForActualPeriod(ActualPeriod.Daily, Activity.Walking).Duration;
        var runningDuration = wellbeingData.ForActualPeriod(ActualPeriod.Daily, Activity.Running).Duration;

        await DailyProgressViewModel.Update(walkingDuration + runningDuration, _progressBarForegroundColor);
    }
}
