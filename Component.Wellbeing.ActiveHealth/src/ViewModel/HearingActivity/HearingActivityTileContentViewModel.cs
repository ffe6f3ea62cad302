/*
 * Tile content for hearing activity, built on the shared tile base, with progress display
 * delegated to a TimeSpanDailyProgressViewModel. Initialize must run before Update. It runs base
 * setup, caches the hearing tile color from the active theme, and wires the progress view model to
 * the hearing goal settings and two hearing display view models. Update then feeds in the hearing
 * duration of the last readout period together with that color. The info popup is filled with
 * hearing texts after base setup.
 */
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.ActiveHealth.ViewModel.ActivityDisplay;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Contracts.Services;
using System.Drawing;

namespace Component.Wellbeing.ActiveHealth.ViewModel.HearingActivity;

public class HearingActivityTileContentViewModel : TileContentViewModel
{
    private readonly HearingActivitySumDisplayViewModel _hearingActivityDisplayViewModel;
    private readonly HearingActivitySumDisplayViewModel _hearingActivityTargetDisplayViewModel;
    private readonly IThemeProvider _themeProvider;
    private TimeSpanDailyProgressViewModel _dailyProgressViewModel;
    /// <summary>
    /// A System.Drawing.Color read from the theme in Initialize; before that it is the struct
    /// default.
    /// </summary>
    private System.Drawing.Color _progressBarForegroundColor;

    public TimeSpanDailyProgressViewModel DailyProgressViewModel
    {
        get => _dailyProgressViewModel;
        set => SetValue(ref _dailyProgressViewModel, value);
    }
    public HearingActivityTileContentViewModel(IUiThreadService uiThreadService, ILocalizationService localizationService, IPopupNavigationService popupNavigationService, InfoPopupViewModel infoPopupViewModel, TimeSpanDailyProgressViewModel dailyProgressViewModel, IWellbeingDataTrackingService wellbeingDataTrackingService, HearingActivitySumDisplayViewModel hearingActivityDisplayViewModel,
        HearingActivitySumDisplayViewModel hearingActivityTargetDisplayViewModel, IThemeProvider themeProvider)
        : base(uiThreadService, localizationService, popupNavigationService, infoPopupViewModel, wellbeingDataTrackingService)
    {
        DailyProgressViewModel = dailyProgressViewModel;
        TileType = ActiveHealth.Helper.TileType.HearingActivity;
        ActivityType = Activity.Hearing;
        _hearingActivityDisplayViewModel = hearingActivityDisplayViewModel;
        _hearingActivityTargetDisplayViewModel = hearingActivityTargetDisplayViewModel;
        _themeProvider = themeProvider;
    }

    public override async Task Initialize()
    {
        await base.Initialize();
        _progressBarForegroundColor = _themeProvider.ActiveColorMapping.Hearing_MenuTile_IconColor;
        // Passes the hearing enabled and target configuration keys, along with the actual and
        // target display view models, to the progress view model.
        await DailyProgressViewModel.Initialize(ConfigurationKeys.HearingActivityTargetSettingsEnabled, ConfigurationKeys.HearingActivityTargetSettings, true, _hearingActivityDisplayViewModel, _hearingActivityTargetDisplayViewModel);
    }

    public override async Task Update(WellbeingData wellbeingData)
    {
        // A null payload leaves the progress untouched.
        if (wellbeingData == null)
        {
            return;
        }

        // Only the hearing duration for the LastFitnessDataReadout period is used; other
        // activities in the data are ignored.
        var timeSpan = wellbeingData.ForActualPeriod(ActualPeriod.LastFitnessDataReadout, Activity.Hearing).Duration;
        await DailyProgressViewModel.Update(timeSpan, _progressBarForegroundColor);
    }


    protected override async Task InitializeInfoPopupViewModel(ActiveHealth.Helper.InfoPopupType infoPopupType)
    {
        await base.InitializeInfoPopupViewModel(infoPopupType);

        // Runs after base setup, so the hearing title and content are the values the popup ends up
        // with.
        InfoPopupViewModel.InitializeInfoPopup(
            LocalizationService.GetLocalizedString("Wellbeing_Hearing_Info_Title"),
            LocalizationService.GetLocalizedString("Wellbeing_Hearing_Info_Content"));
    }
}
