/*
 * Keeps the audiologist chat page scrolled to its newest message by scrolling the history list to
 * its last entry, animated, each time the view model raises UpdateChatView.
 */
using Component.Telecare.Chat.Enums;
using Component.Telecare.Chat.ViewModels;

namespace Component.Telecare.Chat.Maui.Views;

public partial class AudiologistView
{
    public AudiologistView(AudiologistViewModel audiologistViewModel)
    {
        // Subscribed before BindingContext is assigned so the handler also catches this first
        // assignment.
        BindingContextChanged += HandleBindingContextChanged;
        BindingContext = audiologistViewModel;
        InitializeComponent();
    }

    private void HandleBindingContextChanged(object sender, EventArgs e)
    {
        var vm = BindingContext as AudiologistViewModel;
        if (vm != null)
        {
            vm.UpdateChatView += () => UpdateChatView(vm);
        }
    }
    
    private void UpdateChatView(AudiologistViewModel vm)
    {
        // A null or empty History gives false here, so nothing scrolls.
        if (vm.History?.Count > 0)
        {
            var lastItemIndex = vm.History.IndexOf(vm.History.Last());
            ChatHistory.ScrollTo(lastItemIndex, animate: true);
        }   
    }
}
