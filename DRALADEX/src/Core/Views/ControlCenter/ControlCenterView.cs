using DRALADEX.Core.ViewModels.ControlCenter;

namespace DRALADEX.Core.Views.ControlCenter;

/// <summary>
/// The ControlCenterView page, bound to its view model.
/// </summary>
public class ControlCenterView : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public ControlCenterView(ControlCenterViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
