namespace Component.Telecare.DailySatisfaction.Models;

/// <summary>
/// A daily satisfaction questionnaire: its questions and the one it starts with.
/// </summary>
public class DailySatisfaction
{
    public int InitialQuestionId { get; set; }

    public List<DailySatisfactionQuestion> Questions { get; set; } = new();
}
