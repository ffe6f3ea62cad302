/*
 * Builds the page from its XAML and binds its controls to an injected view model.
 */
using DRALADEX.Core.DebugPages.ViewModels;

namespace DRALADEX.Core.DebugPages.Views;

public partial class FakeStreamingPage : ContentPage
{
    public FakeStreamingPage(FakeStreamingViewModel viewModel)
    {
        InitializeComponent();

        BindingContext = viewModel;
    }
}
