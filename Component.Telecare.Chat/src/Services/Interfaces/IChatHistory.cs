using System.Collections.Generic;
using System.Collections.ObjectModel;
using Component.Telecare.Chat.Models.ChatElement;

namespace Component.Telecare.Chat.Services.Interfaces;

/// <summary>
/// The chat shown on screen and the sessions it is made of.
/// </summary>
public interface IChatHistory
{
    ObservableCollection<ChatElement> ChatElementsInHistory { get; }

    int UnreadMessagesCount { get; }

    IChatSession ActiveChatSession { get; }

    IList<IChatSession> OpenChatSessions { get; }

    /// <summary>
    /// Replaces the shown chat with the elements.
    /// </summary>
    void InitializeChatHistory(IEnumerable<ChatElement> chatMessages);

    /// <summary>
    /// Adds the element to the session it belongs to.
    /// </summary>
    void Append(ChatElement element);

    /// <summary>
    /// Drops the active session and clears the shown chat.
    /// </summary>
    void ClearActiveSession();
}
