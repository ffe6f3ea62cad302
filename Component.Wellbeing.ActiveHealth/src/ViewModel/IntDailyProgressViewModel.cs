/*
 * Daily progress view model for integer activity values. It forwards the raw daily value to the
 * activity display and turns it into a whole-number percentage of the daily goal, or 0 when the
 * goal is disabled.
 */
using System;
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.ActiveHealth.ViewModel.Charts;

namespace Component.Wellbeing.ActiveHealth.ViewModel
{
    /// <summary>
    /// View model class which handles int as type of daily activity. Other daily activities with int type, have to extend from this class
    /// </summary>
    public class IntDailyProgressViewModel : DailyProgressViewModel<int>
    {
        public IntDailyProgressViewModel(IUiThreadService uiThreadService,
                                         IConfigurationService configurationService,
                                         ILocalizationService localizationService,
                                         IDeviceInformationService deviceInformationService,
                                         IThemeProvider themeProvider,
                                         TileProgressChartViewModel tileProgressChartViewModel)
            : base(uiThreadService, configurationService, localizationService, deviceInformationService, themeProvider, tileProgressChartViewModel)
        {
        }

        protected override void SetDailyActivity(int dailyActivity)
        {
            ActivityDisplayViewModel.UpdateForOverview(dailyActivity);
        }

        protected override double CalculateProgress(int dailyActivity)
        {
            if (!IsGoalEnabled)
            {
                return 0;
            }

            // Converting to double avoids integer division, which would truncate 4500/6000 to 0
            // before scaling.
            var dailyActivityDouble = (double)dailyActivity;
            var dailyGoal = (double)DailyGoal;

            // Floors rather than rounds, so 7999 of 8000 gives 99, not 100. Values above the goal
            // exceed 100, for example 12000 of 10000 gives 120. A zero goal gives infinity, or NaN
            // when the activity is also zero.
            return Math.Floor(dailyActivityDouble / dailyGoal * 100);
        }
    }
}
