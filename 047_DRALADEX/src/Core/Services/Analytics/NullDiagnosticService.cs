namespace DRALADEX.Core.Services.Analytics;

/// <summary>
/// NullDiagnosticService of the app.
/// </summary>
public class NullDiagnosticService : IDiagnosticService
{
}
