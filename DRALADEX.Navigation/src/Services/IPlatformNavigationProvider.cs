namespace DRALADEX.Navigation.Services;

/// <summary>
/// PlatformNavigationProvider of the app.
/// </summary>
public interface IPlatformNavigationProvider
{
}
