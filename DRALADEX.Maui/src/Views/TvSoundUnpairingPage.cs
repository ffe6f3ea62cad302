using DRALADEX.Sidebar.Viewmodels;

namespace DRALADEX.Maui.Views;

/// <summary>
/// The TvSoundUnpairingPage page, bound to its view model.
/// </summary>
public class TvSoundUnpairingPage : ContentPage
{
    /// <summary>
    /// Takes its view model from the container.
    /// </summary>
    public TvSoundUnpairingPage(TvSoundUnpairingViewModel viewModel)
    {
        BindingContext = viewModel;
    }
}
