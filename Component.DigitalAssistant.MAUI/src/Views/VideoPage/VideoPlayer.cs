using Microsoft.Maui.Controls;

namespace Component.DigitalAssistant.MAUI.Views.VideoPage;

/// <summary>
/// The view that plays the assistant's videos; the app's platform handler draws it.
/// </summary>
public class VideoPlayer : View
{
    /// <summary>
    /// The address of the video to play.
    /// </summary>
    public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(string), typeof(VideoPlayer));

    /// <summary>
    /// The address of the video to play.
    /// </summary>
    public string Source
    {
        get => (string)GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }
}
