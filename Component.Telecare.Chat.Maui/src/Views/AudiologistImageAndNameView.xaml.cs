namespace Component.Telecare.Chat.Maui.Views;

/// <summary>
/// The professional's photo and name; its binding context is the AudiologistImageAndNameViewModel.
/// </summary>
public partial class AudiologistImageAndNameView : ContentView
{
    public AudiologistImageAndNameView()
    {
        InitializeComponent();
    }
}
