using System.Collections.ObjectModel;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Component.Contracts;
using Component.Contracts.Models;
using Component.DigitalAssistant.Chat.ChatElements;
using Component.DigitalAssistant.Facade;
using Component.DigitalAssistant.Interfaces;

namespace Component.DigitalAssistant.ViewModel;

/// <summary>
/// The chat page's view model as the chat's content handler and facade reach it: they tell it when the
/// chat history changed and which style the chat has now; the page follows its event and properties.
/// The page shows the facade's chat history through it, and the user's taps and the settings menu go
/// through it to the facade.
/// </summary>
public abstract partial class ChatViewModel : BaseViewModel, IChatViewHandler, INavigableTo
{
    private readonly Func<IDigitalAssistantFacade> _facade;
    private bool _isFacadeObserved;

    /// <summary>
    /// Whether the chat's settings menu offers the debug entries.
    /// </summary>
    [ObservableProperty]
    private bool _isDebugMode;

    /// <summary>
    /// The chat's current style, one of <see cref="ChatStyles"/>; the chat starts in the main style.
    /// </summary>
    [ObservableProperty]
    private string _chatStyle = ChatStyles.MainStyle;

    /// <summary>
    /// True while the facade keeps the user from interacting with the chat.
    /// </summary>
    [ObservableProperty]
    private bool _isUiLocked;

    /// <summary>
    /// The facade is handed in as a factory because the facade itself is built with this view model
    /// as its chat view handler.
    /// </summary>
    protected ChatViewModel(Func<IDigitalAssistantFacade> facade)
    {
        _facade = facade;
    }

    /// <summary>
    /// Raised when the chat history changed; the argument tells whether the page scrolls to the newest
    /// entry.
    /// </summary>
    public event Action<bool> ViewUpdateRequested;

    /// <summary>
    /// The chat's history as the facade holds it.
    /// </summary>
    public ReadOnlyObservableCollection<ChatElement> ChatElements => _facade().ChatElementsInHistory;

    /// <summary>
    /// Tells the page that the chat history changed, and whether to scroll to its newest entry.
    /// </summary>
    public void NotifyUpdateView(bool shouldScrollToEnd = false)
    {
        ViewUpdateRequested?.Invoke(shouldScrollToEnd);
    }

    /// <summary>
    /// Switches the chat to the given style.
    /// </summary>
    public void NotifyUpdateStyle(string style)
    {
        ChatStyle = style;
    }

    /// <summary>
    /// Nothing to prepare before the page is shown.
    /// </summary>
    public Task OnNavigatingTo(INavigationParameters parameters)
    {
        return Task.CompletedTask;
    }

    /// <summary>
    /// Starts the chat, or resumes it where it was, once the page is shown.
    /// </summary>
    public Task OnNavigatedTo(INavigationParameters parameters)
    {
        var facade = _facade();
        if (!_isFacadeObserved)
        {
            _isFacadeObserved = true;
            facade.LockUiInteraction += isLocked => IsUiLocked = isLocked;
        }

        return facade.NavigatedTo();
    }

    /// <summary>
    /// Runs the tapped chat element's interaction: an answer option is picked, an answer given is
    /// undone, a video or image is opened.
    /// </summary>
    [RelayCommand]
    private Task Interact(ChatElement chatElement)
    {
        return IsUiLocked || chatElement?.Interaction is null ? Task.CompletedTask : chatElement.Interaction();
    }

    /// <summary>
    /// Opens the chat's settings menu, with the debug entries in debug mode.
    /// </summary>
    [RelayCommand]
    private Task OpenSettings()
    {
        return _facade().OpenSettingsActionSheet(IsDebugMode);
    }
}
