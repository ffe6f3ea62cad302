using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.DataSender;

/// <summary>
/// View model of the DataSenderDebugPage page.
/// </summary>
public class DataSenderDebugPageViewModel : PropertyChangedHandlerBase
{
}
