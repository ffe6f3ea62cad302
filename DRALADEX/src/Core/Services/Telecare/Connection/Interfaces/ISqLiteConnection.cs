namespace DRALADEX.Core.Services.Telecare.Connection.Interfaces;

/// <summary>
/// SqLiteConnection of the app.
/// </summary>
public interface ISqLiteConnection
{
}
