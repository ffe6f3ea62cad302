
namespace DRALADEX.Core.Components.Logging;

/// <summary>
/// NullDiagnosticService of the app.
/// </summary>
public class NullDiagnosticService : IDiagnosticService
{
}
