namespace Component.Telecare.AsyncRemoteFitting.Interfaces;

/// <summary>
/// Tracks what happens during a remote fitting.
/// </summary>
public interface IAsyncFittingDataCollectionService
{
    /// <summary>
    /// Tracks the fields as one event.
    /// </summary>
    Task TrackFittingData(Dictionary<string, object> data);
}
