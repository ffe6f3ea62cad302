using DRALADEX.Core.ViewModels.PairingSetup;

namespace DRALADEX.Core.Views.PairingSetup;

/// <summary>
/// The ConnectionSuccessPage page, bound to its view model.
/// </summary>
public class ConnectionSuccessPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public ConnectionSuccessPage(ConnectionSuccessViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
