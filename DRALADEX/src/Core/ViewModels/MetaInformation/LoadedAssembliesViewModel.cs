using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.MetaInformation;

/// <summary>
/// View model of the LoadedAssemblies page.
/// </summary>
public class LoadedAssembliesViewModel : PropertyChangedHandlerBase
{
}
