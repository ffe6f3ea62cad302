namespace DRALADEX.Core.Services.Repositories.Remote;

/// <summary>
/// HiConfigurationRemoteDataManager of the app.
/// </summary>
public class HiConfigurationRemoteDataManager : IHiConfigurationRemoteDataManager
{
}
