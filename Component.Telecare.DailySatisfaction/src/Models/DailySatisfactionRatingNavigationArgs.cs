namespace Component.Telecare.DailySatisfaction.Models;

/// <summary>
/// The rating handed back when the questionnaire closes.
/// </summary>
public class DailySatisfactionRatingNavigationArgs(Rating rating)
{
    public Rating Rating { get; } = rating;
}
