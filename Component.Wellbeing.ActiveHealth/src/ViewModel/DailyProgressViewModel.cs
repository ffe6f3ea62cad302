/*
 * Generic base for a daily-goal tile that shows today's activity of type T against a configured
 * goal, as a text and a progress bar. Subclasses supply how the activity is shown and how a
 * progress percentage is computed. The keyed Initialize must run first: it stores both
 * configuration keys, reads the enabled flag and the goal, and loads the localized texts,
 * background colour and line size. After that, Update and configuration-change events redraw on
 * the UI thread through UpdateDailyProgress, which sets the activity, computes the percentage,
 * writes the text and reinitializes the chart. The last activity and colour are cached so that a
 * goal change can redraw without new data.
 */
using Component.Contracts;
using Component.Contracts.Models;
using Component.Wellbeing.ActiveHealth.ViewModel.ActivityDisplay;
using Component.Wellbeing.ActiveHealth.Extensions;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.ActiveHealth.ViewModel.Charts;
using DrawingColor = System.Drawing.Color;
using System.Globalization;

namespace Component.Wellbeing.ActiveHealth.ViewModel
{
    public abstract class DailyProgressViewModel<T> : ViewModelBase
    {
        private readonly IConfigurationService _configurationService;
        private readonly ILocalizationService _localizationService;
        private readonly IDeviceInformationService _deviceInformationService;
        private readonly IThemeProvider _themeProvider;

        private string _achievementText;
        private DrawingColor _backgroundColor;
        /// <summary>
        /// Protected so that subclasses can compare activity with the goal in CalculateProgress; it
        /// is only set through UpdateDailyGoal.
        /// </summary>
        protected T DailyGoal;
        private T _currentDailyActivity;
        private DrawingColor _foregroundColor;
        private int _lineSize;
        private string _goalAchieved;
        private string _noGoalSetText;
        private ConfigurationKey<T> _goalConfigurationKey;
        private ConfigurationKey<bool> _goalEnabledConfigurationKey;
        private bool _isGoalEnabled;
        private bool _isGoalVisible;
        /// <summary>
        /// Keeps the caller's visibility request, so a later change of the enabled flag can
        /// recompute IsGoalVisible.
        /// </summary>
        private bool _isGoalVisibleRequested;
        private TileProgressChartViewModel _tileProgressChartViewModel;
        private ActivitySumDisplayViewModel<T> _activitySumDisplayViewModel;
        private ActivitySumDisplayViewModel<T> _activityTargetDisplayViewModel;

        protected abstract void SetDailyActivity(T dailyActivity);
        protected abstract double CalculateProgress(T dailyActivity);

        public bool IsGoalEnabled
        {
            get => _isGoalEnabled;
            set => SetValue(ref _isGoalEnabled, value);
        }

        public bool IsGoalVisible
        {
            get => _isGoalVisible;
            set => SetValue(ref _isGoalVisible, value);
        }

        public string AchievementText
        {
            get => _achievementText;
            set => SetValue(ref _achievementText, value);
        }

        public TileProgressChartViewModel TileProgressChartViewModel
        {
            get => _tileProgressChartViewModel;
            set => SetValue(ref _tileProgressChartViewModel, value);
        }

        public ActivitySumDisplayViewModel<T> ActivityDisplayViewModel
        {
            get => _activitySumDisplayViewModel;
            set => SetValue(ref _activitySumDisplayViewModel, value);
        }
        public ActivitySumDisplayViewModel<T> ActivityTargetDisplayViewModel
        {
            get => _activityTargetDisplayViewModel;
            set => SetValue(ref _activityTargetDisplayViewModel, value);
        }

        protected DailyProgressViewModel(
            IUiThreadService uiThreadService,
            IConfigurationService configurationService, 
            ILocalizationService localizationService,
            IDeviceInformationService deviceInformationService,
            IThemeProvider themeProvider,
            TileProgressChartViewModel tileProgressChartViewModel) : base(uiThreadService)
        {
            _configurationService = configurationService;
            _localizationService = localizationService;
            _deviceInformationService = deviceInformationService;
            _themeProvider = themeProvider;
            TileProgressChartViewModel = tileProgressChartViewModel;

            // Subscribed before any key exists; the null checks in the handler ignore events until
            // Initialize stores the keys.
            _configurationService.ConfigurationChanged += OnConfigurationChanged;
        }

