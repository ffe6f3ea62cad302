using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Help;

/// <summary>
/// View model of the Help page.
/// </summary>
public class HelpViewModel : PropertyChangedHandlerBase
{
}
