using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.ProgramSetup;

/// <summary>
/// View model of the TinnitusConfiguration page.
/// </summary>
public class TinnitusConfigurationViewModel : PropertyChangedHandlerBase
{
}
