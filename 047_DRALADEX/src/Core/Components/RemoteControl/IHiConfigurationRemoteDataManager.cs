namespace DRALADEX.Core.Components.RemoteControl;

/// <summary>
/// HiConfigurationRemoteDataManager of the app.
/// </summary>
public interface IHiConfigurationRemoteDataManager
{
}
