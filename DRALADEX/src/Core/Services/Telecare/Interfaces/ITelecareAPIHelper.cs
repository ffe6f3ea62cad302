namespace DRALADEX.Core.Services.Telecare.Interfaces;

/// <summary>
/// TelecareAPIHelper of the app.
/// </summary>
public interface ITelecareAPIHelper
{
}
