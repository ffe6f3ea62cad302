using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.ProgramSetup;

/// <summary>
/// View model of the UniversalTinnitusConfiguration page.
/// </summary>
public class UniversalTinnitusConfigurationViewModel : PropertyChangedHandlerBase
{
}
