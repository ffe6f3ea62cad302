using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.ProgramSetup;

/// <summary>
/// View model of the ProgramSelector page.
/// </summary>
public class ProgramSelectorViewModel : PropertyChangedHandlerBase
{
}
