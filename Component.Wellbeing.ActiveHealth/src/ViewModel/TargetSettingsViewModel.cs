using System.ComponentModel;
using System.Threading.Tasks;
using Component.Contracts;
using Component.Contracts.Models;
using Component.Wellbeing.ActiveHealth.Extensions;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.ActiveHealth.ViewModel.Charts;
using Component.Wellbeing.Contracts.Models;
using DrawingColor = System.Drawing.Color;

namespace Component.Wellbeing.ActiveHealth.ViewModel
{
    /// <summary>
    /// The daily goal of a category on its dashboard: today's progress against the stored goal, drawn
    /// as a circle, and the popup that changes the goal.
    /// </summary>
    public abstract class TargetSettingsViewModel<T> : ViewModelBase
    {
        private readonly IConfigurationService _configurationService;
        private readonly IDeviceInformationService _deviceInformationService;
        private readonly IThemeProvider _themeProvider;
        private ActiveHealthCategory _category;
        private string _targetActivityLabel;
        private DrawingColor _targetSettingsColor;
        private T _currentProgress;
        private T _target;
        private bool _isTargetSettingsEnabled;

        /// <summary>
        /// Creates the goal view model.
        /// </summary>
        protected TargetSettingsViewModel(
            IUiThreadService uiThreadService,
            ILocalizationService localizationService,
            IConfigurationService configurationService,
            IPopupNavigationService popupNavigationService,
            TargetSettingsPopupViewModel<T> targetSettingsPopupViewModel,
            IDeviceInformationService deviceInformationService,
            IThemeProvider themeProvider,
            CircularProgressChartViewModel circularProgressChartViewModel) : base(uiThreadService)
        {
            _configurationService = configurationService;
            _deviceInformationService = deviceInformationService;
            _themeProvider = themeProvider;
            TargetSettingsPopupViewModel = targetSettingsPopupViewModel;
            CircularProgressChartViewModel = circularProgressChartViewModel;
            _configurationService.ConfigurationChanged += OnConfigurationChanged;
        }

        /// <summary>
        /// Where the goal is stored.
        /// </summary>
        public ConfigurationKey<T> TargetSettingsConfigurationKey { get; protected set; }

        /// <summary>
        /// Where it is stored whether the goal is switched on.
        /// </summary>
        public ConfigurationKey<bool> TargetSettingsEnabledConfigurationKey { get; protected set; }

        /// <summary>
        /// The popup that changes the goal.
        /// </summary>
        public TargetSettingsPopupViewModel<T> TargetSettingsPopupViewModel { get; }

        /// <summary>
        /// The circle showing today's share of the goal.
        /// </summary>
        public CircularProgressChartViewModel CircularProgressChartViewModel { get; }

        /// <summary>
        /// The name of the measured activity.
        /// </summary>
        public string TargetActivityLabel
        {
            get => _targetActivityLabel;
            set => SetValue(ref _targetActivityLabel, value);
        }

        /// <summary>
        /// The colour of the progress.
        /// </summary>
        public DrawingColor TargetSettingsColor
        {
            get => _targetSettingsColor;
            set => SetValue(ref _targetSettingsColor, value);
        }

        /// <summary>
        /// Today's activity.
        /// </summary>
        public T CurrentProgress
        {
            get => _currentProgress;
            set => SetValue(ref _currentProgress, value);
        }

        /// <summary>
        /// The daily goal.
        /// </summary>
        public T Target
        {
            get => _target;
            set => SetValue(ref _target, value);
        }

        /// <summary>
        /// Whether the goal is switched on.
        /// </summary>
        public bool IsTargetSettingsEnabled
        {
            get => _isTargetSettingsEnabled;
            set => SetValue(ref _isTargetSettingsEnabled, value);
        }

        /// <summary>
        /// Reads the goal of the category from the configuration keys the derived class has set, and
        /// prepares the popup for the category.
        /// </summary>
        public virtual async Task Initialize(ActiveHealthCategory category)
        {
            await base.Initialize();
            _category = category;
            IsTargetSettingsEnabled = await _configurationService.GetConfiguration(TargetSettingsEnabledConfigurationKey);
            Target = await _configurationService.GetConfiguration(TargetSettingsConfigurationKey);
            await UiThreadService.ExecuteOnUiThread(UpdateTarget);
            await TargetSettingsPopupViewModel.Initialize(category);
        }

        /// <summary>
        /// Shows today's activity of the category against the goal.
        /// </summary>
        public void Update(WellbeingData wellbeingData)
        {
            if (wellbeingData == null)
            {
                return;
            }

            UiThreadService.ExecuteOnUiThread(() =>
            {
                UpdateCurrentProgress(GetOverallActivity(wellbeingData));
                DrawProgress();
            });
        }

        /// <summary>
        /// Stores today's activity, given in milliseconds for time goals and as a count for steps.
        /// </summary>
        protected abstract void UpdateCurrentProgress(double overallActivity);

        /// <summary>
        /// Today's activity as a percentage of the goal.
        /// </summary>
        protected abstract double CalculatePercentage();

        /// <summary>
        /// Shows the goal.
        /// </summary>
        protected abstract void UpdateTarget();

        private double GetOverallActivity(WellbeingData wellbeingData)
        {
            switch (_category)
            {
                case ActiveHealthCategory.PhysicalActivity:
                    return (wellbeingData.ForActualPeriod(ActualPeriod.Today, Activity.ModerateMovement).Duration
                            + wellbeingData.ForActualPeriod(ActualPeriod.Today, Activity.FastMovement).Duration).TotalMilliseconds;
                case ActiveHealthCategory.HearingActivity:
                    return wellbeingData.ForActualPeriod(ActualPeriod.Today, Activity.WearingTime).Duration.TotalMilliseconds;
                case ActiveHealthCategory.StepCounter:
                    return wellbeingData.ForActualPeriod(ActualPeriod.Today, Activity.Steps).StepCount;
                default:
                    throw new InvalidEnumArgumentException(nameof(_category), (int)_category, typeof(ActiveHealthCategory));
            }
        }

        private void DrawProgress()
        {
            var lineSize = _deviceInformationService.GetDeviceMainDisplayDensity() > 2 ? 12 : 7;
            CircularProgressChartViewModel.Initialize(
                lineSize,
                IsTargetSettingsEnabled ? (float)CalculatePercentage() : 0,
                _themeProvider.ActiveColorMapping.DailyGoals_TargetSetting_ProgressBackgroundColor.ToMauiColor(),
                TargetSettingsColor.ToMauiColor());
        }

        private void OnConfigurationChanged(object sender, ConfigurationChangedEventArgs e)
        {
            if (TargetSettingsEnabledConfigurationKey is not null && e.TryGetValue(TargetSettingsEnabledConfigurationKey, out var isEnabled))
            {
                IsTargetSettingsEnabled = isEnabled;
            }

            if (TargetSettingsConfigurationKey is not null && e.TryGetValue(TargetSettingsConfigurationKey, out var target))
            {
                UiThreadService.ExecuteOnUiThread(() =>
                {
                    Target = target;
                    UpdateTarget();
                    DrawProgress();
                });
            }
        }
    }
}
