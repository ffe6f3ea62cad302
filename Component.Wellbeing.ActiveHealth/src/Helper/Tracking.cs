namespace Component.Wellbeing.ActiveHealth.Helper;

/// <summary>
/// Names of the tracked history period changes, one per category.
/// </summary>
public enum Tracking
{
    PhysicalActivityHistoricPeriodChange,
    SocialActivityHistoricPeriodChange,
    HearingActivityHistoricPeriodChange,
    StepCounterHistoricPeriodChange
}
