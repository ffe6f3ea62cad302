/*
 * Drives the hearing-activity menu tile, which shows today's listening time as a daily progress
 * bar and opens the hearing activity dashboard when tapped. Initialize must run before Update.
 * Initialize reads the bar color from the active theme. It then hands the hearing target
 * configuration keys and the two sum display view models to the shared
 * TimeSpanDailyProgressViewModel. Update feeds that model the daily Listening duration together
 * with the captured color.
 */
using System.Threading.Tasks;
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.ActiveHealth.ViewModel.ActivityDisplay;
using Component.Wellbeing.Contracts;
using Component.Wellbeing.Contracts.Models;
using System.Drawing;

namespace Component.Wellbeing.ActiveHealth.ViewModel.Menu
{
    public class HearingActivityMenuTileViewModel : MenuTileViewModel
    {
        /// <summary>
        /// Display view model for the actual listening time. It is only handed to the progress view
        /// model during Initialize and is not touched again here.
        /// </summary>
        private readonly HearingActivitySumDisplayViewModel _hearingActivityDisplayViewModel;
        /// <summary>
        /// Display view model for the listening target. Like the actual-time one, it is only passed
        /// on during Initialize.
        /// </summary>
        private readonly HearingActivitySumDisplayViewModel _hearingActivityTargetDisplayViewModel;
        private readonly IThemeProvider _themeProvider;
        private TimeSpanDailyProgressViewModel _dailyProgressViewModel;
        /// <summary>
        /// Stays at the default Color until Initialize reads the theme, so an Update before
        /// Initialize passes that default to the progress bar.
        /// </summary>
        private Color _progressBarForegroundColor;
        protected Activity ActivityType;

        public TimeSpanDailyProgressViewModel DailyProgressViewModel
        {
            get => _dailyProgressViewModel;
            set => SetValue(ref _dailyProgressViewModel, value);
        }

        public HearingActivityMenuTileViewModel(
            IUiThreadService uiThreadService,
            ILocalizationService localizationService,
            INavigationService navigationService,
            TimeSpanDailyProgressViewModel dailyProgressViewModel,
            HearingActivitySumDisplayViewModel hearingActivityDisplayViewModel,
            HearingActivitySumDisplayViewModel hearingActivityTargetDisplayViewModel,
            IThemeProvider themeProvider)
            : base(uiThreadService, localizationService, navigationService)
        {
            _dailyProgressViewModel = dailyProgressViewModel;
            MenuType = MenuTileType.HearingActivity;
            _hearingActivityDisplayViewModel = hearingActivityDisplayViewModel;
            _hearingActivityTargetDisplayViewModel = hearingActivityTargetDisplayViewModel;
            _themeProvider = themeProvider;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            // The theme is read once per Initialize, not per Update, so a later theme switch
            // reaches this bar only after Initialize runs again.
            _progressBarForegroundColor = _themeProvider.ActiveColorMapping.Hearing_MenuTile_IconColor;
            // The physical activity tile passes true as the third argument where this tile passes
            // false.
            await DailyProgressViewModel.Initialize(ConfigurationKeys.HearingActivityTargetSettingsEnabled,
                ConfigurationKeys.HearingActivityTargetSettings, false, _hearingActivityDisplayViewModel, _hearingActivityTargetDisplayViewModel);
        }

        protected override async Task NavigateToDashboard(object param)
        {
            // CanNavigate stays false for the whole awaited navigation, so the tile cannot start a
            // second navigation while one is in progress.
            CanNavigate = false;

            await NavigationService.NavigateAsync(NavigationPaths.HearingActivityDashboard);

            CanNavigate = true;
        }

        public override async Task Update(WellbeingData wellbeingData)
        {
            // With no data the progress bar keeps whatever it last showed.
            if (wellbeingData == null)
            {
                return;
            }

            // Only today's Listening record is used; its Duration is the whole figure sent to the
            // bar.
            var hearingActivity = wellbeingData.ForActualPeriod(ActualPeriod.Daily, Activity.Listening);
            var totalActivity = hearingActivity.Duration;

            await DailyProgressViewModel.Update(totalActivity, _progressBarForegroundColor);
        }
    }
}
