using CommunityToolkit.Mvvm.ComponentModel;
using Component.DigitalAssistant.Interfaces;

namespace Component.DigitalAssistant.ViewModel;

/// <summary>
/// The chat page's view model as the chat's content handler and facade reach it: they tell it when the
/// chat history changed and which style the chat has now; the page follows its event and properties.
/// </summary>
public abstract partial class ChatViewModel : BaseViewModel, IChatViewHandler
{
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
    /// Raised when the chat history changed; the argument tells whether the page scrolls to the newest
    /// entry.
    /// </summary>
    public event Action<bool> ViewUpdateRequested;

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
}
