using Component.Http.Abstractions;

namespace DRALADEX.Core.LogCorrelation;

/// <summary>
/// CorrelationService of the app.
/// </summary>
public class CorrelationService
{
}
