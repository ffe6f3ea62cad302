namespace DRALADEX.Navigation.Services;

/// <summary>
/// NavigationMappingsService of the app.
/// </summary>
public interface INavigationMappingsService
{
}
