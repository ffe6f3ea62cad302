using System.Collections.ObjectModel;
using Component.DigitalAssistant.Chat;
using Component.DigitalAssistant.Chat.ChatElements;
using Component.DigitalAssistant.Models;

namespace Component.DigitalAssistant.Interfaces;

/// <summary>
/// The chat history and what the assistant and the user add to it.
/// </summary>
public interface IChatContentHandler
{
    Func<string, Task> ProcessUserSelection { get; set; }
    Func<Task> RevertUserSelection { get; set; }
    bool LastMessageWasFinal { get; set; }
    Domain.Model.Company Company { get; }
    RevertibleChatElement UserSelectedChatElement { get; set; }
    ReadOnlyObservableCollection<ChatElement> ChatElementsInHistory { get; }
    string StreamingSource { get; set; }
    bool ShowStreamingSourceText { get; set; }
    Task Append(ChatElement element);
    Task AppendRemoteMessage(MessageDto message);
    Task AppendDialogEngineUserInputSuggestionsToChat(SuggestionDto suggestion);
    Task AppendVideo(string title, string description, string videoUrl, string previewUrl);
    Task AppendImage(string title, string description, string imageUrl);
    Task AppendWaitingMessage();
    Task RemoveWaitingMessage();
    Task AppendEnvironmentInfo();
    Task AppendDigitalAssistantAvatarToChat();
    Task ProcessException();
    Task ClearActiveSession();
    Task ClearChatHistory();
    Task ClearChatElementsUponRevertAction(DigitalAssistantNode nodeToRevert);
    Task ScrollToEndOfChatHistory();
    Task ChangeStyle(string style);
    List<ChatElement> GetWaitingMessages();
}
