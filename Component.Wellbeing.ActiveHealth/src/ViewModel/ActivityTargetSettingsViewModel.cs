/*
 * Drives the settings screen for a daily time target, shared by physical and hearing activity.
 * Initialize picks the category's configuration keys, label, legend colour and a pair of sum
 * displays, then hands over to the base class with the same category. Progress arrives in
 * milliseconds, is stored as CurrentProgress and pushed to the progress display. The target is
 * pushed to a second display, and the base class receives progress as a percentage of the target.
 */
using System.Threading.Tasks;
using Component.Contracts;
using Component.Wellbeing.ActiveHealth.Helper;
using Component.Wellbeing.ActiveHealth.Interfaces;
using Component.Wellbeing.ActiveHealth.ViewModel.ActivityDisplay;
using Component.Wellbeing.ActiveHealth.ViewModel.Charts;

namespace Component.Wellbeing.ActiveHealth.ViewModel;

public class ActivityTargetSettingsViewModel : TargetSettingsViewModel<System.TimeSpan>
{
    private readonly ILocalizationService _localizationService;

    /// <summary>
    /// Each category's progress and target displays arrive as separately injected instances; each
    /// pair must stay two distinct objects, since one shows progress and the other shows the
    /// target.
    /// </summary>
    private readonly PhysicalActivitySumDisplayViewModel _physicalActivityDisplayViewModel;

    private readonly PhysicalActivitySumDisplayViewModel _physicalActivityTargetDisplayViewModel;

    private readonly HearingActivitySumDisplayViewModel _hearingActivityDisplayViewModel;

    private readonly HearingActivitySumDisplayViewModel _hearingActivityTargetDisplayViewModel;

    private readonly IThemeProvider _themeProvider;

    /// <summary>
    /// Points at one of the injected displays once Initialize has run for physical or hearing
    /// activity, and is null before that.
    /// </summary>
    private ActivitySumDisplayViewModel<System.TimeSpan> _activityDisplayViewModel;

    private ActivitySumDisplayViewModel<System.TimeSpan> _activityTargetDisplayViewModel;

    public ActivitySumDisplayViewModel<System.TimeSpan> ActivityDisplayViewModel
    {
        get
        {
            return _activityDisplayViewModel;
        }
        set
        {
            SetValue(ref _activityDisplayViewModel, value, "ActivityDisplayViewModel");
        }
    }

    public ActivitySumDisplayViewModel<System.TimeSpan> ActivityTargetDisplayViewModel
    {
        get
        {
            return _activityTargetDisplayViewModel;
        }
        set
        {
            SetValue(ref _activityTargetDisplayViewModel, value, "ActivityTargetDisplayViewModel");
        }
    }

    public ActivityTargetSettingsViewModel(IUiThreadService uiThreadService, ILocalizationService localizationService, IConfigurationService configurationService, IPopupNavigationService popupNavigationService, ActivityTargetSettingsPopupViewModel targetSettingsPopupViewModel, PhysicalActivitySumDisplayViewModel physicalActivityDisplayViewModel, HearingActivitySumDisplayViewModel hearingActivityDisplayViewModel, PhysicalActivitySumDisplayViewModel physicalActivityTargetDisplayViewModel, HearingActivitySumDisplayViewModel hearingActivityTargetDisplayViewModel, IDeviceInformationService deviceInformationService, IThemeProvider themeProvider, CircularProgressChartViewModel circularProgressChartViewModel)
        : base(uiThreadService, localizationService, configurationService, popupNavigationService, targetSettingsPopupViewModel, deviceInformationService, themeProvider, circularProgressChartViewModel)
    {
        _localizationService = localizationService;
        _physicalActivityDisplayViewModel = physicalActivityDisplayViewModel;
        _hearingActivityDisplayViewModel = hearingActivityDisplayViewModel;
        _physicalActivityTargetDisplayViewModel = physicalActivityTargetDisplayViewModel;
        _hearingActivityTargetDisplayViewModel = hearingActivityTargetDisplayViewModel;
        _themeProvider = themeProvider;
    }

    /// <summary>
    /// For a category other than PhysicalActivity or HearingActivity, no keys or displays are
    /// chosen, yet base.Initialize still runs with that category.
    /// </summary>
    public override async Task Initialize(ActiveHealthCategory category)
    {
        switch (category)
        {
            case ActiveHealthCategory.PhysicalActivity:
                InitializeForPhysicalActivity();
                break;
            case ActiveHealthCategory.HearingActivity:
                InitializeForHearingActivity();
                break;
        }
        // Awaited after the switch, so the keys, label, colour and displays are already set when
        // the base class initializes.
        await base.Initialize(category);
    }

    private void InitializeForPhysicalActivity()
    {
        TargetSettingsConfigurationKey = ConfigurationKeys.PhysicalActivityTargetSettings;
        TargetSettingsEnabledConfigurationKey = ConfigurationKeys.PhysicalActivityTargetSettingsEnabled;
        TargetActivityLabel = _localizationService.GetLocalizedString("Wellbeing_TargetSettings_Activity");
        TargetSettingsColor = _themeProvider.ActiveColorMapping.History_FastActivity_Chart_Legend_PrimaryColor;
        ActivityDisplayViewModel = _physicalActivityDisplayViewModel;
        ActivityTargetDisplayViewModel = _physicalActivityTargetDisplayViewModel;
    }

    private void InitializeForHearingActivity()
    {
        TargetSettingsConfigurationKey = ConfigurationKeys.HearingActivityTargetSettings;
        TargetSettingsEnabledConfigurationKey = ConfigurationKeys.HearingActivityTargetSettingsEnabled;
        TargetActivityLabel = _localizationService.GetLocalizedString("Wellbeing_Hearing_DailyGoal_WearTime");
        TargetSettingsColor = _themeProvider.ActiveColorMapping.History_HearingActivity_Chart_Legend_PrimaryColor;
        ActivityDisplayViewModel = _hearingActivityDisplayViewModel;
        ActivityTargetDisplayViewModel = _hearingActivityTargetDisplayViewModel;
    }

    /// <summary>
    /// overallActivity is in milliseconds: 900000 becomes 15 minutes, which is then shown in the
    /// progress display. The null-conditional skips the display call when Initialize has not set
    /// one.
    /// </summary>
    protected override void UpdateCurrentProgress(double overallActivity)
    {
        CurrentProgress = System.TimeSpan.FromMilliseconds(overallActivity);
        ActivityDisplayViewModel?.UpdateForGoal(CurrentProgress);
    }

    /// <summary>
    /// Gives progress as a percentage of the target: 15 minutes against a 30-minute target gives
    /// 50, and 45 minutes gives 150 because the value is not capped. A zero Target gives infinity,
    /// or NaN when progress is also zero.
    /// </summary>
    protected override double CalculatePercentage()
    {
        return CurrentProgress.TotalMilliseconds / Target.TotalMilliseconds * 100.0;
    }

    /// <summary>
    /// Unlike UpdateCurrentProgress this has no null check, so Initialize must already have run
    /// with a physical or hearing category.
    /// </summary>
    protected override void UpdateTarget()
    {
        ActivityTargetDisplayViewModel.UpdateForGoal(Target);
    }
}
