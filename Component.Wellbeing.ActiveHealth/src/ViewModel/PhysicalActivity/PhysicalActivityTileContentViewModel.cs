/*
 * Content of the movement tile, which shows today's total movement (moderate plus fast) as
 * progress toward a daily target through a shared TimeSpanDailyProgressViewModel. Initialize reads
 * the movement color from the active theme and configures the progress model with the physical
 * activity target keys and the actual and target display view models. Update should follow it,
 * since it passes that captured color with every new total. The info popup always shows the same
 * general movement text.
 */
using System;
using System.Drawing;
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.Contracts;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Contracts.Services;
using System.Threading.Tasks;
using Component.Wellbeing.ActiveHealth.ViewModel.ActivityDisplay;

namespace Component.Wellbeing.ActiveHealth.ViewModel.PhysicalActivity
{
    public class PhysicalActivityTileContentViewModel : TileContentViewModel
    {
        /// <summary>
        /// Display view model for the actual movement time. It is only handed to the progress view
        /// model in Initialize.
        /// </summary>
        private readonly PhysicalActivitySumDisplayViewModel _physicalActivityDisplayViewModel;
        /// <summary>
        /// Display view model for the movement target. It is only handed to the progress view model
        /// in Initialize.
        /// </summary>
        private readonly PhysicalActivitySumDisplayViewModel _physicalActivityTargetDisplayViewModel;
        private readonly IThemeProvider _themeProvider;
        private TimeSpanDailyProgressViewModel _dailyProgressViewModel;
        /// <summary>
        /// Stays at the default Color until Initialize reads the theme.
        /// </summary>
        private Color _progressBarForegroundColor;

        public TimeSpanDailyProgressViewModel DailyProgressViewModel
        {
            get => _dailyProgressViewModel;
            set => SetValue(ref _dailyProgressViewModel, value);
        }

        public PhysicalActivityTileContentViewModel(
            IUiThreadService uiThreadService,
            ILocalizationService localizationService,
            IPopupNavigationService popupNavigationService,
            InfoPopupViewModel infoPopupViewModel,
            TimeSpanDailyProgressViewModel dailyProgressViewModel,
            IWellbeingDataTrackingService wellbeingDataTrackingService,
            PhysicalActivitySumDisplayViewModel physicalActivityDisplayViewModel,
            PhysicalActivitySumDisplayViewModel physicalActivityTargetDisplayViewModel,
            IThemeProvider themeProvider) : base(uiThreadService,
                        localizationService, popupNavigationService, infoPopupViewModel, wellbeingDataTrackingService)
        {
            DailyProgressViewModel = dailyProgressViewModel;
            // Marks this content as the plain movement tile, as opposed to the detailed movement
            // tile.
            TileType = TileType.Movement;
            _physicalActivityDisplayViewModel = physicalActivityDisplayViewModel;
            _physicalActivityTargetDisplayViewModel = physicalActivityTargetDisplayViewModel;
            _themeProvider = themeProvider;
        }

        public override async Task Initialize()
        {
            await base.Initialize();

            _progressBarForegroundColor = _themeProvider.ActiveColorMapping.Movement_MenuTile_IconColor;
            // This tile passes true as the third argument where the hearing menu tile passes
            // false.
            await DailyProgressViewModel.Initialize(ConfigurationKeys.PhysicalActivityTargetSettingsEnabled,
                ConfigurationKeys.PhysicalActivityTargetSettings, true, _physicalActivityDisplayViewModel, _physicalActivityTargetDisplayViewModel);
        }

        public override async Task Update(WellbeingData wellbeingData)
        {
            if (wellbeingData == null)
            {
                // Null data leaves the progress bar unchanged.
                return;
            }

            var modTodaysActivity = wellbeingData.ForActualPeriod(ActualPeriod.Daily, Activity.ModerateActivity);
            var fastTodaysActivity = wellbeingData.ForActualPeriod(ActualPeriod.Daily, Activity.FastMovement);

            // Moderate and fast time both count toward the target; for example, 20 min moderate
            // plus 15 min fast sends 35 min to the bar.
            var todaysActivity = modTodaysActivity.Duration + fastTodaysActivity.Duration;
            await DailyProgressViewModel.Update(todaysActivity, _progressBarForegroundColor);
        }

        protected override async Task InitializeInfoPopupViewModel(InfoPopupType infoPopupType)
        {
            await base.InitializeInfoPopupViewModel(infoPopupType);

            // Every popup type gets the same title and general text here, unlike the details tile,
            // which switches on the type and throws for unknown values.
            InfoPopupViewModel.InitializeInfoPopup(
                LocalizationService.GetLocalizedString("Wellbeing_Movement_Moderate_Title"),
                LocalizationService.GetLocalizedString("Wellbeing_Movement_General_Info"));
        }
    }
}
