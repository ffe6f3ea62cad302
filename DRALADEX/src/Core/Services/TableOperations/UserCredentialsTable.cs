namespace DRALADEX.Core.Services.TableOperations;

/// <summary>
/// UserCredentialsTable of the app.
/// </summary>
public class UserCredentialsTable
{
}
