namespace DRALADEX.Core.Services.WearingTime.HIOperationTime;

/// <summary>
/// HIOperationTime of the app.
/// </summary>
public class HIOperationTime : IHIOperationTime
{
}
