namespace Component.DigitalAssistant.Interfaces;

/// <summary>
/// Handles a dialog that found no solution.
/// </summary>
public interface INoSolutionHandler
{
}
