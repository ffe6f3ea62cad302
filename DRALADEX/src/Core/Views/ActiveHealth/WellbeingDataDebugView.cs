using DRALADEX.Core.ViewModels.ActiveHealth;

namespace DRALADEX.Core.Views.ActiveHealth;

/// <summary>
/// The WellbeingDataDebugView page, bound to its view model.
/// </summary>
public class WellbeingDataDebugView : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public WellbeingDataDebugView(WellbeingDataDebugViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
