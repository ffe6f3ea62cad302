namespace DRALADEX.Core.Services.Utilities;

/// <summary>
/// BrowserService of the app.
/// </summary>
public interface IBrowserService
{
}
