namespace DRALADEX.Core.Services.DBUpdate;

/// <summary>
/// DbUpdateService of the app.
/// </summary>
public class DbUpdateService
{
}
