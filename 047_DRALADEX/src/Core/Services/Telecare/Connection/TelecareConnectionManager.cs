using Component.Telecare.Connection.Contracts;

namespace DRALADEX.Core.Services.Telecare.Connection;

/// <summary>
/// TelecareConnectionManager of the app.
/// </summary>
public class TelecareConnectionManager
{
}
