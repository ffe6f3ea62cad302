namespace DRALADEX.Core.Services.RemoteFitting;

/// <summary>
/// RemoteFittingConfigurationUpdater of the app.
/// </summary>
public interface IRemoteFittingConfigurationUpdater
{
}
