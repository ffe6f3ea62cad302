namespace DRALADEX.Core.Services.WearingTime;

/// <summary>
/// WearingTimeRemoteDataManager of the app.
/// </summary>
public interface IWearingTimeRemoteDataManager
{
}
