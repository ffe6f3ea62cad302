namespace DRALADEX.Core.Services.WearingTime;

/// <summary>
/// WearingTimeManager of the app.
/// </summary>
public class WearingTimeManager : IWearingTimeManager
{
}
