namespace Component.Wellbeing.ActiveHealth.ViewModel;

using System;
using System.Threading.Tasks;
using global::Component.Command;
using global::Component.Contracts;
using global::Component.Wellbeing.ActiveHealth.Helper;
using global::Component.Wellbeing.ActiveHealth.Interfaces;
using global::Component.Wellbeing.ActiveHealth.ViewModel.ActivityDisplay;
using global::Component.Wellbeing.ActiveHealth.ViewModel.Charts;
using global::Component.Wellbeing.Contracts.Models.WellbeingEventArgs;
using global::Component.Wellbeing.Contracts.Services;

/// <summary>
/// The Move Target Setting screen view model to set goal.
/// </summary>
public class StepTargetSettingViewModel : TargetSettingsViewModel<int>
{
    private readonly ILocalizationService _localizationService;
    private readonly IThemeProvider _themeProvider;

    private StepsActivityDisplayViewModel _stepsActivityDisplayViewModel;
    private StepsActivityDisplayViewModel _stepsActivityTargetDisplayViewModel;

    /// <summary>
    /// Initializes a new instance of the <see cref="StepTargetSettingViewModel"/> class.
    /// </summary>
    /// <param name="uiThreadService">UI Thread Service.</param>
    /// <param name="localizationService">Localization service.</param>
    /// <param name="configurationService">Configuration service.</param>
    /// <param name="popupNavigationService">Popup Navigation Service.</param>
    /// <param name="targetSettingsPopupViewModel">Target settings popup view model.</param>
    /// <param name="stepsActivityDisplayViewModel">Step counter activity display view model.</param>
    /// <param name="stepsActivityTargetDisplayViewModel">View model for the icon and activity value.</param>
    /// <param name="deviceInformationService">Device information service.</param>
    /// <param name="themeProvider">The theme provider.</param>
    /// <param name="circularProgressChartViewModel">Circular progress chart view model.</param>
    public StepTargetSettingViewModel(
        IUiThreadService uiThreadService,
        ILocalizationService localizationService,
        IConfigurationService configurationService,
        IPopupNavigationService popupNavigationService,
        StepTargetSettingsPopupViewModel targetSettingsPopupViewModel,
        StepsActivityDisplayViewModel stepsActivityDisplayViewModel,
        StepsActivityDisplayViewModel stepsActivityTargetDisplayViewModel,
        IDeviceInformationService deviceInformationService,
        IThemeProvider themeProvider,
        CircularProgressChartViewModel circularProgressChartViewModel)
        : base(uiThreadService, localizationService, configurationService, popupNavigationService, targetSettingsPopupViewModel, deviceInformationService, themeProvider, circularProgressChartViewModel)
    {
        _localizationService = localizationService;
        _stepsActivityDisplayViewModel = stepsActivityDisplayViewModel;
        _stepsActivityTargetDisplayViewModel = stepsActivityTargetDisplayViewModel;
        _themeProvider = themeProvider;
    }

    /// <summary>
    /// Gets or sets the Step counter activity display view model.
    /// </summary>
    public StepsActivityDisplayViewModel StepsActivityDisplayViewModel
    {
        get => _stepsActivityDisplayViewModel;
        set => SetValue(ref _stepsActivityDisplayViewModel, value);
    }

    /// <summary>
    /// Gets or sets the Step counter activity display view model.
    /// </summary>
    public StepsActivityDisplayViewModel StepsActivityTargetDisplayViewModel
    {
        get => _stepsActivityTargetDisplayViewModel;
        set => SetValue(ref _stepsActivityTargetDisplayViewModel, value);
    }

    /// <inheritdoc />
    public override async Task Initialize(ActiveHealthCategory category)
    {
        // Keys, label and colour are set only for the step counter category; for any other
        // category the base class runs with whatever keys it already holds.
        if (category == ActiveHealthCategory.StepCounter)
        {
            // Runs before the base initialization, which uses the configuration keys set here.
            InitializeForStepCounter();
        }

        await base.Initialize(category);
    }

    private void InitializeForStepCounter()
    {
        TargetSettingsConfigurationKey = ConfigurationKeys.StepCounterTargetSettings;
        TargetSettingsEnabledConfigurationKey = ConfigurationKeys.StepCounterTargetSettingsEnabled;
        TargetActivityLabel = _localizationService.GetLocalizedString("Wellbeing_StepCounter_Graph_Legend_Title");
        TargetSettingsColor = _themeProvider.ActiveColorMapping.History_Steps_Chart_Legend_PrimaryColor;
    }

    /// <inheritdoc />
    protected override void UpdateCurrentProgress(double overallActivity)
    {
        // The fractional part is dropped, so 8500.9 steps shows as 8500.
        CurrentProgress = (int)overallActivity;
        StepsActivityDisplayViewModel.UpdateForGoal((int)overallActivity);
    }

    /// <inheritdoc />
    protected override double CalculatePercentage()
    {
        // The cast to double avoids integer division; for example 4000 of 8000 gives 50. A zero
        // target gives infinity or NaN instead of throwing.
        return (double)CurrentProgress / Target * 100;
    }

    /// <inheritdoc />
    protected override void UpdateTarget()
    {
        StepsActivityTargetDisplayViewModel.UpdateForGoal(Target);
    }
}
