namespace Component.Wellbeing.ActiveHealth.ViewModel.Menu;

/// <summary>
/// Represents the view model for a menu tile in the wellbeing component.
/// </summary>
public abstract class MenuTileViewModel : ViewModelBase
{
    /// <summary>
    /// Kept here so the header can be resolved from MenuType in InitializeValues.
    /// </summary>
    private readonly ILocalizationService _localizationService;

    private MenuTileType _menuType;
    private string _tileHeader;
    private bool _canNavigate = true;

    /// <summary>
    /// Initializes a new instance of the <see cref="MenuTileViewModel"/> class.
    /// </summary>
    /// <param name="uiThreadService">The UI thread service.</param>
    /// <param name="localizationService">The localization service.</param>
    /// <param name="navigationService">The navigation service.</param>
    protected MenuTileViewModel(
        IUiThreadService uiThreadService,
        ILocalizationService localizationService,
        INavigationService navigationService)
        : base(uiThreadService)
    {
        _localizationService = localizationService;
        NavigationService = navigationService;
    }

    /// <summary>
    /// Gets or sets the tile header.
    /// </summary>
    public string TileHeader
    {
        get => _tileHeader;
        set => SetValue(ref _tileHeader, value);
    }

    /// <summary>
    /// The navigation service.
    /// </summary>
    protected readonly INavigationService NavigationService;

    /// <summary>
    /// Gets or sets the menu type.
    /// </summary>
    public MenuTileType MenuType
    {
        get => _menuType;
        set => SetValue(ref _menuType, value);
    }

    /// <summary>
    /// Gets or sets a value indicating whether the tile user can perform navigation.
    /// </summary>
    public bool CanNavigate
    {
        get => _canNavigate;
        set => SetValue(ref _canNavigate, value);
    }

    /// <summary>
    /// Gets the command for navigating to the dashboard.
    /// </summary>
    public IAsyncCommand NavigateToDashboardCommand => new AsyncCommand(NavigateToDashboard, _ => CanNavigate);

    /// <summary>
    /// Initializes the properties of the <see cref="MenuTileViewModel"/> class.
    /// </summary>
    protected void InitializeValues()
    {
        // MenuType must be set before this runs, so each derived constructor assigns it; an
        // unmatched value throws InvalidEnumArgumentException and stops Initialize before colors
        // are read.
        switch (MenuType)
        {
            case MenuTileType.HearingActivity:
                TileHeader = _localizationService.GetLocalizedString("Wellbeing_Hearing_Title");
                break;
            case MenuTileType.SocialActivity:
                TileHeader = _localizationService.GetLocalizedString("Wellbeing_Social_Title");
                break;
            case MenuTileType.StepCounter:
                TileHeader = _localizationService.GetLocalizedString("Wellbeing_StepCounter_Title");
                break;
            case MenuTileType.Movement:
                TileHeader = _localizationService.GetLocalizedString("Wellbeing_Menu_Movement_Title");
                break;
            default:
                // Any MenuTileType added later needs a case here, or initializing that tile
                // throws.
                throw new InvalidEnumArgumentException();
        }
    }

    /// <summary>
    /// Initializes the view model.
    /// </summary>
    /// <returns>A task representing the asynchronous operation.</returns>
    public override async Task Initialize()
    {
        // The header is set first so the tile has a title even when reading colors takes time or
        // fails.
        InitializeValues();

        // Derived tiles override this hook; the base version completes at once, so tiles without
        // colors need no override.
        await ReadProgressBarColors();
    }

    /// <summary>
    /// Reads the progress bar colors asynchronously.
    /// </summary>
    /// <returns>A task representing the asynchronous operation.</returns>
    protected virtual Task ReadProgressBarColors() => Task.CompletedTask;

    /// <summary>
    /// Updates the tile based on the provided wellbeing data.
    /// </summary>
    /// <param name="wellbeingData">The wellbeing data.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    public abstract Task Update(WellbeingData wellbeingData);

    /// <summary>
    /// Navigates to the dashboard asynchronously.
    /// </summary>
    /// <param name="param"> Some parameter you can pass over the asynchronous operation.</param>
    /// <returns>A task representing the asynchronous operation.</returns>
    protected abstract Task NavigateToDashboard(object param);
}
