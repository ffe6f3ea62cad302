using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Logs;

/// <summary>
/// View model of the LogSwitchPage page.
/// </summary>
public class LogSwitchPageViewModel : PropertyChangedHandlerBase
{
}
