namespace Component.Telecare.Connection.Models;

/// <summary>
/// How the app connects to Telecare: by the hearing aids' serial numbers or by a code from the
/// professional.
/// </summary>
public enum TelecareConnectionWay
{
    ViaSerialNumber,
    ViaCode
}
