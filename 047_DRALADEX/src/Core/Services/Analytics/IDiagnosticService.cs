namespace DRALADEX.Core.Services.Analytics;

/// <summary>
/// DiagnosticService of the app.
/// </summary>
public interface IDiagnosticService
{
}
