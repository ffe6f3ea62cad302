namespace Component.Telecare.DailySatisfaction.Models;

/// <summary>
/// The rating with the answers given, as posted to the backend.
/// </summary>
public class SatisfactionResponse
{
    public Rating SatisfactionRating { get; set; }

    public List<QuestionAnswerResponse> QuestionAnswerResponses { get; set; }
}
