namespace DRALADEX.Core.Services.Telecare.Connection.Interfaces;

/// <summary>
/// ConnectionCancellationTokenService of the app.
/// </summary>
public interface IConnectionCancellationTokenService
{
}
