namespace Component.DigitalAssistant.Facade.Payload;

/// <summary>
/// Whether a solution changes the hearing aid's settings or undoes an earlier change.
/// </summary>
public enum SolutionAction
{
    Apply,
    Undo
}
