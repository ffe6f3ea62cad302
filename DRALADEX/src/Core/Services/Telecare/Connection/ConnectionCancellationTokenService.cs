using DRALADEX.Core.Services.Telecare.Connection.Interfaces;

namespace DRALADEX.Core.Services.Telecare.Connection;

/// <summary>
/// ConnectionCancellationTokenService of the app.
/// </summary>
public class ConnectionCancellationTokenService : IConnectionCancellationTokenService
{
}
