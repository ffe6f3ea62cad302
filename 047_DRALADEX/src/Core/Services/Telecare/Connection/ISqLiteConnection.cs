namespace DRALADEX.Core.Services.Telecare.Connection;

/// <summary>
/// SqLiteConnection of the app.
/// </summary>
public interface ISqLiteConnection
{
}
