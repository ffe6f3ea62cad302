namespace DRALADEX.Core.Services.WearingTime;

/// <summary>
/// WearingTimeSync of the app.
/// </summary>
public interface IWearingTimeSync
{
}
