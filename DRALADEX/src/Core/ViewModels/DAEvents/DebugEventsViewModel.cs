using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.DAEvents;

/// <summary>
/// View model of the DebugEvents page.
/// </summary>
public class DebugEventsViewModel : PropertyChangedHandlerBase
{
}
