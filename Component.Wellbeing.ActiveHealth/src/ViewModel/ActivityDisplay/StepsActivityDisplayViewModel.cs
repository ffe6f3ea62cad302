/*
 * Shows a step count as text, formatted the same way for overview, goal and history.
 */
using Component.Contracts;
using System.Globalization;

namespace Component.Wellbeing.ActiveHealth.ViewModel.ActivityDisplay;

public class StepsActivityDisplayViewModel : ActivitySumDisplayViewModel<int>
{
    private string _activity;

    public string Activity
    {
        get => _activity;
        set
        {
            SetValue(ref _activity, value);
            // ActivityAsString mirrors Activity, so its change is raised too for bindings on
            // either property.
            OnPropertyChanged(nameof(ActivityAsString));
        }
    }
    
    public StepsActivityDisplayViewModel(IUiThreadService uiThreadService)
        : base(uiThreadService)
    {
    }

    public override string ActivityAsString
    {
        get => Activity;
    }

    public override void UpdateForGoal(int activity)
    {
        Activity = FormatActivityDisplayValue(activity);
    }

    public override void UpdateForHistory(int activity)
    {
        Activity = FormatActivityDisplayValue(activity);
    }

    public override void UpdateForOverview(int activity)
    {
        Activity = FormatActivityDisplayValue(activity);
    }

    private static string FormatActivityDisplayValue(int activity)
    {
        // Counts above 9999 get group separators from the current culture, e.g. 12345 becomes
        // 12,345 under English cultures. Counts of 9999 and below stay as invariant plain digits.
        return activity > 9999 ? $"{activity:N0}" : activity.ToString(CultureInfo.InvariantCulture);
    }
}
