namespace DRALADEX.Core.Services.ForegroundService;

/// <summary>
/// ForegroundServiceControl of the app.
/// </summary>
public class ForegroundServiceControl : IForegroundServiceControl
{
}
