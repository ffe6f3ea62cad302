namespace DRALADEX.Core.Services.RemoteFitting;

/// <summary>
/// DirectRemoteFittingService of the app.
/// </summary>
public class DirectRemoteFittingService
{
}
