namespace DRALADEX.Core.Services.Tracking;

/// <summary>
/// The app's own event tracking.
/// </summary>
public interface IDataTrackingService
{
}
