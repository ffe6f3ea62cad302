namespace Component.Telecare.Connection.Contracts;

/// <summary>
/// Implemented by the app: tells which connection way applies and whether one was made before.
/// </summary>
public interface ICheckTelecareStayConnected
{
    bool ShouldDoSerialNumberPairing();

    bool WasAlreadyPairedWithTelecare();
}
