using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Navigation.Services;

/// <summary>
/// The navigation backed by the MAUI page stack.
/// </summary>
public class FormsNavigationWrapper : IPlatformNavigationProvider, IPlatformNavigation<Page, PropertyChangedHandlerBase>
{
}
