namespace Component.Telecare.DailySatisfaction.Models;

/// <summary>
/// The option picked for a question.
/// </summary>
public class QuestionAnswerResponse
{
    public int QuestionId { get; set; }

    public int OptionId { get; set; }
}
