using Microsoft.Maui.Controls;

namespace Component.DigitalAssistant.MAUI.Views.VideoPage;

/// <summary>
/// The view that plays the assistant's videos; the app's platform handler draws it.
/// </summary>
public class VideoPlayer : View
{
}
