namespace DRALADEX.Core.Services.Telecare;

/// <summary>
/// TelecareAPIHelper of the app.
/// </summary>
public interface ITelecareAPIHelper
{
}
