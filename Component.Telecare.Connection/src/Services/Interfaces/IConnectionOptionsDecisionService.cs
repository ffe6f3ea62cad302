namespace Component.Telecare.Connection.Services.Interfaces;

/// <summary>
/// Decides between reusing a connection and entering a new code.
/// </summary>
public interface IConnectionOptionsDecisionService
{
    Task TryEstablishWebCodeConnectionAfterEvaluatingOptions();
}
