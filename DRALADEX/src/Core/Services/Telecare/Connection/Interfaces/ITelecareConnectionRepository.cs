namespace DRALADEX.Core.Services.Telecare.Connection.Interfaces;

/// <summary>
/// TelecareConnectionRepository of the app.
/// </summary>
public interface ITelecareConnectionRepository
{
}
