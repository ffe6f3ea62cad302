namespace Component.Wellbeing.Contracts.Models;

/// <summary>
/// The current value of one activity.
/// </summary>
public class ActualActivity
{
    public ActualPeriod ActualPeriod { get; set; }
    public Activity Activity { get; set; }
    public ActivityRecord ActivityRecord { get; set; }
}
