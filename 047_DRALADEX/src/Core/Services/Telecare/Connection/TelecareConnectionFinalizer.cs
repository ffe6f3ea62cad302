using Component.Telecare.Connection.Contracts;

namespace DRALADEX.Core.Services.Telecare.Connection;

/// <summary>
/// TelecareConnectionFinalizer of the app.
/// </summary>
public class TelecareConnectionFinalizer
{
}