        public async Task Initialize(ConfigurationKey<bool> goalEnabledConfigurationKey, ConfigurationKey<T> goalConfigurationKey,  bool isGoalVisible, 
            ActivitySumDisplayViewModel<T> activitySumDisplayViewModel, ActivitySumDisplayViewModel<T> activityTargetDisplayViewModel)
        {
            await Initialize();
            _goalEnabledConfigurationKey = goalEnabledConfigurationKey;
            _goalConfigurationKey = goalConfigurationKey;
            IsGoalEnabled = await _configurationService.GetConfiguration(_goalEnabledConfigurationKey);
            _isGoalVisibleRequested = isGoalVisible;
            // The goal is visible only when it is enabled in configuration and was also requested;
            // for example, enabled true with requested false keeps it hidden.
            IsGoalVisible = IsGoalEnabled && isGoalVisible;
            ActivityDisplayViewModel = activitySumDisplayViewModel;
            ActivityTargetDisplayViewModel = activityTargetDisplayViewModel;
            var dailyGoal = await _configurationService.GetConfiguration(_goalConfigurationKey);
            // Must come after ActivityTargetDisplayViewModel is assigned above, since
            // UpdateDailyGoal calls into that view model. It runs on the UI thread because it
            // changes bound display state.
            await UiThreadService.ExecuteOnUiThread(() => { UpdateDailyGoal(dailyGoal); });
            ReadTextsFromLocalizationService();
            _backgroundColor = _themeProvider.ActiveColorMapping.DailyGoals_ProgressBackgroundColor;
            CalculateLineSize();
        }

        private void CalculateLineSize()
        {
            var density = _deviceInformationService.GetDeviceMainDisplayDensity();
            // Example: a density of 3 gives a line size of 12, while a density of exactly 2 gives
            // 7, because the test is strictly greater than 2.
            _lineSize = density > 2 ? 12 : 7;
        }

        private void ReadTextsFromLocalizationService()
        {
            _goalAchieved = _localizationService.GetLocalizedString("Wellbeing_ActivityTile_GoalAchieved");
            _noGoalSetText = _localizationService.GetLocalizedString("Wellbeing_ActivityTile_Goal_Not_Set");
        }

        /// <summary>
        /// One event can carry both keys; the progress is then redrawn once in each branch.
        /// </summary>
        private void OnConfigurationChanged(object sender, ConfigurationChangedEventArgs e)
        {
            if (_goalEnabledConfigurationKey is not null && e.TryGetValue(_goalEnabledConfigurationKey, out var isGoalEnabled))
            {
                IsGoalEnabled = isGoalEnabled;
                IsGoalVisible = isGoalEnabled && _isGoalVisibleRequested;
                // Not awaited. The redraw uses the activity and colour cached by the last Update,
                // which are default values until an Update has completed.
                UiThreadService.ExecuteOnUiThread(() => { UpdateDailyProgress(_currentDailyActivity, _foregroundColor); });
            }

            if (_goalConfigurationKey is not null && e.TryGetValue(_goalConfigurationKey, out var newGoal))
            {
                UiThreadService.ExecuteOnUiThread(() =>
                {
                    UpdateDailyGoal(newGoal);
                    UpdateDailyProgress(_currentDailyActivity, _foregroundColor);
                });
            }
        }

        public async Task Update(T dailyActivity, DrawingColor foregroundColor)
        {
            // The cache is written only after the UI-thread redraw completes, so a configuration
            // change handled in between redraws with the previous values.
            await UiThreadService.ExecuteOnUiThread(() => { UpdateDailyProgress(dailyActivity, foregroundColor); });
            _currentDailyActivity = dailyActivity;
            _foregroundColor = foregroundColor;
        }

        private void UpdateDailyProgress(T dailyActivity, DrawingColor foregroundColor)
        {
            SetDailyActivity(dailyActivity);
            var percentage = CalculateProgress(dailyActivity);
            SetAchievementText(percentage);
            DrawProgressBar(percentage, foregroundColor);
        }

        private void SetAchievementText(double percentage)
        {
            // With the goal disabled, the no-goal text is shown whatever the percentage is.
            if (!IsGoalEnabled)
            {
                AchievementText = _noGoalSetText;
                return;
            }

            // The localized text is used as a format string with the percentage as argument 0; the
            // invariant culture keeps the number format the same on every device locale.
            AchievementText = string.Format(CultureInfo.InvariantCulture, _goalAchieved, percentage);
        }

        private void UpdateDailyGoal(T dailyGoal)
        {
            DailyGoal = dailyGoal;
            // Requires the keyed Initialize to have assigned the target display view model,
            // because this call goes through that field.
            _activityTargetDisplayViewModel.UpdateForGoal(dailyGoal);
        }

        private void DrawProgressBar(double percentage, DrawingColor foregroundColor)
        {
            // The chart is reinitialized on every redraw. The percentage is narrowed to float, and
            // both colours are converted to MAUI colours.
            TileProgressChartViewModel.Initialize(_lineSize, (float)percentage, _backgroundColor.ToMauiColor(), foregroundColor.ToMauiColor());
        }
    }
}
