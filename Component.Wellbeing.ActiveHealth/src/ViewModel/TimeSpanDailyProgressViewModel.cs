using System;
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.ActiveHealth.ViewModel.Charts;

namespace Component.Wellbeing.ActiveHealth.ViewModel
{
    /// <summary>
    /// Progress of a daily time goal, e.g. minutes of movement or hours of wearing.
    /// </summary>
    public class TimeSpanDailyProgressViewModel : DailyProgressViewModel<TimeSpan>
    {
        /// <summary>
        /// Creates the progress view model.
        /// </summary>
        public TimeSpanDailyProgressViewModel(IUiThreadService uiThreadService,
                                              IConfigurationService configurationService,
                                              ILocalizationService localizationService,
                                              IDeviceInformationService deviceInformationService,
                                              IThemeProvider themeProvider,
                                              TileProgressChartViewModel tileProgressChartViewModel)
            : base(uiThreadService, configurationService, localizationService, deviceInformationService, themeProvider, tileProgressChartViewModel)
        {
        }

        /// <inheritdoc />
        protected override void SetDailyActivity(TimeSpan dailyActivity)
        {
            ActivityDisplayViewModel.UpdateForOverview(dailyActivity);
        }

        /// <inheritdoc />
        protected override double CalculateProgress(TimeSpan dailyActivity)
        {
            if (!IsGoalEnabled)
            {
                return 0;
            }

            return Math.Floor(dailyActivity.TotalMilliseconds / DailyGoal.TotalMilliseconds * 100);
        }
    }
}
