using DRALADEX.Sidebar.Viewmodels;

namespace DRALADEX.Core.Views.LowBatteryIntervals;

/// <summary>
/// The LowBatteryInterval page, bound to its view model.
/// </summary>
public class LowBatteryInterval : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public LowBatteryInterval(LowBatteryIntervalViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
