namespace Component.Wellbeing.ActiveHealth.ViewModel.Menu;

/// <summary>
/// Represents the view model for the social menu tile.
/// </summary>
public class SocialMenuTileViewModel : MenuTileViewModel
{
    private const int LevelDefault = 0;
    private const int LevelLow = 1;
    private const int LevelMedium = 2;
    private const int LevelHigh = 3;
    private const int LevelVeryHigh = 4;

    /// <summary>
    /// The base class also holds this service privately, so this class keeps its own copy.
    /// </summary>
    private readonly ILocalizationService _localizationService;

    private string _dailyActivity;

    /// <summary>
    /// Initializes a new instance of the <see cref="SocialMenuTileViewModel"/> class.
    /// </summary>
    /// <param name="uiThreadService">The UI thread service.</param>
    /// <param name="localizationService">The localization service.</param>
    /// <param name="navigationService">The navigation service.</param>
    public SocialMenuTileViewModel(
        IUiThreadService uiThreadService,
        ILocalizationService localizationService,
        INavigationService navigationService)
        : base(uiThreadService, localizationService, navigationService)
    {
        _localizationService = localizationService;
        MenuType = MenuTileType.SocialActivity;
    }

    /// <summary>
    /// Gets or sets the daily activity.
    /// </summary>
    public string DailyActivity
    {
        // Until the first Update, the tile shows the low level text, resolved lazily on first
        // read.
        get => _dailyActivity ??= _localizationService.GetLocalizedString("Wellbeing_Social_Low_Level");
        set => SetValue(ref _dailyActivity, value);
    }

    /// <summary>
    /// Navigates to the social activity dashboard.
    /// </summary>
    protected override async Task NavigateToDashboard(object param)
    {
        CanNavigate = false;
        await NavigationService.NavigateAsync(NavigationPaths.SocialActivityDashboard);
        CanNavigate = true;
    }

    /// <summary>
    /// Updates the social activity tile based on the wellbeing data.
    /// </summary>
    /// <param name="wellbeingData">The wellbeing data.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    public override Task Update(WellbeingData wellbeingData)
    {
        // A null data set keeps the last shown level.
        if (wellbeingData == null)
        {
            return Task.CompletedTask;
        }

        // A missing social record counts as LevelDefault, which shows the same text as LevelLow.
        var socialLevel = wellbeingData.ForActualPeriod(ActualPeriod.Daily, Activity.Social)?.Level ?? LevelDefault;
        // Levels run from 0 to 4; any other value throws ArgumentOutOfRangeException, with the
        // level itself as the parameter name.
        switch (socialLevel)
        {
            case LevelDefault:
            case LevelLow:
                DailyActivity = _localizationService.GetLocalizedString("Wellbeing_Social_Low_Level");
                break;
            case LevelMedium:
                DailyActivity = _localizationService.GetLocalizedString("Wellbeing_Social_Medium_Level");
                break;
            case LevelHigh:
                DailyActivity = _localizationService.GetLocalizedString("Wellbeing_Social_High_Level");
                break;
            case LevelVeryHigh:
                DailyActivity = _localizationService.GetLocalizedString("Wellbeing_Social_VeryHigh_Level");
                break;

            default:
                throw new ArgumentOutOfRangeException(socialLevel.ToString(CultureInfo.InvariantCulture), "Social Activity Level Unknown");
        }

        return Task.CompletedTask;
    }
}
