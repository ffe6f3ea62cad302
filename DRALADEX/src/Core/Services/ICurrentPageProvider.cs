namespace DRALADEX.Core.Services;

/// <summary>
/// CurrentPageProvider of the app.
/// </summary>
public interface ICurrentPageProvider
{
}
