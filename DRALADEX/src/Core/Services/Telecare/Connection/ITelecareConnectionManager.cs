namespace DRALADEX.Core.Services.Telecare.Connection;

/// <summary>
/// TelecareConnectionManager of the app.
/// </summary>
public interface ITelecareConnectionManager
{
}
