namespace DRALADEX.Core.Services.Telecare.Connection;

/// <summary>
/// ProceedAfterTelecareConnectionService of the app.
/// </summary>
public interface IProceedAfterTelecareConnectionService
{
}
