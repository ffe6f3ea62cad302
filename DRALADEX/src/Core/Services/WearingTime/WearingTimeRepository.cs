namespace DRALADEX.Core.Services.WearingTime;

/// <summary>
/// WearingTimeRepository of the app.
/// </summary>
public class WearingTimeRepository : IWearingTimeRepository
{
}
