namespace Component.Wellbeing.ActiveHealth.Helper;

/// <summary>
/// The tiles of the wellbeing main menu.
/// </summary>
public enum MenuTileType
{
    HearingActivity,
    SocialActivity,
    StepCounter,
    Movement
}
