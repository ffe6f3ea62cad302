using DRALADEX.Sidebar.Models;

namespace DRALADEX.Sidebar.FlightMode;

/// <summary>
/// Interface for creating Flight Mode settings items within the application.
/// </summary>
public interface IFlightModeSettingsItemFactory
{
    /// <summary>
    /// Asynchronously creates a settings item for flight mode settings.
    /// This settings item allows users to enable or disable flight mode.
    /// </summary>
    /// <returns>A task that, upon completion, provides a model containing configurations for the flight mode settings item or null if the pairing type is not BLE based.</returns>
    Task<SettingsListModel?> CreateFlightModeSettingsItemAsync();
}
