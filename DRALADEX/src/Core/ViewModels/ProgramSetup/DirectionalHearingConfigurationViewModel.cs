using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.ProgramSetup;

/// <summary>
/// View model of the DirectionalHearingConfiguration page.
/// </summary>
public class DirectionalHearingConfigurationViewModel : PropertyChangedHandlerBase
{
}
