/*
 * Keeps the observable list of chat elements shown in history and groups incoming elements into
 * open chat sessions. One ChatSessionHandler is shared by every new session. Its callbacks add
 * non-null elements to the history and recompute the unread count as the sum over all open
 * sessions. Clearing and initializing the history run on the UI thread, while Append runs on the
 * caller's thread.
 */
using Component.Contracts;
using Component.Telecare.Chat.Enums;
using Component.Telecare.Chat.Models;
using Component.Telecare.Chat.Models.ChatElement;
using Component.Telecare.Chat.Services.Interfaces;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Component.Telecare.Chat.Services;

public class ChatHistory : IChatHistory
{
    private readonly ChatSessionHandler _chatSessionHandler;
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly IUiThreadService _uiThreadService;

    public ChatHistory(IDateTimeProvider dateTimeProvider, IUiThreadService uiThreadService)
    {
        _dateTimeProvider = dateTimeProvider;
        _uiThreadService = uiThreadService;
        OpenChatSessions = [];
        ChatElementsInHistory = [];
        UnreadMessagesCount = 0;
        // Handler callbacks, in order: add a non-null element to the history, ignore the second
        // notification, and recompute UnreadMessagesCount from all open sessions.
        _chatSessionHandler = new ChatSessionHandler(
            chatElement =>
            {
                if (chatElement != null)
                {
                    ChatElementsInHistory.Add(chatElement);
                }
            },
            _ => { },
            () => UnreadMessagesCount = OpenChatSessions.Sum(x => x.UnreadMessages));
    }

    public ObservableCollection<ChatElement> ChatElementsInHistory { get; }

    public int UnreadMessagesCount { get; private set; }

    /// <summary>
    /// The first session flagged active, or null when none is.
    /// </summary>
    public IChatSession ActiveChatSession =>
        OpenChatSessions.FirstOrDefault(x => x.IsActive);

    public IList<IChatSession> OpenChatSessions { get; }

    public void InitializeChatHistory(IEnumerable<ChatElement> chatMessages)
    {
        _uiThreadService.ExecuteOnUiThread(() =>
        {
            // Clearing before refilling replaces the history rather than appending to it.
            ChatElementsInHistory.Clear();
            foreach (var chatElement in chatMessages)
            {
                ChatElementsInHistory.Add(chatElement);
            }
        });
    }

    public void Append(ChatElement element)
    {
        var foundMatch = false;
        // Local elements go to the active session. Other elements go to every non-empty session
        // with the same session type, so one element can be appended to several sessions.
        if (element.Source == ChatElementSource.Local)
        {
            foreach (var chatSession in OpenChatSessions)
            {
                if (chatSession.Id == ActiveChatSession.Id)
                {
                    chatSession.Append(element);
                    foundMatch = true;
                }
            }
        }
        else
        {
            foreach (var chatSession in OpenChatSessions)
            {
                if (chatSession.ChatElementsInSession.Any() && chatSession.SessionType == element.SessionType)
                {
                    chatSession.Append(element);
                    foundMatch = true;
                }
            }
        }
        // With no match, a new session is created. It is resumed only if it is the first open
        // session.
        if (!foundMatch)
        {
            var newSession = new ChatSession(_chatSessionHandler, _dateTimeProvider);
            newSession.Append(element);
            if (!OpenChatSessions.Any())
            {
                newSession.Resume();
            }
            OpenChatSessions.Add(newSession);
        }
    }

    public void ClearActiveSession()
    {
        _uiThreadService.ExecuteOnUiThread(() =>
        {
            ChatElementsInHistory.Clear();
            // Removes the active session; when none is active, Remove receives null and the list
            // is left unchanged.
            OpenChatSessions.Remove(ActiveChatSession);
        });
    }
}
