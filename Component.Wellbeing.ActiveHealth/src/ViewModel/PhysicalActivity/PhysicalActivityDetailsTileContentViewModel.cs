/*
 * Content of the detailed movement tile. It splits today's movement into moderate and fast
 * durations and shows each in its own sum display view model. It also fills the shared info popup
 * with a title and text for the activity kind requested. Update does all its work synchronously
 * and returns an already completed task.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.Contracts;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Contracts.Services;
using Component.Wellbeing.ActiveHealth.ViewModel.ActivityDisplay;

namespace Component.Wellbeing.ActiveHealth.ViewModel.PhysicalActivity
{
    public class PhysicalActivityDetailsTileContentViewModel : TileContentViewModel
    {
        /// <summary>
        /// Shows today's fast movement time. It is updated in overview mode only.
        /// </summary>
        private PhysicalActivitySumDisplayViewModel _dailyFastMovementDisplayViewModel;
        /// <summary>
        /// Shows today's moderate movement time. It is updated in overview mode only.
        /// </summary>
        private PhysicalActivitySumDisplayViewModel _dailyModerateMovementDisplayViewModel;

        public PhysicalActivitySumDisplayViewModel DailyModerateMovementDisplayViewModel
        {
            get => _dailyModerateMovementDisplayViewModel;
            set => SetValue(ref _dailyModerateMovementDisplayViewModel, value);
        }

        public PhysicalActivitySumDisplayViewModel DailyFastMovementDisplayViewModel
        {
            get => _dailyFastMovementDisplayViewModel;
            set => SetValue(ref _dailyFastMovementDisplayViewModel, value);
        }

        public PhysicalActivityDetailsTileContentViewModel(
            IUiThreadService uiThreadService,
            ILocalizationService localizationService,
            IPopupNavigationService popupNavigationService,
            InfoPopupViewModel infoPopupViewModel,
            IWellbeingDataTrackingService wellbeingDataTrackingService,
            PhysicalActivitySumDisplayViewModel dailyModerateMovementDisplayViewModel,
            PhysicalActivitySumDisplayViewModel dailyFastMovementDisplayViewModel)
            : base(uiThreadService, localizationService, popupNavigationService,
                  infoPopupViewModel, wellbeingDataTrackingService)
        {
            // Marks this content as the detailed movement tile, the same TileType the dashboard
            // passes when initializing its Details tile.
            TileType = TileType.DetailedMovement;
            _dailyModerateMovementDisplayViewModel = dailyModerateMovementDisplayViewModel;
            _dailyFastMovementDisplayViewModel = dailyFastMovementDisplayViewModel;
        }

        public override Task Update(WellbeingData wellbeingData)
        {
            // Null data leaves both displays at their previous values.
            if (wellbeingData == null)
            {
                return Task.CompletedTask;
            }

            // Moderate Activity
            var actualModerateActivity = wellbeingData.ForActualPeriod(ActualPeriod.Daily, Activity.ModerateActivity).Duration;

            // Fast Activity
            var actualFastActivity = wellbeingData.ForActualPeriod(ActualPeriod.Daily, Activity.FastMovement).Duration;

            // The overview update is used because these are single-day actuals. The history view
            // model uses UpdateForHistory for summed multi-day durations.
            DailyModerateMovementDisplayViewModel.UpdateForOverview(actualModerateActivity);
            DailyFastMovementDisplayViewModel.UpdateForOverview(actualFastActivity);

            return Task.CompletedTask;
        }

        protected override async Task InitializeInfoPopupViewModel(InfoPopupType infoPopupType)
        {
            // We need to call this method to make sure that base logic is initialized
            await base.InitializeInfoPopupViewModel(infoPopupType);

            // Base initialization has already run when this dispatch happens. Only
            // ModerateActivity and FastActivity are handled; any other popup type throws
            // InvalidEnumArgumentException carrying its numeric value.
            switch (infoPopupType)
            {
                case InfoPopupType.ModerateActivity:
                    InitializeModerateActivityInfoPopup();
                    break;

                case InfoPopupType.FastActivity:
                    InitializeFastActivityInfoPopup();
                    break;

                default:
                    throw new InvalidEnumArgumentException(nameof(infoPopupType), (int)infoPopupType, typeof(InfoPopupType));
            }
        }

        private void InitializeModerateActivityInfoPopup()
        {
            // Fills the popup with the moderate movement title and explanatory text, both looked
            // up by localization key.
            InfoPopupViewModel.InitializeInfoPopup(
                LocalizationService.GetLocalizedString("Wellbeing_Activity_Moderate_Tile_Title"),
                LocalizationService.GetLocalizedString("Wellbeing_Movement_Moderate_Info"));
        }

        private void InitializeFastActivityInfoPopup()
        {
            // Fills the popup with the fast movement title and explanatory text, both looked up by
            // localization key.
            InfoPopupViewModel.InitializeInfoPopup(
                LocalizationService.GetLocalizedString("Wellbeing_Activity_Fast_Tile_Title"),
                LocalizationService.GetLocalizedString("Wellbeing_Movement_Fast_Info"));
        }
    }
}
