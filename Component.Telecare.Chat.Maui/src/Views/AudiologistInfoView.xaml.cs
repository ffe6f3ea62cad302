/*
 * Page whose XAML bindings resolve against the view model passed to its constructor.
 */
using Component.Telecare.Chat.ViewModels;

namespace Component.Telecare.Chat.Maui.Views;

public partial class AudiologistInfoView : ContentPage
{
  public AudiologistInfoView(AudiologistInfoViewModel viewModel)
  {
    InitializeComponent();
    // Set after InitializeComponent so bindings built from XAML pick up this view model.
    BindingContext = viewModel;
  }
}
