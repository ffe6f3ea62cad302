using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ReadOutDataLogging.ViewModels;

/// <summary>
/// View model of the DataLoggingReadoutDebug page.
/// </summary>
public class DataLoggingReadoutDebugViewModel : PropertyChangedHandlerBase
{
}
