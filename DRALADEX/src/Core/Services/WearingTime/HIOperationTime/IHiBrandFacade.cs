namespace DRALADEX.Core.Services.WearingTime.HIOperationTime;

/// <summary>
/// HiBrandFacade of the app.
/// </summary>
public interface IHiBrandFacade
{
}
