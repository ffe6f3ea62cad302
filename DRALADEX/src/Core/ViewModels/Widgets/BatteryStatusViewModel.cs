using DRALADEX.Navigation.MVVM;

namespace DRALADEX.Core.ViewModels.Widgets;

/// <summary>
/// View model of the BatteryStatus page.
/// </summary>
public class BatteryStatusViewModel : PropertyChangedHandlerBase
{
}
