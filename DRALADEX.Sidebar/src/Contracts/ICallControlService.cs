using RENBEVIA.Foundation.Bluetooth.Abstractions.Models;

namespace DRALADEX.Sidebar.Contracts;

/// <summary>
/// Contains methods which are related to CallControl
/// </summary>
public interface ICallControlService
{
    /// <summary>
    /// Checks whether CallControl is supported on device.
    /// </summary>
    public Task<bool> IsFeatureSupportedAsync();

    /// <summary>
    /// Gets type of supported CallControl.
    /// </summary>
    public Task<CallControlSupport> GetTypeOfCallControlSupport();

    /// <summary>
    /// Gets state of the CallControl.
    /// </summary>
    public Task<bool> IsEnabledAsync();

    /// <summary>
    /// Enable CallControl
    /// </summary>
    /// <returns>A task which returns true if is enabled successfully, else false.</returns>
    public Task<bool> EnableAsync();

    /// <summary>
    /// Disable CallControl
    /// </summary>
    /// <returns>A task which returns true if is disabled successfully, else false.</returns>
    public Task<bool> DisableAsync();
}
