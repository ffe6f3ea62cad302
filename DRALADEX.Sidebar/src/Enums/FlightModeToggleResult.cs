namespace DRALADEX.Sidebar.Enums;

/// <summary>
/// Enum defining success and failure scenarios for FlightMode
/// </summary>
public enum FlightModeToggleResult
{
    /// <summary>
    /// FlightMode Success
    /// </summary>
    Success,
    
    /// <summary>
    /// FlightMode Failure - Error playing ToneStatus
    /// </summary>
    ToneError,

    /// <summary>
    /// FlightMode GenericFailure
    /// </summary>
    GenericFailure
}
