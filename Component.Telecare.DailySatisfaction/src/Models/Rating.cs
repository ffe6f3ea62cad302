namespace Component.Telecare.DailySatisfaction.Models;

/// <summary>
/// How satisfied the wearer is today; None when not rated.
/// </summary>
public enum Rating
{
    None,
    Unhappy,
    Neutral,
    Happy
}
