using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.ProgramSetup;

/// <summary>
/// View model of the ProgramConfiguration page.
/// </summary>
public class ProgramConfigurationViewModel : PropertyChangedHandlerBase
{
}
