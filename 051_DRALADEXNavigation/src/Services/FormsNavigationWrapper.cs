namespace DRALADEX.Navigation.Services;

/// <summary>
/// FormsNavigationWrapper of the app.
/// </summary>
public class FormsNavigationWrapper : IPlatformNavigationProvider
{
}
