namespace Component.Wellbeing.ActiveHealth.Helper;

/// <summary>
/// Which information a tile's info popup explains.
/// </summary>
public enum InfoPopupType
{
    General,
    ModerateActivity,
    FastActivity
}
