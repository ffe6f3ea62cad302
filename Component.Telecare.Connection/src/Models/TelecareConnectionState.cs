namespace Component.Telecare.Connection.Models;

/// <summary>
/// The outcome of reusing a stored connection.
/// </summary>
public enum TelecareConnectionState
{
    Success,
    Failure
}
