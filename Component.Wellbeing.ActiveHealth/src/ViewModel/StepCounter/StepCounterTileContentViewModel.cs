/*
 * Content of the step-counter tile. It shows today's step count as daily progress through an
 * injected IntDailyProgressViewModel. Initialize reads the progress-bar colour from the theme and
 * sets up the progress view with the step-target configuration keys and two steps display view
 * models. Update takes today's step-counter statistics and passes the count and the stored colour
 * on. The info popup is filled with the localized steps title and content.
 */
using System.Drawing;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.ActiveHealth.ViewModel.ActivityDisplay;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Contracts.Services;

namespace Component.Wellbeing.ActiveHealth.ViewModel.StepCounter;

public class StepCounterTileContentViewModel : TileContentViewModel
{
    private readonly StepsActivityDisplayViewModel _stepsActivityDisplayViewModel;
    /// <summary>
    /// A second instance of the same display type, passed alongside the first to the daily progress
    /// initialization.
    /// </summary>
    private readonly StepsActivityDisplayViewModel _stepsActivityTargetDisplayViewModel;
    private readonly IThemeProvider _themeProvider;
    private Color _progressBarForegroundColor;

    private IntDailyProgressViewModel _dailyProgressViewModel;
    public IntDailyProgressViewModel DailyProgressViewModel
    {
        get => _dailyProgressViewModel;
        set => SetValue(ref _dailyProgressViewModel, value);
    }

    public StepCounterTileContentViewModel(
        IUiThreadService uiThreadService,
        ILocalizationService localizationService,
        IPopupNavigationService popupNavigationService,
        InfoPopupViewModel infoPopupViewModel,
        IntDailyProgressViewModel dailyProgressViewModel,
        IWellbeingDataTrackingService wellbeingDataTrackingService,
        StepsActivityDisplayViewModel stepsActivityDisplayViewModel,
        StepsActivityDisplayViewModel stepsActivityTargetDisplayViewModel,
        IThemeProvider themeProvider)
        : base(uiThreadService, localizationService, popupNavigationService, infoPopupViewModel, wellbeingDataTrackingService)
    {
        _dailyProgressViewModel = dailyProgressViewModel;
        TileType = TileType.StepCounter;
        _stepsActivityDisplayViewModel = stepsActivityDisplayViewModel;
        _stepsActivityTargetDisplayViewModel = stepsActivityTargetDisplayViewModel;
        _themeProvider = themeProvider;
    }

    public override async Task Initialize()
    {
        await base.Initialize();
        // The colour is captured once here, so Update called before Initialize passes the default
        // Color.
        _progressBarForegroundColor = _themeProvider.ActiveColorMapping.Steps_MenuTile_IconColor;
        await DailyProgressViewModel.Initialize(ConfigurationKeys.StepCounterTargetSettingsEnabled, ConfigurationKeys.StepCounterTargetSettings, true, _stepsActivityDisplayViewModel, _stepsActivityTargetDisplayViewModel);
    }

    public override async Task Update(WellbeingData wellbeingData)
    {
        // Null data leaves the previous progress unchanged.
        if (wellbeingData == null)
        {
            return;
        }

        // Only today's figures for the StepCounter activity are used.
        var statistical = wellbeingData.ForActualPeriod(ActualPeriod.Today, Activity.StepCounter);
        // The variable holds the step count despite its name; Convert.ToInt32 throws
        // OverflowException if the value is outside the Int32 range.
        var actualDistance = System.Convert.ToInt32(statistical.StepCount);
        await DailyProgressViewModel.Update(actualDistance, _progressBarForegroundColor);
    }

    protected override async Task InitializeInfoPopupViewModel(InfoPopupType infoPopupType)
    {
        // The base setup runs first, then the title and content are always set to the steps
        // strings, whatever infoPopupType is.
        await base.InitializeInfoPopupViewModel(infoPopupType);
        InfoPopupViewModel.InitializeInfoPopup(
            LocalizationService.GetLocalizedString("Wellbeing_Steps_Info_Title"),
            LocalizationService.GetLocalizedString("Wellbeing_Steps_Info_Content"));
    }
}
