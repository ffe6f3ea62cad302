namespace DRALADEX.Core.Services.Utilities;

/// <summary>
/// BrowserService of the app.
/// </summary>
public class BrowserService : IBrowserService
{
}
