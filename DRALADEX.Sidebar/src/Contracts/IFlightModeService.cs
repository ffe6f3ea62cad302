using DRALADEX.Sidebar.Enums;

namespace DRALADEX.Sidebar.Contracts;

/// <summary>
/// Interface for managing flight mode operations on devices.
/// </summary>
public interface IFlightModeService
{
    /// <summary>
    /// Asynchronously checks whether flight mode is currently turned on.
    /// </summary>
    /// <returns>True if flight mode is on, false otherwise.</returns>
    Task<bool> IsFlightModeOn();

    /// <summary>
    /// Asynchronously disables flight mode.
    /// </summary>
    /// <param name="cancellationToken">Token to cancel the flight mode deactivation process.</param>
    /// <returns>The result of the flight mode deactivation.</returns>
    Task<FlightModeToggleResult> DisableFlightMode(CancellationToken cancellationToken);
    
    /// <summary>
    /// Asynchronously enables flight mode.
    /// </summary>
    /// <param name="cancellationToken">Token to cancel the flight mode activation process.</param>
    /// <returns>True if flight mode was successfully enabled, false otherwise.</returns>
    Task<bool> EnableFlightMode(CancellationToken cancellationToken);
}  
