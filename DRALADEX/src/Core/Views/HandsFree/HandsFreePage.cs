using DRALADEX.Sidebar.Viewmodels;

namespace DRALADEX.Core.Views.HandsFree;

/// <summary>
/// The HandsFreePage page, bound to its view model.
/// </summary>
public class HandsFreePage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public HandsFreePage(HandsFreeViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
