using DRALADEX.Core.DebugPages.ViewModels;

namespace DRALADEX.Core.DebugPages.Views;

/// <summary>
/// Switches the fake hearing systems on and off, controls the connected fake and rewrites the
/// simulation's brand, platform and data.
/// </summary>
public partial class FakeHearingAidsPage : ContentPage
{
    /// <summary>
    /// View model is injected, so the page must be resolved through dependency injection.
    /// </summary>
    public FakeHearingAidsPage(FakeHearingAidsViewModel viewModel)
    {
        InitializeComponent();
        BindingContext = viewModel;
    }
}
