using DRALADEX.Sidebar.Viewmodels;

namespace DRALADEX.Core.Views.PowerOnDelays;

/// <summary>
/// The PowerOnDelays page, bound to its view model.
/// </summary>
public class PowerOnDelays : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public PowerOnDelays(PowerOnDelayViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
