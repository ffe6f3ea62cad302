namespace DRALADEX.Core.LogCorrelation;

/// <summary>
/// The app's correlation of backend calls with its logs.
/// </summary>
public interface ICorrelationService
{
}
