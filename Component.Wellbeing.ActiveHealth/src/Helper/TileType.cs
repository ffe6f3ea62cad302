namespace Component.Wellbeing.ActiveHealth.Helper;

/// <summary>
/// The tiles a dashboard shows.
/// </summary>
public enum TileType
{
    Movement,
    DetailedMovement,
    HearingActivity,
    SocialActivity,
    StepCounter
}
