namespace Component.Telecare.DailySatisfaction.Models;

/// <summary>
/// One question and its answer options.
/// </summary>
public class DailySatisfactionQuestion
{
    public int QuestionId { get; set; }

    public string QuestionTitle { get; set; }

    public List<DailySatisfactionQuestionOption> Options { get; set; } = new();
}
