/*
 * Code-behind for a XAML page that builds its markup and binds it to the supplied debug view
 * model.
 */
using System.Diagnostics.CodeAnalysis;
using Component.AudioVideoCall;
using VideoCall.Ui.ViewModels;

namespace VideoCall.Ui.Views;

[ExcludeFromCodeCoverage]
public partial class VideoCallDebugPage
{
    public VideoCallDebugPage(VideoCallDebugViewModel viewModel)
    {
        InitializeComponent();
        // Bindings declared in this page's markup resolve against this view model.
        BindingContext = viewModel;
    }
}
