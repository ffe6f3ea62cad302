namespace DRALADEX.Core.Services.WearingTime.HIOperationTime;

/// <summary>
/// OperationTimeReadService of the app.
/// </summary>
public class OperationTimeReadService : IOperationTimeReadService
{
}
