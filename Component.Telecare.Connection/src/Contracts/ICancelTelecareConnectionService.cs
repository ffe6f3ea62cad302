namespace Component.Telecare.Connection.Contracts;

/// <summary>
/// Implemented by the app: leaves the connection flow when the user declines or skips it.
/// </summary>
public interface ICancelTelecareConnectionService
{
    Task DeclineConsentAndNavigate();
}
