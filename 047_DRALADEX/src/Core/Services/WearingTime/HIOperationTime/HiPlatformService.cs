namespace DRALADEX.Core.Services.WearingTime.HIOperationTime;

/// <summary>
/// HiPlatformService of the app.
/// </summary>
public class HiPlatformService
{
}
