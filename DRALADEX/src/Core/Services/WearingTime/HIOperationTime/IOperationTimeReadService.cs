namespace DRALADEX.Core.Services.WearingTime.HIOperationTime;

/// <summary>
/// OperationTimeReadService of the app.
/// </summary>
public interface IOperationTimeReadService
{
}
