namespace DRALADEX.Core.Services.Utilities;

/// <summary>
/// TimerService of the app.
/// </summary>
public interface ITimerService
{
}
