namespace DRALADEX.Core.Services.Repositories.Remote;

/// <summary>
/// WearingTimeRemoteDataManager of the app.
/// </summary>
public class WearingTimeRemoteDataManager : IWearingTimeRemoteDataManager
{
}
