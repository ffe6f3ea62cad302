using Component.Contracts;
using Component.DigitalAssistant.ViewModel;
using Microsoft.Maui.Controls;

namespace Component.DigitalAssistant.MAUI.Views;

/// <summary>
/// The digital assistant's chat: the conversation's messages and answer options, and the chat's
/// settings menu. Its view model is the app's chat view handler, the one of the app's brand.
/// </summary>
public class DigitalAssistantPage : ContentPage
{
    private readonly CollectionView _chat;

    /// <summary>
    /// Builds the page on the chat's view model.
    /// </summary>
    public DigitalAssistantPage(ChatViewModel viewModel, ILocalizationService localizationService)
    {
        BindingContext = viewModel;
        _chat = new CollectionView { ItemTemplate = new ChatElementTemplateSelector(viewModel) };
        _chat.SetBinding(ItemsView.ItemsSourceProperty, new Binding(nameof(ChatViewModel.ChatElements)));
        Content = _chat;

        var settings = new ToolbarItem { Text = localizationService.GetLocalizedString(LocalizationKeys.Settings) };
        settings.SetBinding(MenuItem.CommandProperty, new Binding(nameof(ChatViewModel.OpenSettingsCommand)));
        ToolbarItems.Add(settings);

        viewModel.ViewUpdateRequested += OnViewUpdateRequested;
    }

    private void OnViewUpdateRequested(bool shouldScrollToEnd)
    {
        var chatElements = ((ChatViewModel)BindingContext).ChatElements;
        if (shouldScrollToEnd && chatElements.Count > 0)
        {
            Dispatcher.Dispatch(() => _chat.ScrollTo(chatElements.Count - 1));
        }
    }
}
