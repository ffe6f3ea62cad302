using DRALADEX.Sidebar.Enums;

namespace DRALADEX.Sidebar.Contracts;

/// <summary>
/// Contains methods which are related to hands free
/// </summary>
public interface IHandsFreeService
{
    /// <summary>
    /// Starts the Hands-Free profile service.
    /// </summary>
    Task StartServiceAsync();

    /// <summary>
    /// Stops the Hands-Free profile service.
    /// </summary>
    Task StopServiceAsync();

    /// <summary>
    /// Checks whether Hands Free is supported on device.
    /// </summary>
    Task<bool> IsFeatureSupportedAsync();

    /// <summary>
    /// Gets the active stream status of hands free.
    /// </summary>
    ValueTask<bool> IsStreamingActiveAsync();

    /// <summary>
    /// Checks the state of hands free.
    /// </summary>
    Task<string> GetHandsFreeCurrentState();

    /// <summary>
    /// Gets state of hands free.
    /// </summary>
    Task<HandsFreeState> GetStateAsync();

    /// <summary>
    /// Sets state of hands free.
    /// </summary>
    /// <param name="handsFreeState">The enabled state to be set.</param>
    Task<bool> SetStateAsync(HandsFreeState handsFreeState);
}
