using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Utilities;

/// <summary>
/// View model of the DataCollectionDebugPage page.
/// </summary>
public class DataCollectionDebugPageViewModel : PropertyChangedHandlerBase
{
}
