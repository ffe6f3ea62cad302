namespace DRALADEX.Core.LogCorrelation;

/// <summary>
/// LogRepository of the app.
/// </summary>
public class LogRepository
{
}
