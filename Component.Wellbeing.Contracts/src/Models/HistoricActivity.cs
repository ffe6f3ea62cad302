namespace Component.Wellbeing.Contracts.Models;

/// <summary>
/// One record of a history view.
/// </summary>
public class HistoricActivity
{
    public HistoricPeriod HistoricPeriod { get; set; }
    public Activity Activity { get; set; }
    public ActivityRecord ActivityRecord { get; set; }
}
