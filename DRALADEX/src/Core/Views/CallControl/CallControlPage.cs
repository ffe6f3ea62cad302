using DRALADEX.Sidebar.Viewmodels;

namespace DRALADEX.Core.Views.CallControl;

/// <summary>
/// The CallControlPage page, bound to its view model.
/// </summary>
public class CallControlPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public CallControlPage(CallControlViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
