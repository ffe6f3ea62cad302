using Component.CloudProMobile.CloudProgrammer.Contracts;

namespace DRALADEX.Core.Services.RemoteFitting;

/// <summary>
/// RemoteFittingService of the app.
/// </summary>
public class RemoteFittingService
{
}
