namespace DRALADEX.Core.Services.Telecare;

/// <summary>
/// TelecareSetupHelper of the app.
/// </summary>
public interface ITelecareSetupHelper
{
}
