using Microsoft.Maui.Controls;

namespace Component.DigitalAssistant.MAUI.Views.VideoPage;

/// <summary>
/// Plays a video the assistant's chat offered.
/// </summary>
public class VideoPage : ContentPage
{
    /// <summary>
    /// Builds the page on its view model.
    /// </summary>
    public VideoPage(VideoPageViewModel viewModel)
    {
        BindingContext = viewModel;
        var player = new VideoPlayer();
        player.SetBinding(VideoPlayer.SourceProperty, new Binding(nameof(VideoPageViewModel.MediaUri)));
        Content = player;
    }
}
