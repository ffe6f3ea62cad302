namespace Component.Wellbeing.ActiveHealth.Helper;

/// <summary>
/// The areas of the active-health screens.
/// </summary>
public enum ActiveHealthCategory
{
    PhysicalActivity,
    SocialActivity,
    HearingActivity,
    StepCounter,
    SyncReminder
}
