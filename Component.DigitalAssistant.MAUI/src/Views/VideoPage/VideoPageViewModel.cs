using CommunityToolkit.Mvvm.ComponentModel;
using Component.Contracts;
using Component.Contracts.Models;
using Component.DigitalAssistant.Configuration;

namespace Component.DigitalAssistant.MAUI.Views.VideoPage;

/// <summary>
/// The video page's view model: the address of the video the chat opened.
/// </summary>
public partial class VideoPageViewModel : ObservableObject, INavigableTo
{
    /// <summary>
    /// The address of the video to play.
    /// </summary>
    [ObservableProperty]
    private string _mediaUri;

    /// <summary>
    /// Takes the video's address from the navigation's parameters.
    /// </summary>
    public Task OnNavigatingTo(INavigationParameters parameters)
    {
        if (parameters is not null && parameters.TryGetValue<string>(Constants.MediaUriNavigationParamaterKey, out var mediaUri))
        {
            MediaUri = mediaUri;
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// Nothing to do once the page is shown.
    /// </summary>
    public Task OnNavigatedTo(INavigationParameters parameters)
    {
        return Task.CompletedTask;
    }
}
