namespace DRALADEX.Navigation.Services;

/// <summary>
/// NavigationMappingsService of the app.
/// </summary>
public class NavigationMappingsService : INavigationMappingsService
{
}
