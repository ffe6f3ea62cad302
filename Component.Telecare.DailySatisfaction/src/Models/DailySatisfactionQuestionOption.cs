namespace Component.Telecare.DailySatisfaction.Models;

/// <summary>
/// An answer option; NextQuestionId is null on an option that ends the questionnaire.
/// </summary>
public class DailySatisfactionQuestionOption
{
    public int OptionId { get; set; }

    public string OptionTitle { get; set; }

    public int? NextQuestionId { get; set; }
}
