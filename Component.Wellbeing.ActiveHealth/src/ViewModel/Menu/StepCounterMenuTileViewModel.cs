using System.Drawing;

namespace Component.Wellbeing.ActiveHealth.ViewModel.Menu;

/// <summary>
/// Represents the view model for the step counter menu tile.
/// </summary>
public class StepCounterMenuTileViewModel : MenuTileViewModel
{
    private readonly StepsActivityDisplayViewModel _stepsActivityDisplayViewModel;
    private readonly StepsActivityDisplayViewModel _stepsActivityTargetDisplayViewModel;
    private readonly IThemeProvider _themeProvider;

    private IntDailyProgressViewModel _dailyProgressViewModel;
    private Color _progressBarForegroundColor;

    /// <summary>
    /// Initializes a new instance of the <see cref="StepCounterMenuTileViewModel"/> class.
    /// </summary>
    /// <param name="uiThreadService">The UI thread service.</param>
    /// <param name="localizationService">The localization service.</param>
    /// <param name="navigationService">The navigation service.</param>
    /// <param name="dailyProgressViewModel">The daily progress view model.</param>
    /// <param name="stepsActivityDisplayViewModel">The view model for displaying steps activity.</param>
    /// <param name="stepsActivityTargetDisplayViewModel">The view model for displaying steps activity target.</param>
    /// <param name="themeProvider">The theme provider.</param>
    public StepCounterMenuTileViewModel(
        IUiThreadService uiThreadService,
        ILocalizationService localizationService,
        INavigationService navigationService,
        IntDailyProgressViewModel dailyProgressViewModel,
        StepsActivityDisplayViewModel stepsActivityDisplayViewModel,
        StepsActivityDisplayViewModel stepsActivityTargetDisplayViewModel,
        IThemeProvider themeProvider)
        : base(uiThreadService, localizationService, navigationService)
    {
        DailyProgressViewModel = dailyProgressViewModel;
        MenuType = MenuTileType.StepCounter;
        // The field is declared after the constructor but is still assigned here; Update reads
        // Activity.Steps directly instead of this field.
        ActivityType = Activity.Steps;
        _stepsActivityDisplayViewModel = stepsActivityDisplayViewModel;
        _stepsActivityTargetDisplayViewModel = stepsActivityTargetDisplayViewModel;
        _themeProvider = themeProvider;
    }

    protected Activity ActivityType;

    /// <summary>
    /// Gets or sets the daily progress view model.
    /// </summary>
    public IntDailyProgressViewModel DailyProgressViewModel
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
        // Read before the first Update so the progress bar uses the step tile's theme color.
        _progressBarForegroundColor = _themeProvider.ActiveColorMapping.Steps_MenuTile_IconColor;

        await DailyProgressViewModel.Initialize(ConfigurationKeys.StepCounterTargetSettingsEnabled,
            ConfigurationKeys.StepCounterTargetSettings,
            false,
            _stepsActivityDisplayViewModel,
            _stepsActivityTargetDisplayViewModel);
    }

    /// <summary>
    /// Navigates to the step counter dashboard.
    /// </summary>
    protected override async Task NavigateToDashboard(object param)
    {
        // Disabled during navigation so repeated taps cannot open the dashboard twice.
        CanNavigate = false;
        await NavigationService.NavigateAsync(NavigationPaths.StepCounterDashboard);
        CanNavigate = true;
    }

    /// <summary>
    /// Updates the daily progress view model with wellbeing data.
    /// </summary>
    /// <param name="wellbeingData">The wellbeing data.</param>
    public override async Task Update(WellbeingData wellbeingData)
    {
        if (wellbeingData == null)
        {
            return;
        }

        // StepCount is converted to int for the int progress view model; Convert.ToInt32 rounds
        // fractional values and throws OverflowException above int.MaxValue. A missing daily steps
        // record counts as zero steps.
        var stepCount = Convert.ToInt32(wellbeingData.ForActualPeriod(ActualPeriod.Daily, Activity.Steps)?.StepCount ?? 0);
        await DailyProgressViewModel.Update(stepCount, _progressBarForegroundColor);
    }
}
