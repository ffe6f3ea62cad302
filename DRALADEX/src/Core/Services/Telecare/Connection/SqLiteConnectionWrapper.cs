using DRALADEX.Core.Services.Telecare.Connection.Interfaces;

namespace DRALADEX.Core.Services.Telecare.Connection;

/// <summary>
/// SqLiteConnectionWrapper of the app.
/// </summary>
public class SqLiteConnectionWrapper : ISqLiteConnection
{
}
