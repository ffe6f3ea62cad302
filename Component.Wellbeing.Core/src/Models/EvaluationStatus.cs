/*
 * Result of one wellbeing check: whether it ran without error, and its outcome.
 */
namespace Component.Wellbeing.Core.Models;

public class EvaluationStatus
{
    public bool IsEvaluationSuccessful { get; set; }

    public bool EvaluationResult { get; set; }
}
