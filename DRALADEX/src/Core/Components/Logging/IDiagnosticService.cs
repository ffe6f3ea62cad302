namespace DRALADEX.Core.Components.Logging;

/// <summary>
/// DiagnosticService of the app.
/// </summary>
public interface IDiagnosticService
{
}
