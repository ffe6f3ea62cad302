namespace DRALADEX.Navigation.Services;

/// <summary>
/// PlatformNavigationEventProvider of the app.
/// </summary>
public interface IPlatformNavigationEventProvider
{
}
